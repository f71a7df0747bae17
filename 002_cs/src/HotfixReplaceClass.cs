/*
 * Checks a server for resource patches, downloads and unzips each one into the persistent res
 * folder, and keeps a table of the unpacked asset bundles and their dependencies. ResDownload
 * posts the game, platform, channel and current resource version, then fetches each listed zip one
 * after another. It reports through a callback that takes a done flag and the applied version, and
 * ResourseManager.OnDownloadResult has that same signature. That method merges each version's
 * asset list into an in-memory table, and ResourseLoader checks the table before falling back to
 * built-in Resources. ResVersion compares dotted version strings by their digits, and the last two
 * classes are NGUI panels for editing robot settings.
 */
using BehaviorDesigner.Runtime;
using cs;
using Framework;
using Network;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ResDownload
{
    public static string URL = "http://192.168.3.200:8089/index.php";
    /// <summary>
    /// Set by Download and invoked only through Callback. It receives isDone=true on any error and
    /// when nothing needs patching, so true means "stop waiting", not success.
    /// </summary>
    private Action<bool, string> _callback;
    /// <summary>
    /// Holds the number of patches still to apply. It is set from the server list and decremented
    /// after each successful unzip, so the last patch reports isDone.
    /// </summary>
    private int _resCount;
    /// <summary>
    /// Overwritten by every DecompressFile call and read straight after it, so it reflects only the
    /// most recent archive.
    /// </summary>
    private bool _decompressError;

    /// <summary>
    /// Returns at once; the outcome arrives later through callback, from the coroutine started
    /// here.
    /// </summary>
    public void Download(Action<bool, string> callback)
    {
        _callback = callback;
        _resCount = 0;
        GameKernel.StartMonoCoroutine(DoRequest());
    }

    private IEnumerator DoRequest()
    {
        var mgrResourse = GameKernel.Get<ResourseManager>();
        // The fields are sent as a POST form; "ver" carries the version the manager currently
        // holds.
        var form = new WWWForm();
        form.AddField("game", "tw");
        form.AddField("os", Application.platform == RuntimePlatform.IPhonePlayer ? "iphone" : "android");
        form.AddField("channel", DataCenter.Instance.version.channel);
        form.AddField("ver", mgrResourse.resVersion);

        var www = new WWW(URL, form);
        yield return www;
        // A request error is still reported as done, without a version, so the caller does not
        // wait forever.
        if (string.IsNullOrEmpty(www.error))
        {
            var json = JSON.Parse(www.text);
            // A body that does not parse as JSON is treated the same as an empty patch list:
            // already up to date.
            if (json == null)
            {
                Callback(true);
                Logger.Log("Resourse is last version!");
                yield break;
            }

            var patchs = json["patchLists"] as JSONArray;
            if (patchs == null || patchs.Count == 0)
            {
                Callback(true);
                Logger.Log("Resourse is last version!");
                yield break;
            }

            // Each yield waits for one download coroutine to finish before starting the next, so
            // patches apply in server order and later archives overwrite earlier files. With two
            // patches: the count is 2, then Callback(false, v1), then Callback(true, v2).
            _resCount = patchs.Count;
            foreach (JSONNode node in patchs)
                yield return GameKernel.StartMonoCoroutine(DoDownload((string)node["url"], (string)node["ver"]));
        }
        else
        {
            Callback(true);
            Logger.LogError("Request resourse error!");
        }
    }

    private IEnumerator DoDownload(string url, string ver)
    {
        var www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            // Each archive is named after its version string and stored directly in ResPath.
            var path = ResourseManager.ResPath + ver + ".zip";
            // GetFullPath resolves any "..", so a version such as "../x" resolves outside ResPath
            // and stops the whole run with a done callback.
            if (!IsInResPath(path))
            {
                Callback(true);
                Logger.LogError("Invalid resourse version : " + ver);
                yield break;
            }

            // When the body is empty, nothing is written, the counter is unchanged and no callback
            // is made for this patch.
            if (www.bytes != null && www.bytes.Length > 0)
            {
                if (!Directory.Exists(ResourseManager.ResPath))
                    Directory.CreateDirectory(ResourseManager.ResPath);

                // The bytes go to disk first because ZipHelper works from a file path.
                File.WriteAllBytes(path, www.bytes);
                DecompressFile(path);
                // A failed unzip ends the run with isDone=true and no version; the counter is left
                // as it was.
                if (_decompressError)
                {
                    Callback(true);
                    yield break;
                }
                _resCount--;
                // Passes ver so the listener knows which patch has just been unpacked.
                Callback(_resCount <= 0, ver);
            }
        }
        else
        {
            Callback(true);
            Logger.LogError("Download resourses error : " + url);
        }
    }

    /// <summary>
    /// Compares fully resolved paths with an ordinal prefix test.
    /// </summary>
    private static bool IsInResPath(string path)
    {
        string basePath = Path.GetFullPath(ResourseManager.ResPath);
        string fullPath = Path.GetFullPath(path);
        return fullPath.StartsWith(basePath, StringComparison.Ordinal);
    }

	/// <summary>
	/// Extracts into ResPath and then deletes the archive, whether or not extraction failed.
	/// </summary>
	private void DecompressFile(string path)
	{
        ZipResult zr = new ZipResult();
        ZipHelper.Decompress(path, ResourseManager.ResPath, ref zr);
		
		File.Delete(path);

		_decompressError = zr.Errors;
		if (zr.Errors)
		{
			Logger.LogError("Decompress file error : " + path);
		}
	}

    /// <summary>
    /// Does nothing when no callback was given.
    /// </summary>
    private void Callback(bool isDone, string curVer = null)
    {
        if (_callback != null)
            _callback(isDone, curVer);
    }
}

