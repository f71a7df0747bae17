/*
 * Uploads battle data to the replay server in coroutines hosted by the game kernel. Replay bytes
 * are posted with a SHA-1 hash of battle id, player id and version, and the result, size and
 * timing are then reported as an analytics event. PvP uploads post a file's bytes to the netlog
 * path and only log the result. Each public entry point forwards to a private helper that starts
 * the coroutine, so callers return at once while the upload runs over later frames.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataUploader : MonoBehaviour
{
    public static void UploadReplayData(string battleId, int playerId, int replayVersion, byte[] data)
    {
        InnerUploadReplay(battleId, playerId, replayVersion, data);
    }

    private static void InnerUploadReplay(string battleId, int playerId, int replayVersion, byte[] data)
    {
        // Static methods have no MonoBehaviour of their own, so the kernel hosts the coroutine.
        Framework.GameKernel.StartMonoCoroutine(DoUploadReplay(battleId, playerId, replayVersion, data));
    }

    private static IEnumerator DoUploadReplay(string battleId, int playerId, int replayVersion, byte[] data)
    {
        //计算Hash
        var hashSource = string.Format("{0}&{1}&{2}", battleId, playerId, replayVersion);
        // The hash input joins the three values with '&', for example "B1&42&111", and the same
        // three values also travel in plain form in the query string.
        var hashCode = Util.GetSHA1HashOfString(hashSource);

        //组合URL
        var uploadUrl = string.Format("{0}?bid={1}&pid={2}&hash={3}&version={4}", 
            GlobalsVariables.ReplayServerHost, battleId, playerId, hashCode, replayVersion);

        //上传数据
        var startTime = Time.realtimeSinceStartup;
        // Unity's WWW sends a POST when post data is given, with these bytes as the raw body.
        var headers = new Dictionary<string, string>();
        headers.Add("Content-Type","application/octet-stream");
        WWW w = new WWW(uploadUrl, data, headers);
        // Waits until the request completes or fails; realtimeSinceStartup is not scaled by
        // Time.timeScale, so game speed does not distort the measured time.
        yield return w;
        var detalTimeMs = (int)((Time.realtimeSinceStartup - startTime)*1000);

        //数据结构
        var tData = new Dictionary<string, object>();
        // Integer division by 1000, not 1024, so 2500 bytes gives 2 and anything under 1000 bytes
        // gives 0.
        var strDataLengthKB = (data.Length / 1000);

        //结果
        if (!string.IsNullOrEmpty(w.error))
        {
            Debug.LogError("Replay data upload faill! Err: " + w.error);
            // The error text is part of the key, so each distinct error is counted under its own
            // key, with the upload size as the value.
            tData["F_"+w.error] = strDataLengthKB.ToString()+"kb";
            tData["F_ERROR"] = w.error.ToString();
        }
        else
        {
            Debug.Log("Upload ReplayData succeed! " + w.text);
            // Buckets the duration into a half-open 50 ms range: 137 ms gives 100 and 187/50*50 =
            // 150, so "[100ms,150ms)"; exactly 150 ms gives "[150ms,200ms)".
            var strSpendZoon = string.Format("[{0}ms,{1}ms)", detalTimeMs /50*50, (detalTimeMs + 50)/50 *50);
            tData["S_"+strSpendZoon] =  strDataLengthKB.ToString()+"kb";
            tData["S_TIME"] = strSpendZoon;
        }

        //统计
        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Reply_upload.ToString(), tData);
    }

    public static void UploadPvpData(string battleId, string playerId, string filePath)
    {
        InnerUploadPvp(battleId, playerId, filePath);
    }

    private static void InnerUploadPvp(string battleId, string playerId, string filePath)
    {
        Framework.GameKernel.StartMonoCoroutine(DoUploadPvp(battleId, playerId, filePath));
    }

    /// <summary>
    /// A missing file ends the coroutine quietly, with no log and no request.
    /// </summary>
    private static IEnumerator DoUploadPvp(string battleId, string playerId, string filePath)
    {
        //文件不存在
        if (!File.Exists(filePath))
            yield break;

        //组合URL
        var uploadUrl = string.Format("{0}/netlog?pid={1}&bid={2}",GlobalsVariables.ReplayServerHost, playerId, battleId);

        //上传数据
        var headers = new Dictionary<string, string>();
        headers.Add("Content-Type", "application/octet-stream");
        // The whole file is read into memory and sent as the request body.
        var data = File.ReadAllBytes(filePath);
        WWW w = new WWW(uploadUrl, data, headers);
        yield return w;

        //结果
        if (!string.IsNullOrEmpty(w.error))
        {
            // Unlike replay uploads, the PvP result is only logged and sends no analytics event.
            Debug.LogError("pvp data upload faill! Err: " + w.error);
        }
        else
        {
            Debug.Log("pvp ReplayData succeed! " + w.text);
        }
    }
}
