/*
 * Redeems a gift code typed by the player through an HTTP award service. UseCdKey skips empty
 * codes and codes already stored for this user. It builds a JSON request and sends it from a
 * coroutine as a URL-escaped "key" query parameter. A response whose first value is 0 shows the
 * reward as a tip, asks the game server for fresh base info, and appends the code to a
 * newline-separated list in PlayerPrefs. Only accepted codes are therefore blocked on later
 * attempts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using SimpleJSON;

public class cdKeyManager : MonoBehaviour
{
    [SerializeField]
    public UILabel inputText;

    private string m_awardUrl = "http://203.0.113.10:8080/cdkey_2/get_cdkey_award.php";
    private string m_cdKey = string.Empty;
    private const string CDKEY_DB = "CdKeys";

    public void UseCdKey()
    {
        m_cdKey = inputText.text;

        if (!IsHaveCdKeyInDB(m_cdKey) && m_cdKey.CompareTo(string.Empty) != 0)
        {
            GetAwardByCdKey(m_awardUrl, CreateCdKey());
        }
    }

    /// <summary>
    /// The codes this player has used on this device, one a line.
    /// </summary>
    private bool IsHaveCdKeyInDB(string cdkey)
    {
        // The stored list ends with "\n", so splitting leaves a trailing empty entry; a code
        // matches only if it equals a stored line exactly.
        return Array.IndexOf(PlayerPrefs.GetString(GamePref.UserKey(CDKEY_DB), string.Empty).Split('\n'), cdkey) >= 0;
    }

    private string CreateCdKey()
    {
        string imei = SystemInfo.deviceUniqueIdentifier;
        string gameId = string.Empty;
        string channel = string.Empty;
        string version = string.Empty;
        string platform = "android";

        StringBuilder builder = new StringBuilder();
        // Doubled braces are literal braces in the format string; the values are inserted as they
        // are.
        builder.AppendFormat("{{\"cdkey\":\"{0}\",\"imei\":\"{1}\",\"gameid\":\"{2}\",\"channel\":\"{3}\",\"version\":\"{4}\",\"platform\":\"{5}\"}}",
            m_cdKey, imei, gameId, channel, version, platform);
        return builder.ToString();
    }

    private void GetAwardByCdKey(string url, string sendData)
    {
        StartCoroutine(IGetData(url, sendData));
    }

    private IEnumerator IGetData(string url, string sendData)
    {
        string fullUrl = string.Empty;
        // An empty payload requests the bare URL.
        if (sendData.CompareTo(string.Empty) == 0)
        {
            fullUrl = url;
        }
        else
        {
            fullUrl = url + "?key=" + WWW.EscapeURL(sendData);
        }

        WWW www = new WWW(fullUrl);
        yield return www;

        string content = string.Empty;
        // Transport errors and an empty body end the coroutine without storing the code, so it can
        // be tried again.
        if (string.IsNullOrEmpty(www.error))
        {
            content = www.text;
            if (content.CompareTo(string.Empty) == 0)
            {
                yield break;
            }
            ReadResponseData(content);
        }
    }

    private void ReadResponseData(string content)
    {
        JSONNode root = JSON.Parse(content);
        // The response is read by position: element 0 is the status code and element 1 is the
        // award object.
        JSONNode codeNode = root[0];
        int code = codeNode.AsInt;
        if (code == 0)
        {
            CdKeyReward(root[1]);
            SendCdKeyCallBack();
            SaveCdKeyInDB(m_cdKey);
        }
    }

    private void SaveCdKeyInDB(string cdkey)
    {
        PlayerPrefs.SetString(GamePref.UserKey(CDKEY_DB), PlayerPrefs.GetString(GamePref.UserKey(CDKEY_DB), string.Empty) + cdkey + "\n");
    }

    /// <summary>
    /// The award names each currency given with its amount, e.g. {"DIAMOND":50}.
    /// </summary>
    private void CdKeyReward(JSONNode award)
    {
        StringBuilder builder = new StringBuilder();
        foreach (KeyValuePair<string, JSONNode> item in award.ChildrenDict)
        {
            // Each entry becomes "+amount NAME ", and Trim removes the final space, so two entries
            // give "+100 A +50 B".
            builder.AppendFormat("+{0} {1} ", item.Value.AsInt, item.Key);
        }
        MessageTips.CreateNormalTips(builder.ToString().Trim());
    }

    /// <summary>
    /// The award server has credited the account, so the base info is asked for again to show the
    /// new balances.
    /// </summary>
    private void SendCdKeyCallBack()
    {
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(10201u, new cs.CSGetBaseInfoReq(), (cmdId, uSeqID, result, RecvMsg, SendMsg) =>
        {
            if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                // DataCenter's base info is replaced only when the status is a success.
                DataCenter.Instance.SetBaseInfo(Network.PackCodec.Deserialize<cs.CSGetBaseInfoRes>(RecvMsg).BaseInfo);
            }
        }, string.Empty);
    }

    public void RemoveSelf()
    {
    }
}