#region 资源分发
/// <summary>
/// Serves asset bundles unpacked from downloaded patches, resolving each bundle's dependency list
/// before loading it.
/// </summary>
public class ResourseManager : IInitializeable
{
    public const string FILE_EXT = ".android";
    /// <summary>
    /// Ends with a slash so that names can simply be appended.
    /// </summary>
    public static readonly string ResPath = Application.persistentDataPath + "/res/";
    private string _resVersion;

    public string resVersion { get { return _resVersion; } }

    /// <summary>
    /// The table of downloaded bundles. OnDownloadResult creates it lazily; Load and IsExistsOuter
    /// read it but never create it.
    /// </summary>
    private ResAssetBundle _resOuter;

    public void Initialize()
    {

    }

    public void UnInitialize()
    {

    }

    /// <summary>
    /// Given a version, it loads the "version" bundle from that patch and merges its entries by
    /// name. For example, a table A,B plus a patch listing B,C gives A,B',C. Only when isDone is
    /// true is the table packed with PackCodec and written to ResPath + "version", with no
    /// extension, so it is separate from version.android.
    /// </summary>
    private void OnDownloadResult(bool isDone, string version)
    {
        if (_resOuter == null)
            _resOuter = new ResAssetBundle();

        if (!string.IsNullOrEmpty(version))
        {
            VersionSerialize vs = ResLoad<VersionSerialize>("version");
            if (vs != null)
            {
                _resOuter.version = vs.resInfo.version.ToString();
                int resCount = vs.resInfo.Count;
                for (int i = 0; i < resCount; ++i)
                {
                    SerializeAsset sa = vs.resInfo[i];
                    ResourseInfo info = AsResourseInfo(sa);
					// Removing and then adding moves a replaced entry to the end of the list.
					int findIndex = _resOuter.res.FindIndex(ri => ri.name == info.name);
                    if (findIndex >= 0)
                        _resOuter.res.RemoveAt(findIndex);
                    _resOuter.res.Add(info);
                }

                if (isDone)
                {
                    byte[] content = PackCodec.Serialize(_resOuter);
                    File.WriteAllBytes(ResPath + "version", content);
                }
            }
        }
    }

    private ResourseInfo AsResourseInfo(SerializeAsset sa)
    {
        ResourseInfo info = new ResourseInfo();
        info.name = sa.name;
        info.refs.AddRange(sa.refs);
        return info;
    }

