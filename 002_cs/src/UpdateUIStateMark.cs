/*
 * Listens for completed scene changes and, on entering the main city, asks the server which UI
 * prompts to show. The reply or a timeout then sets the combat report and VIP prompt flags and
 * raises UpdateUIState. Initialize and UnInitialize must be paired so the listener is added and
 * later removed.
 */
using UnityEngine;

using cs;
using Framework;
using dataconfig;
using Logger = UnityEngine.Logger;
public class UpdateUIStateMark : IInitializeable
{
    public bool UpdateUIState;
    public void UpdateUIStateMarkInfo(SceneEnum sc)
    {
        // Other scenes send nothing, so the flags keep their previous values.
        if (sc == SceneEnum.MainCity)
        {
            CSInfoUpdateReq mes = new CSInfoUpdateReq();
            GameKernel.Get<Network.BussicnessServer>().SendMsg(
                (uint)EnmCmdID.CS_INFO_UPDATE_REQ, mes, OnUpdateUIStateMarkInfo, string.Empty);
        }
    }
    void OnUpdateUIStateMarkInfo(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSInfoUpdateRes res = Network.PackCodec.Deserialize<CSInfoUpdateRes>(recvMsg);

            SetUpdateUIStateMark(res);
        }
        else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
        {
            // A timeout clears both prompt flags with no reply data; other failure codes change
            // nothing, not even UpdateUIState.
            SetUpdateUIStateMark();
        }
    }
    public void Initialize()
    {
        Messenger.AddListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", UpdateUIStateMarkInfo);
       
    }
    public void UnInitialize()
    {
        Messenger.RemoveListener<SceneEnum>("MSG_SCENE_CHANGE_COMPLETE", UpdateUIStateMarkInfo);
    }
    void SetUpdateUIStateMark(CSInfoUpdateRes res=null)
    {        
        if (res!=null)
        {
            // Values other than 1 or 0 leave PromoteShow as it was.
            if (res.BattleReportIsUpdate == 1)
            {
                CombatReportMgr.Instance().PromoteShow = true;
            }
            if (res.BattleReportIsUpdate == 0)
            {
                CombatReportMgr.Instance().PromoteShow = false;
            }
        }
        else
        {
            CombatReportMgr.Instance().PromoteShow = false;
            VIPControlCenter.Instance.PromoteShow = false;
        }
        // Set on both the reply and the timeout paths and never reset here.
        UpdateUIState = true;
    }
}
