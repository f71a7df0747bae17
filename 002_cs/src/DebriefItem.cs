/*
 * Renders one combat report entry and drives its replay, revenge and view-player buttons.
 * SetViewButton and SetDisplaySource fill the entry, and clicks go through the shared
 * CombatReportMgr, whose DownloadFlagBool lets only one replay request run at a time across all
 * entries. A replay click sends a download check. Its callback starts two coroutines: one fetches
 * the replay bytes through the manager's www and opens the replay scene, and the other blocks
 * touch briefly, then shows a cancel dialog until the flag clears. Revenge sends PlayerID and, on
 * an accepted reply, enters a battle scene.
 */
using cs;
using Network;
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using Object=UnityEngine.Object;

public class DebriefItem : LoopItemObject
{
    /// <summary>
    /// Id of the opponent in this entry; it is sent in revenge requests and used to open that
    /// player's map.
    /// </summary>
    public int PlayerID;

    public UILabel LabelPseudo;
    public UILabel LabelDate;
    public UILabel LabelVipStrengthen;
    public UILabel LabelDefeat;
    public GameObject Victory;
    public GameObject Defeat;
    public UISprite Medal;
    public List<UISprite> SpriteEnemies;
    public List<UISprite> SpritesPlayer;
    public GameObject[] Stars;
    public GameObject[] TopSources;
    public UISprite SpriteLeague;
    public GameObject ButtonShowReplay;
    public GameObject ButtonRevenge;
    public GameObject ViewButton;
    public GameObject ButtonShowReplay1;
    public GameObject[] LinePath;
    public GameObject[] Circle;
    public GameObject ForwardBg;
    public GameObject BackBg;
    public GameObject[] FaultCircle;
    public GameObject[] Flag;
    public GameObject RevengeSuccess;
    public GameObject RevengeFault;
    /// <summary>
    /// Battle id of this report; it is sent as BattleId for the replay download and passed on to
    /// the revenge battle.
    /// </summary>
    public string RevengeId;
    public int LegionIndex;
    public UISprite LegionColorIndex;
    public UISprite LegionSpriteIndex;


    /// <summary>
    /// Cancel dialog shown while a replay download runs; it is closed when the download ends or
    /// when this item is destroyed.
    /// </summary>
    private MessageValidationDlg m_messageValidationDlg;
    /// <summary>
    /// Handle of the running download coroutine, kept so a cancel can stop it; the dialog
    /// coroutine's handle is not stored.
    /// </summary>
    private Coroutine corutine = null;

    private bool m_initialized;