    /// <summary>
    /// Reads the whole bundle file into memory, takes its main asset, and schedules the bundle to
    /// unload on the next frame.
    /// </summary>
    private UnityEngine.Object ResLoad(string fileName)
    {
        var path = ResPath + fileName + FILE_EXT;
        if (File.Exists(path))
        {
            var content = File.ReadAllBytes(path);
            AssetBundle ab = AssetBundle.CreateFromMemoryImmediate(content);
            var asset = ab.mainAsset;
            GameKernel.StartMonoCoroutine(Unload(ab));
            return asset;
        }
        return null;
    }

    IEnumerator Unload(AssetBundle ab)
    {
        // Waits one frame. Unload(false) keeps the already loaded objects alive and frees only the
        // bundle data.
        yield return 0;
        ab.Unload(false);
    }

    private T ResLoad<T>(string fileName) where T : class
    {
        var asset = ResLoad(fileName);
        if (asset != null)
            return asset as T;
        return null;
    }

    /// <summary>
    /// Loads dependencies depth-first before the target, sharing one refs list across the
    /// recursion. A name is added only after its own file loads, so later paths skip it. For
    /// example, if A refs B,C and C refs B, the list grows [B], then [B,C], then [B,C,A].
    /// </summary>
    public UnityEngine.Object Load(string fileName, List<string> refs = null)
    {
        var res = _resOuter.res.Find(ri => ri.name == fileName);
        if (res != null)
        {
            // A list is created only when there are dependencies. Without one, nothing is
            // recorded.
            if (res.refs.Count > 0 && refs == null)
                refs = new List<string>();

            string sub;
            for (int i = 0; i < res.refs.Count; ++i)
            {
                sub = res.refs[i];
                if (!refs.Contains(sub))
                    Load(sub, refs);
            }

            var target = ResLoad(fileName);
            if (target != null && refs != null)
                refs.Add(fileName);
            return target;
        }
        return null;
    }

    public T Load<T>(string fileName) where T : class
    {
        var asset = Load(fileName, null);
        if (asset != null)
            return asset as T;
        return null;
    }

    /// <summary>
    /// Tells whether the name is in the downloaded table; ResourseLoader uses this to choose
    /// between a bundle and Resources.
    /// </summary>
    public bool IsExistsOuter(string fileName)
    {
        return _resOuter.res.Exists(ri => ri.name == fileName);
    }
}

public class ResourseLoader
{
    /// <summary>
    /// Turns "ui/main" with prefab into "ui.main.prefab", because the enum prints its member name;
    /// none adds no suffix. If that name is not in the downloaded table, it calls Resources.Load
    /// with the original path and the type is ignored.
    /// </summary>
    public static UnityEngine.Object Load(string path, ResourseType type = ResourseType.prefab)
    {
        var fileName = path.Replace("/", ".");
        if (type != ResourseType.none)
            fileName = fileName + "." + type;

        var mgr = GameKernel.Get<ResourseManager>();
        if (mgr.IsExistsOuter(fileName))
            return mgr.Load(fileName);

        return Resources.Load(path);
    }

    public static T Load<T>(string path, ResourseType type = ResourseType.prefab) where T : class
    {
        return Load(path, type) as T;
    }
}

[Serializable]
public struct ResVersion
{
    public string versionName;

    /// <summary>
    /// Removes the dots and parses the rest: "1.2.3" gives 123 and "1.10.0" gives 1100. Null or
    /// empty gives 0, and any non-digit text gives -1.
    /// </summary>
    public int versionCode
    {
        get
        {
            if (string.IsNullOrEmpty(versionName))
                return 0;

            int result;
            if (int.TryParse(versionName.Replace(".", string.Empty), out result))
                return result;

            return -1;
        }
    }

    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override string ToString()
    {
        return versionName;
    }

    /// <summary>
    /// Lets a plain string such as "1.2" be assigned wherever a ResVersion is expected.
    /// </summary>
    public static implicit operator ResVersion(string version)
    {
        var result = new ResVersion();
        result.versionName = version;
        return result;
    }

    public static explicit operator string(ResVersion rv)
    {
        return rv.versionName;
    }

