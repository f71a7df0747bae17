/*
 * One row in the list of players asking to join the legion. Start wires the two buttons. Each
 * handler sends the allow or reject request for PlayerID, then removes this row's push record from
 * LegionSystemMgr and broadcasts MSG_LEGION_APPLYITEM so listeners can rebuild the list.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 获取到的玩家申请军团加入列表的标志类.
/// 每一个申请者对应显示一个item对象.
/// </summary>
public class LegionAttendItem : LoopItemObject
{
    public int PlayerID;
    public UISprite ColorSprite;
    public UISprite RankSprite;
    public UISprite SingnalForward;//军团标志前景
    public UISprite SingnalBg;//军团标志背景
    public UILabel PlayerName;//玩家名称
    public UILabel Time;
    public UILabel Lv;
    public UILabel ELO;
    public GameObject AgreeButton;
    public GameObject DisAgreeButton;
    public cs.CSPlayerAllianceApplyPush CSPlayerAllianceApplyPush;
    public List<GameObject> Stars;
    public void Start()
    {
        UIEventListener.Get(AgreeButton).onClick = OnAgreeApply; //同意/拒绝申请
        UIEventListener.Get(DisAgreeButton).onClick = OnDisAgreeApply;
    }
    private void OnAgreeApply(GameObject go)
    {
        // No request is sent when the player's legion position equals the DESC value, but the
        // record is still removed and the broadcast still goes out.
        if (DataCenter.Instance.player.legionPosition != (int)cs.EnmPlayerAlliancePosition.ENM_PLAYER_ALLIANCE_POSITION_DESC)
        {
            LegionSystemMgr.Instance().AllianceHandleApplyReq(PlayerID, (int)cs.EnmHandleAllianceApplyType.ENM_HANDLE_ALLIANCE_APPLY_ALLOW);
        }

        // Removes the stored push object from the manager's list. If it is not found there,
        // List.Remove leaves the list unchanged.
        LegionSystemMgr.Instance().csPlayerAllianceApplyPush.Remove(CSPlayerAllianceApplyPush);
        Messenger.Broadcast("MSG_LEGION_APPLYITEM");
    }
    private void OnDisAgreeApply(GameObject go)
    {
        if (DataCenter.Instance.player.legionPosition != (int)cs.EnmPlayerAlliancePosition.ENM_PLAYER_ALLIANCE_POSITION_DESC)
        {
            LegionSystemMgr.Instance().AllianceHandleApplyReq(PlayerID, (int)cs.EnmHandleAllianceApplyType.ENM_HANDLE_ALLIANCE_APPLY_REJECT);
        }

        LegionSystemMgr.Instance().csPlayerAllianceApplyPush.Remove(CSPlayerAllianceApplyPush);
        Messenger.Broadcast("MSG_LEGION_APPLYITEM");
    }
}