    /// <summary>
    /// The dialog coroutine disables touch under the DebriefItem key for a second, so touch is
    /// re-enabled here in case the item dies during that wait. Clearing the shared flag frees
    /// replay clicks on other entries.
    /// </summary>
    void OnDestroy()
    {
        UICamera.EnableTouch("DebriefItem");
        if (m_messageValidationDlg != null)
        {
            m_messageValidationDlg.OnClose();
        }
        CombatReportMgr.Instance().DownloadFlagBool = false;
    }
    // Use this for initialization
    public void Start()
    {
        // Both replay buttons share one handler. Clicking the item itself swaps the name label for
        // the view button.
        UIEventListener.Get(ButtonShowReplay).onClick = OnClickShowReplay;
        UIEventListener.Get(ButtonRevenge).onClick = OnClickRevenge;
        UIEventListener.Get(gameObject).onClick = ViewPlayerButtonShow;
        UIEventListener.Get(ViewButton).onClick = ViewPlayer;
        UIEventListener.Get(ButtonShowReplay1).onClick = OnClickShowReplay;
    }
    public void ResetCircle()
    {
        for (int i = 0; i < Circle.Length; i++)
        {
            Circle[i].GetComponent<UISprite>().spriteName = "Scoring_path_mask_circle1";
        }
    }
    public void SetViewButton(int ButtonIndex, int RevengeState = 0)
    {
        // Index 1 shows the main replay button and picks the revenge controls from RevengeState: 0
        // offers revenge, 1 shows the success mark tinted in the player's color, and 2 shows the
        // failure mark. Any other state except 3 leaves the revenge objects as they were. Index 1
        // with state 3 falls to the final branch, which matches index 2: only the alternate replay
        // button stays visible.
        if (ButtonIndex == 1 && RevengeState != 3)
        {
            ButtonShowReplay.SetActive(true);
            ButtonShowReplay1.SetActive(false);
            if (RevengeState == 0)
            {
                ButtonRevenge.SetActive(true);
                RevengeSuccess.gameObject.SetActive(false);
                RevengeFault.gameObject.SetActive(false);
            }
            else if (RevengeState == 1)
            {
                ButtonRevenge.SetActive(false);
                RevengeSuccess.GetComponent<UISprite>().color = DataCenter.Instance.player.color;
                RevengeSuccess.gameObject.SetActive(true);
                RevengeFault.gameObject.SetActive(false);
            }
            else if (RevengeState == 2)
            {
                ButtonRevenge.SetActive(false);
                RevengeSuccess.gameObject.SetActive(false);
                RevengeFault.gameObject.SetActive(true);
            }
        }
        else if (ButtonIndex == 2)
        {
            ButtonRevenge.SetActive(false);
            ButtonShowReplay.SetActive(false);
            ButtonShowReplay1.SetActive(true);
            RevengeSuccess.gameObject.SetActive(false);
            RevengeFault.gameObject.SetActive(false);
        }
        else
        {
            ButtonRevenge.SetActive(false);
            ButtonShowReplay.SetActive(false);
            ButtonShowReplay1.SetActive(true);
            RevengeSuccess.gameObject.SetActive(false);
            RevengeFault.gameObject.SetActive(false);
        }
    }
    public void SetDisplaySource(CSBRAward csBRAward)
    {
        int slot = -1;
        slot++;
        if (csBRAward.CountAlloySpecified == true)
        {
            slot++;
        }
        if (csBRAward.CountDyeSpecified == true)
        {
            slot++;
        }
        // slot ends as the last slot index, from 1 to 3: gold and rank give 1, and each specified
        // alloy or dye adds 1. TopSources needs at least four entries; with both specified, slot
        // is 3.
        slot++;
        for (int i = 0; i < TopSources.Length; i++)
        {
            TopSources[i].SetActive(false);
        }
        if (slot != -1)
        {
            TopSources[slot].SetActive(true);
            // The chosen TopSources entry must hold a DebriefItemSources whose sprite and label
            // lists have at least slot + 1 entries.
            DebriefItemSources DebriefItemSources = TopSources[slot].GetComponent<DebriefItemSources>();
            // writtenSlot trails slot, so a block writes a slot only when slot moved forward. Gold and
            // rank always move it, while alloy and dye move it only when specified, so no slot is
            // skipped.
            slot = -1;
            int writtenSlot = slot;
            slot++;
            if (writtenSlot != slot)
            {
                DebriefItemSources.SourcesSprite[slot].spriteName = "Gold";
                DebriefItemSources.SourcesSprite[slot].MakePixelPerfect();
                DebriefItemSources.SourcesLabel[slot].text = csBRAward.CountMoney.ToString();
                writtenSlot = slot;
            }
            if (csBRAward.CountAlloySpecified == true)
            {
                slot++;
            }
            if (writtenSlot != slot)
            {
                DebriefItemSources.SourcesSprite[slot].spriteName = "Metal";
                DebriefItemSources.SourcesSprite[slot].MakePixelPerfect();
                DebriefItemSources.SourcesLabel[slot].text = csBRAward.CountAlloy.ToString();
                writtenSlot = slot;
            }
            if (csBRAward.CountDyeSpecified == true)
            {
                slot++;
            }
            if (writtenSlot != slot)
            {
                DebriefItemSources.SourcesSprite[slot].spriteName = "Colourant";
                DebriefItemSources.SourcesSprite[slot].MakePixelPerfect();
                DebriefItemSources.SourcesLabel[slot].text = csBRAward.CountDye.ToString();
                writtenSlot = slot;
            }
            // Example with only alloy specified: gold fills 0 and metal fills 1. The dye block is
            // skipped because slot is still 1, and this step puts rank in 2, the last slot of
            // TopSources[2].
            slot++;
            if (writtenSlot != slot)
            {
                DebriefItemSources.SourcesSprite[slot].spriteName = "Rank";
                DebriefItemSources.SourcesSprite[slot].MakePixelPerfect();
                DebriefItemSources.SourcesLabel[slot].text = csBRAward.CountElo.ToString();
            }
        }
        if (csBRAward.VipRate > 0)//VIP胜利可强化回数描述
        {
            LabelVipStrengthen.text = "Vip" + csBRAward.VipRate.ToString();
        }
        else
        {
            LabelVipStrengthen.text = string.Empty;
        }
        LabelVipStrengthen.color = DataCenter.Instance.player.color;
    }