    /// <summary>
    /// All four comparison operators work on versionCode, not on the text.
    /// </summary>
    public static bool operator >(ResVersion v1, ResVersion v2)
    {
        return v1.versionCode > v2.versionCode;
    }

    public static bool operator <(ResVersion v1, ResVersion v2)
    {
        return v1.versionCode < v2.versionCode;
    }

    public static bool operator ==(ResVersion v1, ResVersion v2)
    {
        return v1.versionCode == v2.versionCode;
    }

    public static bool operator !=(ResVersion v1, ResVersion v2)
    {
        return v1.versionCode != v2.versionCode;
    }
}

[Serializable]
public class SerializeAsset
{
    public string name;
    public string version;

    [SerializeField]
    private List<string> _refs;
    /// <summary>
    /// Created on first access, so it is never null, even when the serialized data had no list.
    /// </summary>
    public List<string> refs
    {
        get
        {
            if (_refs == null)
                _refs = new List<string>();
            return _refs;
        }
    }

    public override string ToString()
    {
        return string.Format("name:{0}, version:{1}, refs count:{2}", name, version, refs.Count);
    }
}

[Serializable]
public class AssetResourse
{
    public ResVersion version;
    public List<SerializeAsset> assets = new List<SerializeAsset>();

    public int Count { get { return assets.Count; } }
    /// <summary>
    /// An index at or past Count returns null when read and only logs when written.
    /// </summary>
    public SerializeAsset this[int index]
    {
        get
        {
            if ((assets.Count > index))
                return assets[index];
            else
                return null;
        }
        set
        {
            if (assets.Count > index)
                assets[index] = value;
            else
                Logger.LogError("index out of range:" + index);
        }
    }

    public bool ContainsName(string name)
    {
        return assets.Exists(sa => sa.name == name);
    }

    public bool ContainsVerion(string version)
    {
        return assets.Exists(sa => sa.version == version);
    }

    /// <summary>
    /// Replaces an entry with the same name in place, keeping its position; otherwise appends.
    /// </summary>
    public void Add(SerializeAsset target)
    {
        int findIndex = assets.FindIndex(0, sa => { return sa.name == target.name; });
        if (findIndex >= 0)
            assets[findIndex] = target;
        else
            assets.Add(target);
    }

    public bool Remove(SerializeAsset target)
    {
        return assets.Remove(target);
    }
}

/// <summary>
/// Stored as the main asset of the "version" bundle that OnDownloadResult reads.
/// </summary>
public class VersionSerialize : ScriptableObject
{
    public AssetResourse resInfo;
}

#endregion

/// <summary>
/// Filled by ZipHelper.Decompress through a ref parameter; DecompressFile reads only Errors.
/// </summary>
public class ZipResult
{
	public long FileCount;
	public int CompressionPercent;
	public float UnZipPercent;
	public bool Errors;
}

#region UI 模块

public class ButtonItem : MonoBehaviour
{
    public UISprite BagGroundSprite;
    public UISprite ForwordSprite;
    public bool clickBool;
    /// <summary>
    /// The setter shows one sprite and hides the other. Writing the public field directly changes
    /// neither sprite.
    /// </summary>
    public bool ClickBool
    {
        get
        {
            return clickBool;
        }

        set
        {
            ForwordSprite.gameObject.SetActive(value);
            BagGroundSprite.gameObject.SetActive(!value);
            clickBool = value;
        }
    }
}

public class CreateRobotSetting : MonoBehaviour
{
    public GameObject RobotAccount;
    public GameObject RobotTemptName;
    public GameObject ProductRobotServerVer;

    public GameObject EditDefendButton; 
    public GameObject EditSpecialPropertyButton;
    public GameObject  ExportTemplateButton;
    public GameObject SaveButton;
    public GameObject SaveOtherButton;
    public GameObject ExitButton;

    public GameObject ContextText;
    public RobotDataSetting ContextText1;

