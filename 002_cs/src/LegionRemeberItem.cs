/*
 * Member-list row. Clicking any row except the player's own opens an action panel with View, Kick,
 * Promote and Demote buttons. Which buttons appear depends on the viewer's LegionPosition and this
 * member's LegionPositionIndex, and the panel is then resized to fit them.
 * LegionSystemMgr.TipPanelItem holds the panel currently open, so any row or the dialog background
 * can close it. Promote and Demote go through a yes/no dialog whose confirm callback sends
 * AllianceChgMemberReq.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegionRemeberItem : LoopItemObject
{
    public UISprite RankSprite;

    public UISprite SingnalForward;

    public UISprite SingnalBg;

    public UILabel PlayerName;

    public UILabel LegionPosition;

    public UILabel Lv;
    
    public UILabel ELO;

    public int PlayerID;

    /// <summary>
    /// Member's position as an int of LegionPositionType, compared against ZONGZHANG, FUZONGZHANG
    /// and JIANGGUN.
    /// </summary>
    public int LegionPositionIndex;

    public GameObject TipPanel;

    public GameObject ViewButton;

    public GameObject KickButton;

    public GameObject GraderButton;

    public GameObject DemoteButton;

    public List<GameObject> Stars;

    /// <summary>
    /// Full height of the tip panel sprite, read once in Start and used as the basis for the
    /// resized backgrounds.
    /// </summary>
    private int TipPanelHeight;

    private MessageValidationDlg m_messageValidationDlg = null;

	// Use this for initialization
	public void Start ()
    {
        UIEventListener.Get(this.gameObject).onClick = OnShowTipPanel;
        UIEventListener.Get(this.ViewButton).onClick = OnViewPlayer;

        UIEventListener.Get(this.KickButton).onClick = OnKickPlayer;

        UIEventListener.Get(this.GraderButton).onClick = OnGradePlayer;

        UIEventListener.Get(this.DemoteButton).onClick = OnDemotePlayer;
        // The panel is switched on just long enough to read its sprite height, then hidden until a
        // row is clicked.
        TipPanel.SetActive(true);

        TipPanelHeight = TipPanel.GetComponent<UISprite>().height;
        TipPanel.SetActive(false);
    }

    /// <summary>
    /// On the player's own row it only closes any open panel. Otherwise it closes the previously
    /// open panel, opens this one and records it in TipPanelItem.
    /// </summary>
    private void OnShowTipPanel(GameObject go)
    {        
        if (PlayerID != DataCenter.Instance.player.playerID)
        {
            if (LegionSystemMgr.Instance().TipPanelItem != null)
            {
                LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
            }        
            TipPanel.SetActive(true);
            // Promote appears only when the viewer is ZONGZHANG; Demote also needs the member to
            // be FUZONGZHANG.
            if (DataCenter.Instance.player.LegionPosition == (int)LegionPositionType.ZONGZHANG)
            {
                GraderButton.SetActive(true);
                if (LegionPositionIndex == (int)LegionPositionType.FUZONGZHANG)
                {
                    DemoteButton.SetActive(true);
                }
                else
                {
                    DemoteButton.SetActive(false);
                }
            }
            else
            {
                GraderButton.SetActive(false);
                DemoteButton.SetActive(false);
            }

            // Kick appears unless the viewer is JIANGGUN or the member is ZONGZHANG.
            if (DataCenter.Instance.player.LegionPosition != (int)LegionPositionType.JIANGGUN)
            {
                if (LegionPositionIndex != (int)LegionPositionType.ZONGZHANG)
                {
                    KickButton.SetActive(true);
                }
                else
                {
                    KickButton.SetActive(false);
                }
            }
            else
            {
                KickButton.SetActive(false);
            }
            

            // Background heights follow the visible buttons; the rules are checked in order and a
            // later match sets the height again. Example with TipPanelHeight 200: no Kick gives
            // 60, Kick without Promote gives 110, Promote without Demote gives 160, and Promote
            // with Demote gives 204.
            if (KickButton.activeSelf == false)
            {
                KickButton.transform.parent.GetComponent<UISprite>().height = TipPanelHeight/4 + 10;
            }

            if (GraderButton.activeSelf == false && KickButton.activeSelf == true)
            {
                GraderButton.transform.parent.GetComponent<UISprite>().height = TipPanelHeight / 2 + 10;
            }

            if (GraderButton.activeSelf == true && DemoteButton.activeSelf == false)
            {
                GraderButton.transform.parent.GetComponent<UISprite>().height = TipPanelHeight * 3 / 4 + 10;
            }

            if (GraderButton.activeSelf == true && DemoteButton.activeSelf == true)
            {
                GraderButton.transform.parent.GetComponent<UISprite>().height = TipPanelHeight + 4;
            }
            

            LegionSystemMgr.Instance().TipPanelItem = TipPanel;
        }
        else
        {
            if (LegionSystemMgr.Instance().TipPanelItem != null)
            {
                LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
            }
        }
    }

    private void OnViewPlayer(GameObject go)
    {
        if (LegionSystemMgr.Instance().TipPanelItem != null)
        {
            LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
        }

        // Disabling the clicked button's collider blocks repeat clicks while the map is being
        // entered.
        go.collider.enabled = false;
        Messenger.Broadcast("MSG_VIEW_CREATIONMAP");
        // Opens this member's map in CheckOtherPlayer mode.
        MapController.Instance.EnterMap(this.PlayerID, MapController.EnumCreationType.CheckOtherPlayer, 0);
    }

    private void OnKickPlayer(GameObject go)
    {
        if (LegionSystemMgr.Instance().TipPanelItem != null)
        {
            LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
        }
        LegionSystemMgr.Instance().AllianceKickReq(PlayerID);
    }

    /// <summary>
    /// The confirmation text depends on whether the member is already FUZONGZHANG. Either way,
    /// confirming calls GradFunction and the other answer calls MessageDestroy.
    /// </summary>
    private void OnGradePlayer(GameObject go)
    {
        if (LegionSystemMgr.Instance().TipPanelItem != null)
        {
            LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
        }
        if (LegionPositionIndex == (int)LegionPositionType.FUZONGZHANG)
        {
            m_messageValidationDlg = MessageValidationDlg.CreateYesNoValidation(string.Empty, GameTools.GetText("AppointmentTip2"), GradFunction, MessageDestroy);
        }
        else
        {
            m_messageValidationDlg = MessageValidationDlg.CreateYesNoValidation(string.Empty, GameTools.GetText("AppointmentTip"), GradFunction, MessageDestroy);
        }
    }

    private void OnDemotePlayer(GameObject go)
    {
        if (LegionSystemMgr.Instance().TipPanelItem != null)
        {
            LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
        }
        // Asks for confirmation only when the member is FUZONGZHANG; otherwise the click just
        // closes the panel.
        if (LegionPositionIndex == (int)LegionPositionType.FUZONGZHANG)
        {
            m_messageValidationDlg = MessageValidationDlg.CreateYesNoValidation(string.Empty, GameTools.GetText("RevokeTip"), DemoteFunction, MessageDestroy);
        }
    }

    private void DemoteFunction()
    {
        // Sends the position one below the current value with mode 2, while GradFunction sends the
        // current position with mode 1.
        LegionSystemMgr.Instance().AllianceChgMemberReq(PlayerID, LegionPositionIndex - 1, 2);
    }

    private void GradFunction()
    {
        LegionSystemMgr.Instance().AllianceChgMemberReq(PlayerID, LegionPositionIndex, 1);        
    }

    /// <summary>
    /// Destroys the dialog kept in m_messageValidationDlg; it is the second callback given to
    /// CreateYesNoValidation.
    /// </summary>
    private void MessageDestroy()
    {
        Destroy(m_messageValidationDlg.gameObject);
    }
}

/// <summary>
/// Wraps one LegionRemeberInfo as the data for a member-list row.
/// </summary>
public class LoopItemDataLegionRemeberItem : LoopItemData
{
    public LegionRemeberInfo LegionRemeberInfo;

    public LoopItemDataLegionRemeberItem(LegionRemeberInfo legionRemeberInfo)
    {
        LegionRemeberInfo = legionRemeberInfo;
    }
}