    private void ViewPlayerButtonShow(GameObject go)
    {
        // Records this item's view button and name label on the shared manager, replacing whatever
        // entry was recorded there before, then shows the shared mask.
        CombatReportMgr.Instance().GameObjectMask.SetActive(true);
        CombatReportMgr.Instance().ViewButton = ViewButton;
        CombatReportMgr.Instance().LabelShow = LabelPseudo.gameObject;
        LabelPseudo.gameObject.SetActive(false);
        ViewButton.SetActive(true);
    }
    private void ViewPlayer(GameObject go)
    {
        // Undoes the swap made by ViewPlayerButtonShow before leaving, then opens PlayerID's map
        // in CheckOtherPlayer mode.
        CombatReportMgr.Instance().GameObjectMask.SetActive(false);
        LabelPseudo.gameObject.SetActive(true);
        ViewButton.SetActive(false);
        //关闭combatReport窗口
        CombatReportMgr.Instance().CombatReportObject.SetActive(false);
        Messenger.Broadcast(MSG_DEFINE.MSG_VIEW_CREATIONMAP);
        MapController.Instance.EnterMap(PlayerID, MapController.EnumCreationType.CheckOtherPlayer, 0);
    }
    /// <summary>
    /// 回放 ButtonShowReplay
    /// </summary>
    /// <param name="go"></param>
    private void OnClickShowReplay(GameObject go)
    {
        CSBattleCheckDownloadReq tCsBCDReq = new CSBattleCheckDownloadReq();
        tCsBCDReq.BattleId = RevengeId;
        // The shared flag makes clicks do nothing while any entry's request or download is
        // running. Each failure path in the callback and the download clears it again.
        if (!CombatReportMgr.Instance().DownloadFlagBool)
        {
            CombatReportMgr.Instance().DownloadFlagBool = true;
            CombatReportMgr.Instance().m_netWork.SendMsg((uint)EnmCmdID.CS_BATTLE_CHECK_DOWNLOAD_REQ, tCsBCDReq, OnCS_BATTLE_CHECH_DOWNLOAD);
        }
    }
    /// <summary>
    /// 点击按钮回放回调
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="recvMsg"></param>
    /// <param name="SendMsg"></param>
    private void OnCS_BATTLE_CHECH_DOWNLOAD(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        // Only a successful reply whose BattleVersion is 111 and that carries a URL starts the
        // download. A missing URL or another version clears the flag and shows the same warning
        // text, and a failed status only logs.
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSBattleCheckDownloadRes tCsBCDRes = PackCodec.Deserialize<CSBattleCheckDownloadRes>(recvMsg);
            if (tCsBCDRes.BattleVersion == 111)
            {
                if (tCsBCDRes.BattleUrlSpecified == false)
                {
                    CombatReportMgr.Instance().DownloadFlagBool = false;
                    MessageTips.CreateWarningTips(GameTools.GetText("BattleDownload_1_3"));
                }
                else
                {
                    // The flag stays set here. It is cleared by the download coroutine when that
                    // finishes, or by OnCancelDownload.
                    StartCoroutine(DownloadBattleReplayDialog());
                    corutine = StartCoroutine(DownloadBattleReplay(tCsBCDRes.BattleUrl));
                }
            }
            else
            {
                CombatReportMgr.Instance().DownloadFlagBool = false;
                MessageTips.CreateWarningTips(GameTools.GetText("BattleDownload_1_3"));
            }
        }
        else
        {
            CombatReportMgr.Instance().DownloadFlagBool = false;
            Logger.LogError("Res failed! StatusCode: " + result);
        }
    }
    /// <summary>
    /// 回放战报
    /// </summary>
    /// <param name="BattleUrl"></param>
    /// <returns></returns>
    IEnumerator DownloadBattleReplay(string BattleUrl)
    {
        Dictionary<string, object> tData = new Dictionary<string, object>();
        var startTime = Time.realtimeSinceStartup;
        // 创建一个Http请求  
        WWW www = new WWW(BattleUrl);
        CombatReportMgr.Instance().www = www;
        // Polls the manager's www each frame rather than the local one, so OnCancelDownload
        // setting it to null ends the wait; the check below then stops without sending an event.
        while (CombatReportMgr.Instance().www != null)
        {
            if (CombatReportMgr.Instance().www.isDone)
            {
                break;
            }
            yield return null;
        }

        int detalTimeMs = (int)((Time.realtimeSinceStartup - startTime) * 1000);
        if (CombatReportMgr.Instance().www == null)
        {
            yield break;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            StringBuilder log = Utility.GetLogBuilder();
            log.Append("Replay data download faill! Err: ").Append(www.error).Append(",Url:").Append(BattleUrl);
            Logger.LogError(log.ToString());
            tData["F_ERROR"] = www.error.ToString();
            CombatReportMgr.Instance().DownloadFlagBool = false;
            // An error message containing 404 shows the same text as an unusable server reply,
            // while other errors show a general download failure text.
            if (www.error.Contains("404"))
            {
                MessageTips.CreateWarningTips(GameTools.GetText("BattleDownload_1_3"));
            }
            else
            {
                MessageTips.CreateWarningTips(GameTools.GetText("BattleDownload_1_1"));
            }
        }
        else
        {
            byte[] data = www.bytes;
            // Integer division by 1000, so a reply under 1000 bytes logs as 0 kb.
            int strDataLengthKB = data.Length / 1000;
            // Buckets the time into 50 ms ranges by integer division: 137 ms gives 137/50*50 = 100
            // and 187/50*50 = 150, so "[100ms,150ms)".
            string strSpendZoon = string.Format("[{0}ms,{1}ms)", detalTimeMs / 50 * 50, (detalTimeMs + 50) / 50 * 50);
            tData["S_" + strSpendZoon] = strDataLengthKB.ToString() + "kb";
            tData["S_TIME"] = strSpendZoon;
            // The flag is cleared before the scene switch, so the dialog coroutine's wait loop
            // ends and closes its dialog.
            CombatReportMgr.Instance().DownloadFlagBool = false;
            SceneSwitch.GotoPVEReplay(data);
            StringBuilder log = Utility.GetLogBuilder();
            log.Append("Replay data download success! length:").Append(strDataLengthKB).Append("kb,Url:").Append(BattleUrl);
            Logger.Log(log.ToString());
        }
        // Reached on both error and success, so each finished download sends one analytics event,
        // carrying either F_ERROR or the size and time keys.
        TalkingDataGA.OnEvent(TalkingDataDefine.NameEnum.Reply_download.ToString(), tData);
    }
    /// <summary>
    /// 取消下载
    /// </summary>
    void OnCancelDownload()
    {
        // Clearing the flag also ends the wait loop in DownloadBattleReplayDialog. Nulling the
        // manager's www makes the polling loop exit if it is still running.
        CombatReportMgr.Instance().DownloadFlagBool = false;
        CombatReportMgr.Instance().www.Dispose();
        CombatReportMgr.Instance().www = null;
        if (corutine != null)
        {
            StopCoroutine(corutine);
        }
    }
    IEnumerator DownloadBattleReplayDialog()
    {
        // Touch stays blocked for one second. A download that finishes within that second clears
        // the flag first, so no dialog appears.
        UICamera.DisableTouch("DebriefItem");
        yield return new WaitForSeconds(1.0f);
        UICamera.EnableTouch("DebriefItem");
        if (CombatReportMgr.Instance().DownloadFlagBool==true)
        {
            m_messageValidationDlg = MessageValidationDlg.CreateYesValidation(string.Empty, GameTools.GetText("BattleDownload_1_2"), GameTools.GetText("Cancel"), OnCancelDownload);
            // Checks every 0.1 s until the download finishes, fails or is cancelled, then closes
            // its own dialog.
            while (CombatReportMgr.Instance().DownloadFlagBool==true)
            {
                yield return new WaitForSeconds(0.1f);
            }
            if (m_messageValidationDlg != null)
            {
                m_messageValidationDlg.OnClose();
            }
        }
    }
    /// <summary>
    /// 复仇
    /// </summary>
    /// <param name="go"></param>
    void OnClickRevenge(GameObject go)
    {
        CSBatteRevengeReq tCSBRReq = new CSBatteRevengeReq();
        tCSBRReq.PlayerID = PlayerID;
        // Only PlayerID is sent; the level to play comes from the reply.
        CombatReportMgr.Instance().m_netWork.SendMsg((uint)EnmCmdID.CS_BATTLE_REVENGE_REQ, tCSBRReq, OnCS_BATTLE_REVENGE_REQ);
    }
    /// <summary>
    /// 返回复仇结果
    /// </summary>
    /// <param name="cmdId"></param>
    /// <param name="uSeqID"></param>
    /// <param name="result"></param>
    /// <param name="recvMsg"></param>
    /// <param name="SendMsg"></param>
    private void OnCS_BATTLE_REVENGE_REQ(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSBatteRevengeRes tCsBCDRes = PackCodec.Deserialize<CSBatteRevengeRes>(recvMsg);

            // Flag 1 accepts the revenge: the level id is looked up from the reply's territory,
            // difficulty and AI, and the battle starts against PlayerID with RevengeId. Any other
            // flag only logs.
            if (tCsBCDRes.Flag == 1)
            {
                int csBatteRevengeLevelId = ResBinData.Instance.GetAreaAIConfig(tCsBCDRes.UnlockedMaxTerritoryID, tCsBCDRes.AreaDifficulty, tCsBCDRes.AreaAI).levelId;
                LevelCreation.Instance.GotoBattleScene(PlayerID, RevengeId, csBatteRevengeLevelId);
            }
            else
            {
                Logger.LogError("CSBatteRevenge is not ");
            }


        }
        else
        {
            Logger.LogError("Res failed! StatusCode: " + result);
        }
    }
}
