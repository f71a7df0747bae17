/*
 * Manages hot-update resource files. At startup it reads the bundled version list and the list of
 * files already downloaded to the persistent data folder; each list maps a file name to an md5.
 * Given a server resource version and file list, it downloads every file whose md5 differs, saves
 * it and rewrites the downloaded list. Initialize starts ParseLocalVersionFile, which sets
 * m_isLocalFileParseComplete; UpdateRes and GetFile poll that flag each frame before using the two
 * dictionaries. Results reach the caller through the StartUpdateRes callback, and
 * GamePref.ResVersion records the resource version the client holds.
 */
using Framework;
using System;
using System.IO;
using System.Text;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class ResManager : IInitializeable
{
    public static readonly string FILES_VERSION_FILE = "version";
    public static readonly string RES_VERSION_FILE = "ResVersion";
    /// <summary>
    /// Downloaded files and their own version list live here; in LoadFile a file listed here wins
    /// over the bundled copy of the same name.
    /// </summary>
    public static readonly string DOWNLOAD_RES_URL = Application.persistentDataPath + "/HotResource/";
    private static readonly bool DEBUG = false;

    /// <summary>
    /// Becomes true only when an update check succeeds, either because nothing needed downloading
    /// or because every listed file was saved.
    /// </summary>
    private bool m_isUpdateComplete;
    /// <summary>
    /// Set at the end of ParseLocalVersionFile, after both dictionaries are filled and any restore
    /// has finished.
    /// </summary>
    private bool m_isLocalFileParseComplete;
    /// <summary>
    /// Holds indexes into m_fileList in server order; m_curDownloadIndex walks it, so a retry
    /// through ReDownLoad resumes at the entry that failed instead of starting over.
    /// </summary>
    private List<int> m_needDownloadList;
    private List<string> m_updatedFileList;
    private JSONArray m_fileList;
    private Action<bool, List<string>> m_cb;
    private int m_curDownloadIndex;
    private Dictionary<string, string> m_innnerResVersion = new Dictionary<string, string>();
    /// <summary>
    /// Starts from the saved downloaded list and is updated after each file is saved, so it also
    /// decides which copy LoadFile reads.
    /// </summary>
    private Dictionary<string, string> m_downloadResVersion = new Dictionary<string, string>();

    public static string ResPathRoot
    {
        get
        {
            return string.Concat(Predefine.INNER_RES_URL, "HotResource/");
        }
    }

    public bool IsUpdateComplete
    {
        get { return m_isUpdateComplete; }
    }

    public void Initialize()
    {
        GameKernel.StartMonoCoroutine(ParseLocalVersionFile());
    }

    public void UnInitialize()
    {

    }

    /// <summary>
    /// Each entry of fileList is read for filename, md5 and download_url. The callback's bool
    /// reports success; its list names the downloaded files, or is null when nothing was downloaded
    /// or the update failed.
    /// </summary>
    public void StartUpdateRes(int resVersionInServer, JSONNode fileList, Action<bool, List<string>> cb)
    {
        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.F_RequestHotUpdate.ToString());
        m_fileList      = fileList.AsArray;
        m_cb            = cb;
        m_isUpdateComplete    = false;
        GameKernel.Instance.StartCoroutine(UpdateRes(resVersionInServer));
    }

    /// <summary>
    /// The caller must yield on this enumerator. data is cleared first, so it stays null when the
    /// file is unknown or could not be read.
    /// </summary>
    public IEnumerator GetFile(string fileName, DataPackage dataPack)
    {
        while (true)
        {
            if (m_isLocalFileParseComplete)
            {
                break;
            }
            yield return null;
        }
        dataPack.data = null;
        yield return GameKernel.Instance.StartCoroutine(LoadFile(fileName, dataPack));
    }

    /// <summary>
    /// Compares the server version with the stored one. For example, server 5 and local 3 builds a
    /// download list; server 3 and local 5 reports failure and offers only an exit; equal versions
    /// succeed without downloading.
    /// </summary>
    IEnumerator UpdateRes(int resVersionInServer)
    {
        while (true)
        {
            if (m_isLocalFileParseComplete)
            {
                break;
            }
            yield return null;
        }
        if (resVersionInServer > GamePref.ResVersion)
        {
            m_needDownloadList = new List<int>();
            ParseWebVersionContent();
            m_curDownloadIndex = 0;
            m_updatedFileList = new List<string>();
            if (m_needDownloadList.Count > 0)
            {
                // Waits for DownAndUpdateRes to end, including its early exits on error, so after
                // a failed download m_isUpdateComplete stays false and the stored version is not
                // advanced.
                yield return GameKernel.StartMonoCoroutine(DownAndUpdateRes());
            }
            else
            {
                Logger.Log("Nothing need to download");
                m_isUpdateComplete = true;
                m_cb(true, null);
            }
            if (m_isUpdateComplete)
            {
                GamePref.ResVersion = resVersionInServer;
            }
        }
        else if (resVersionInServer < GamePref.ResVersion)
        {
            m_cb(false, null);
            MessageValidationDlg.CreateYesValidation("HotUpdate Failed", "Wrong! Resource version in client is larger than the version in server",
                "Exit", () => { Utility.Quit(); return; });
        }
        else
        {
            Logger.Log("Nothing need to download");
            m_isUpdateComplete = true;
            m_cb(true, null);
        }
        
        // Runs after every branch, so the network tip is hidden whether the update succeeded or
        // failed.
        NetworkTipsUI.Hide();
    }

    /// <summary>
    /// 解析本地时候需要下载、更新文件
    /// </summary>
    /// <returns></returns>
    IEnumerator ParseLocalVersionFile()
    {
        m_innnerResVersion.Clear();
        StringBuilder sb = new StringBuilder();

        //先读取包内文件md5值
        yield return GameKernel.StartMonoCoroutine(LoadLocalVersionFile(ResPathRoot + FILES_VERSION_FILE, sb));
        // Dictionary.Add throws if a name appears twice in the bundled list.
        ParseVersionString(sb.ToString(), m_innnerResVersion);

        //资源校验
        yield return GameKernel.StartMonoCoroutine(ClientVersionCheck());

        //读取从网上下载的文件md5值
        m_downloadResVersion.Clear();
        // Read only after ClientVersionCheck, which may already have deleted this file when the
        // package carries a newer version; a missing file leaves the dictionary empty.
        if (File.Exists(DOWNLOAD_RES_URL + FILES_VERSION_FILE))
        {
            string downloadVersion = File.ReadAllText(DOWNLOAD_RES_URL + FILES_VERSION_FILE);
            ParseVersionString(downloadVersion, m_downloadResVersion);
        }

        //检查是否有文件损坏,是否需要修复
        bool isRestoreRes = false;
        // One listed file missing from disk is enough to trigger RestoreResource, which discards
        // the whole downloaded set rather than only the missing file.
        foreach (var fileName in m_downloadResVersion.Keys)
        {
            if (!File.Exists(DOWNLOAD_RES_URL + fileName))
            {
                isRestoreRes = true;
                break;
            }
        }
        if (isRestoreRes)
        {
            yield return GameKernel.StartMonoCoroutine(RestoreResource());
        }

        m_isLocalFileParseComplete = true;
    }

    /// <summary>
    /// Drops the downloaded list, deletes the downloaded copies of bundled names and resets the
    /// stored version to the bundled one. The next UpdateRes then compares the server list against
    /// bundled md5s only.
    /// </summary>
    IEnumerator RestoreResource()
    {
        m_downloadResVersion.Clear();
        DeleteResInHotupdateFilePath();
        StringBuilder sb = new StringBuilder();
        yield return GameKernel.StartMonoCoroutine(LoadLocalVersionFile(ResPathRoot + RES_VERSION_FILE, sb));
        int clientVersion = int.Parse(sb.ToString());
        GamePref.ResVersion = clientVersion;
    }

    /// <summary>
    /// Clears sb, then fills it with the file's text. Android reads through WWW and other platforms
    /// read the path directly. On a load error sb stays empty and an error window is shown.
    /// </summary>
    IEnumerator LoadLocalVersionFile(string filePath, StringBuilder sb)
    {
        sb.Length = 0;
        if (Application.platform == RuntimePlatform.Android)
        {
            WWW www = new WWW(filePath);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                string errorMsg = string.Concat(filePath, " loaded failed. Msg:", www.error);
                Logger.LogError(errorMsg);
                this.ShowRegularErrorWindow(errorMsg);
                yield break;
            }
            sb.Append(www.text);
        }
        else
        {
            sb.Append(File.ReadAllText(filePath));
        }
    }

    /// <summary>
    /// Each line is expected as name,md5. For example, "a.bytes,abc" adds key a.bytes with value
    /// abc. A line without exactly one comma, such as the empty line after a final newline, is
    /// skipped.
    /// </summary>
    void ParseVersionString(string content, Dictionary<string, string> versionDic)
    {
        if (string.IsNullOrEmpty(content))
        {
            Logger.LogError("Version content is null!");
        }
        string[] allLines = content.Split('\n');
        foreach (string line in allLines)
        {
            string[] elements = line.Split(',');
            if (elements != null && elements.Length == 2)
            {
                versionDic.Add(elements[0], elements[1]);
            }
        }
    }

    /// <summary>
    /// The downloaded md5 takes priority over the bundled one. Example: the server has X and the
    /// downloaded list has Y, so the file is queued. A file that was never downloaded and whose
    /// bundled md5 equals X is skipped. A name found in neither list is always queued.
    /// </summary>
    void ParseWebVersionContent()
    {
        if (DEBUG)
        {
            Logger.Log("Server content: ");
            Logger.Log(m_fileList.ToString());
        }
        for (int i = 0; i < m_fileList.Count; i++)
        {
            JSONNode node = m_fileList[i];
            JSONNode fileName = node["filename"];
            JSONNode md5 = node["md5"];

            if (m_downloadResVersion.ContainsKey(fileName))
            {
                if (!string.Equals(m_downloadResVersion[fileName], md5))
                {
                    m_needDownloadList.Add(i);
                }
            }
            else
            {
                if (m_innnerResVersion.ContainsKey(fileName))
                {
                    if (!string.Equals(m_innnerResVersion[fileName], md5))
                    {
                        m_needDownloadList.Add(i);
                    }
                }
                else
                {
                    m_needDownloadList.Add(i);
                }
            }
        }
    }

    IEnumerator DownAndUpdateRes()
    {
        if (!Directory.Exists(DOWNLOAD_RES_URL))
        {
            Directory.CreateDirectory(DOWNLOAD_RES_URL);
        }
        // Loops from m_curDownloadIndex rather than zero, so a retry continues after the files
        // that already succeeded.
        while (m_curDownloadIndex < m_needDownloadList.Count)
        {
            JSONNode fileInfo = m_fileList[m_needDownloadList[m_curDownloadIndex]];
            JSONNode fileName = fileInfo["filename"];

            Messenger.Broadcast<string>("MSG_HOTUPDATE_DL_BEGIN", fileName);
            WWW www = new WWW(fileInfo["download_url"]);
            yield return www;
            yield return new WaitForSeconds(1);
            Messenger.Broadcast<string>("MSG_HOTUPDATE_DL_END", fileName);
            // On error the index is not advanced, so the retry offered by ShowDownloadError
            // downloads this same entry again.
            if (!string.IsNullOrEmpty(www.error))
            {
                Logger.LogError((string)fileName + "Download failed! Message:" + www.error + "/nAnd url is: " + (string)fileInfo["download_url"]);
                m_cb(false, null);
                ShowDownloadError();
                yield break;
            }
            byte[] data = www.bytes;
            string savePath = DOWNLOAD_RES_URL + (string)fileName;
            // Rejects server names that resolve outside the download folder, such as ones climbing
            // out with "..".
            if (!IsInsideDownloadFolder(savePath))
            {
                Logger.LogError("Invalid file name: " + (string)fileName);
                m_cb(false, null);
                ShowSaveFileError();
                yield break;
            }
            try
            {
                FileStream fs = new FileStream(savePath, FileMode.Create);
                fs.Write(data, 0, data.Length);
                fs.Flush();
                fs.Close();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message);
                m_cb(false, null);
                ShowSaveFileError();
                yield break;
            }
            // The md5 is recorded only after the bytes are written, so the in-memory list never
            // names a file that failed to save.
            m_updatedFileList.Add(fileName);
            if (m_downloadResVersion.ContainsKey(fileName))
            {
                m_downloadResVersion[fileName] = fileInfo["md5"];
            }
            else
            {
                m_downloadResVersion.Add(fileName, fileInfo["md5"]);
            }
            m_curDownloadIndex = m_curDownloadIndex + 1;
        }
        ResUpdateComplete();
    }

    /// <summary>
    /// Both paths are made absolute and compared by ordinal prefix. The result must be strictly
    /// longer than the root, so the folder itself is rejected. Any exception from GetFullPath
    /// yields false.
    /// </summary>
    private static bool IsInsideDownloadFolder(string path)
    {
        try
        {
            string root = Path.GetFullPath(DOWNLOAD_RES_URL);
            string full = Path.GetFullPath(path);
            return full.Length > root.Length && full.StartsWith(root, StringComparison.Ordinal);
        }
        catch (Exception)
        {
            return false;
        }
    }

    /// <summary>
    /// Writes the same name,md5 per line format that ParseVersionString reads, replacing any
    /// earlier list file.
    /// </summary>
    void SaveDownloadVersionFile()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> kv in m_downloadResVersion)
        {
            sb.Append(kv.Key).Append(",").Append(kv.Value).Append("\n");
        }
        FileStream fs = new FileStream(DOWNLOAD_RES_URL + FILES_VERSION_FILE, FileMode.Create);
        byte[] data = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        fs.Write(data, 0, data.Length);
        fs.Flush();
        fs.Close();

        if (DEBUG)
        {
            Logger.Log("File saved: ");
            Logger.Log(sb.ToString());
        }
    }

    /// <summary>
    /// The list is saved before the callback runs. The fields are cleared afterwards; the list
    /// object handed to the callback is not touched again here.
    /// </summary>
    void ResUpdateComplete()
    {
        SaveDownloadVersionFile();
        m_isUpdateComplete = true;
        m_cb(true, m_updatedFileList);
        m_needDownloadList = null;
        m_fileList = null;
        m_cb = null;
        m_curDownloadIndex = 0;
        m_updatedFileList = null;
    }

    /// <summary>
    /// Prefers the downloaded copy when the name is in the downloaded list, and otherwise the
    /// bundled copy. A name in neither list, or a WWW error on Android, leaves dataPack.data null.
    /// </summary>
    IEnumerator LoadFile(string fileName, DataPackage dataPack)
    {
        Logger.Log("Load File: " + fileName);

        byte[] data = null;
        if (m_downloadResVersion.ContainsKey(fileName))
        {
            data = File.ReadAllBytes(DOWNLOAD_RES_URL + fileName);
        }
        else
        {
            if (!m_innnerResVersion.ContainsKey(fileName))
            {
                Logger.LogError("There is no File: " + fileName + string.Empty);
                yield break;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                WWW www = new WWW(ResPathRoot + fileName);
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    data = www.bytes;
                }
            }
            else
            {
                data = File.ReadAllBytes(ResPathRoot + fileName);
            }
        }
        dataPack.data = data;
    }

    void ShowDownloadError()
    {
        MessageValidationDlg.CreateYesValidation(string.Empty, "文件下载失败，请重新尝试。", "确认", ReDownLoad, null);
    }

    void ShowRegularErrorWindow(string content)
    {
        MessageValidationDlg.CreateYesValidation(string.Empty, content, "确认", null, null);
    }

    /// <summary>
    /// Starts DownAndUpdateRes again with the state kept from the failed attempt, so it resumes at
    /// m_curDownloadIndex.
    /// </summary>
    void ReDownLoad()
    {
        GameKernel.StartMonoCoroutine(DownAndUpdateRes());
    }

    void ShowSaveFileError()
    {
        MessageValidationDlg.CreateYesValidation(string.Empty, "资源更新失败，游戏需要退出。", "确认", CloseApp, null);
    }

    void CloseApp()
    {
        Utility.Quit();
    }

    /// <summary>
    /// Compares the bundled version number with the stored one. For example, bundled 7 and stored 4
    /// means the package is newer than the downloads, so they are deleted and 7 is stored.
    /// </summary>
    IEnumerator ClientVersionCheck()
    {
        StringBuilder sb = Utility.GetLogBuilder();
        yield return GameKernel.StartMonoCoroutine(LoadLocalVersionFile(ResPathRoot + RES_VERSION_FILE, sb));
        int clientVersion = int.Parse(sb.ToString());
        int preVersion = GamePref.ResVersion;
        if (clientVersion > preVersion)
        {
            DeleteResInHotupdateFilePath();
            GamePref.ResVersion = clientVersion;
        }
    }

    /// <summary>
    /// Deletes only downloaded files whose names appear in the bundled list, plus the downloaded
    /// list file. Other downloaded files stay on disk but are no longer listed, so LoadFile cannot
    /// find them through the downloaded list.
    /// </summary>
    void DeleteResInHotupdateFilePath()
    {
        foreach (string fileName in m_innnerResVersion.Keys)
        {
            string filePath = DOWNLOAD_RES_URL + fileName;
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }
        if (File.Exists(DOWNLOAD_RES_URL + FILES_VERSION_FILE))
        {
            File.Delete(DOWNLOAD_RES_URL + FILES_VERSION_FILE);
        }
    }

    IEnumerator TestDownloadLocal()
    {
        string path = "file://" + ResPathRoot + FILES_VERSION_FILE;
        WWW www = new WWW(path);
        yield return www;
        if (www.isDone)
        {
            Logger.Log(www.text);
        }
    }

    /// <summary>
    /// Reads a bundled file directly and synchronously. It skips the parse flag and ignores any
    /// downloaded copy.
    /// </summary>
    public static byte[] Debug_loadFileLocal(string fileName)
    {
        return File.ReadAllBytes(ResPathRoot + fileName);
    }

    /// <summary>
    /// Carries a coroutine's result back to the caller, because an IEnumerator cannot return the
    /// loaded bytes.
    /// </summary>
    public class DataPackage
    {
        public byte[] data;
    }
}
