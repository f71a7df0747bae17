/*
 * When started, this asks the business server where to download one fixed battle. The reply
 * callback deserializes the response. If the response has a URL, a coroutine downloads the replay
 * bytes and opens the PVE replay scene with them.
 */
using cs;
using Framework;
using Network;
using System.Collections;
using UnityEngine;

public class Debug_ReplayEntry : MonoBehaviour
{
    void Start()
    {
        var req = new CSBattleCheckDownloadReq();
        req.BattleId = "83477691277061261";
        GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_BATTLE_CHECK_DOWNLOAD_REQ, req, OnGetReplayData, string.Empty);
    }

    public void OnGetReplayData(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            var res = PackCodec.Deserialize<CSBattleCheckDownloadRes>(recvMsg);
            // If the response has no URL, nothing more happens and nothing is logged.
            if (res.BattleUrlSpecified)
            {
                StartCoroutine(DownLoadData(res.BattleUrl));
            }
        }
        else
        {
            Debug.LogError("bossbattle failed! StatusCode: " + result);
        }
    }

    private IEnumerator DownLoadData(string url)
    {
        var www = new WWW(url);
        // The yield pauses the coroutine until the request ends, so the error and bytes are only
        // read once the download is done.
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("Download Err: " + www.error);
            yield break;
        }

        // This line runs only when the download reported no error.
        SceneSwitch.GotoPVEReplay(www.bytes);
    }
}