    public int NumPage;
    public int SumPage;
    /// <summary>
    /// Wires each button's click to its handler and caches the panel's RobotDataSetting component
    /// for PopEvent.
    /// </summary>
    private void Start()
    {
        UIEventListener.Get(EditDefendButton).onClick = EnterRobotMapEditor;
        UIEventListener.Get(EditSpecialPropertyButton).onClick = EnterSpecialPropertyEditor;
        UIEventListener.Get( ExportTemplateButton).onClick = ExportTemplateEidtor;
        UIEventListener.Get(SaveButton).onClick = ClickSaveRobot;
        UIEventListener.Get(SaveOtherButton).onClick = ClickSaveOtherRobot;
        UIEventListener.Get(ExitButton).onClick = ClickExitRobot;
        ContextText1 = ContextText.GetComponent<RobotDataSetting>();
    }
    public  void InitTextShow()
    {
        // Takes the response cached under GET_ROBOT_INFO_RES; the as cast gives null if the stored
        // object is of another type.
        cs.GetRobotInfoRes robotRes = RobotMgr.Instance().NetRobotDir[(uint)EnmCmdID.GET_ROBOT_INFO_RES] as cs.GetRobotInfoRes;

        RobotAccount.GetComponent<UILabel>().text = RobotMgr.Instance().m_playerInfo.player.playerID.ToString();
        // The template name turns red when FromPlayer is 0 and green otherwise.
        if (robotRes.FromPlayer==0)
        {
            RobotTemptName.GetComponent<UILabel>().color = Color.red;
            RobotTemptName.GetComponent<UILabel>().text = robotRes.Name;
        }
        else
        {
            RobotTemptName.GetComponent<UILabel>().color = Color.green;
            RobotTemptName.GetComponent<UILabel>().text = robotRes.Name;
        }
     
        ProductRobotServerVer.GetComponent<UILabel>().text = robotRes.Sversion.ToString();
    }
    /// <summary>
    /// 进入地图编辑
    /// </summary>
    private void EnterRobotMapEditor(GameObject go)
    {
        SceneSwitch.GotoMapEditor();

    }
    /// <summary>
    /// 进入指定属性编辑
    /// </summary>
    private void EnterSpecialPropertyEditor(GameObject go)
    {
        // Toggles the panel. Only when it becomes visible does it switch to edit-show mode and
        // refresh the contents.
        ContextText.gameObject.SetActive(!ContextText.gameObject.activeSelf);
        if (ContextText.activeInHierarchy)
        {
            RobotMgr.Instance().flagShow = RobotMgr.FlagShow.EidtShow;
          ContextText.GetComponent<RobotDataSetting>().RobotContextFunction();
        }
    }
    private void ExportTemplateEidtor(GameObject go)
    {

    }
    private void ClickSaveRobot(GameObject go)
    {

        // Save mode is set only if the panel was open before the toggle, and before
        // RobotContextFunction builds the request. IsSave 0 marks this save; ClickSaveOtherRobot
        // sends 1.
        if (ContextText.activeSelf)
        {
            RobotMgr.Instance().flagShow = RobotMgr.FlagShow.Save;

        }
        ContextText.gameObject.SetActive(!ContextText.gameObject.activeSelf);
        cs.SetRobotInfoReq req= ContextText.GetComponent<RobotDataSetting>().RobotContextFunction();
        req.IsSave= 0;
      
        RobotMgr.Instance().SetRobotInfosReq(req);
    }

    public void PopEvent()
    {
        // Sets edit-show mode, then runs the cached component's function twice.
        RobotMgr.Instance().flagShow = RobotMgr.FlagShow.EidtShow;
        ContextText1.RobotContextFunction();
        ContextText1.RobotContextFunction();
    }
    private void ClickSaveOtherRobot(GameObject go)
    {
        if (ContextText.activeSelf)
        {
            RobotMgr.Instance().flagShow = RobotMgr.FlagShow.Save;
        }
        ContextText.gameObject.SetActive(!ContextText.gameObject.activeSelf);
       cs.SetRobotInfoReq  req= ContextText.GetComponent<RobotDataSetting>().RobotContextFunction();
        req.IsSave = 1;
        RobotMgr.Instance().SetRobotInfosReq(req);

    }
    private void ClickExitRobot(GameObject go)
    {
        // Closes the editor by destroying this panel's whole GameObject.
        GameObject.Destroy(this.gameObject);

    }
}
#endregion
