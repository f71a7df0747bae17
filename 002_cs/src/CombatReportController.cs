/*
 * Tabbed combat report dialog for defense and attack reports, backed by CombatReportMgr. OnCreate
 * makes sure the defense request has been issued and, if no attack report is cached, requests one
 * with ShowCombatReportSystem as the refresh callback. OnCreateAfter then opens the dialog with
 * its sub panel transparent and runs the selected tab's OnClic. Tab clicks and closing both reset
 * the mask, view button and label that CombatReportMgr holds. The sub panel fades in through
 * OnContext and out in OnClose.
 */
using UnityEngine;

public class CombatReportController : UIDialog
{
    public GameObject[] CombatType;
    public GameObject UIGrid;
    public GameObject CloseButton;
    public GameObject Mask;
    private GameObject subPanel;
    void Awake()
    {
        Initialization();
		// The path is looked up relative to this transform. If the child is missing, Find returns
		// null and reading gameObject throws.
		subPanel = transform.Find("chgt/PanelDiaryDefense").gameObject;

    }
   

    void Start()
    {
        for (int i = 0; i < CombatType.Length; i++)
        {
            UIEventListener.Get(CombatType[i]).onClick = OnClickChannelShow;
        }
        UIEventListener.Get(CloseButton).onClick = CloseSystem;
        UIEventListener.Get(Mask).onClick = ViewMask;
    }

    public override void OnCreate()
    {
        CombatReportMgr CombatMgr = Framework.GameKernel.Get<CombatReportMgr>();

        // Without a cached defense report, GameFlowInitialize makes this manager the static
        // instance and sends the defense request, whose reply arrives later. Either way the dialog
        // opens at once, and a missing attack report is fetched with ShowCombatReportSystem called
        // on return.
        if (CombatMgr.CombatDefenseInfo.ContainsKey((uint)CombatReportMgr.CombatType.DefenseInfo))
        {
            if (CombatMgr.CombatDefenseInfo.ContainsKey((uint)CombatReportMgr.CombatType.AttackInfo))
            {
                OnCreateAfter();
            }
            else
            {
                OnCreateAfter();
                Framework.GameKernel.Get<CombatReportMgr>().GetCombatAttackInfo(ShowCombatReportSystem);
            }
        }
        else
        {
            CombatMgr.GameFlowInitialize();
            if (CombatMgr.CombatDefenseInfo.ContainsKey((uint)CombatReportMgr.CombatType.AttackInfo))
            {
                OnCreateAfter();
            }
            else
            {
                OnCreateAfter();
                Framework.GameKernel.Get<CombatReportMgr>().GetCombatAttackInfo(ShowCombatReportSystem);
            }
        }
    }

    /// <summary>
    /// Selects the second tab, so CombatType needs at least two entries.
    /// </summary>
    public void ShowOrderTag()
    {

        CombatType[0].GetComponent<CombatReportType>().state = CombatReportType.ButtonStat.OutClick;
        CombatType[1].GetComponent<CombatReportType>().state = CombatReportType.ButtonStat.OnClick;
    }
    void OnCreateAfter()
    {
        base.OnCreate();
		// The sub panel starts transparent, and OnContext fades it to full alpha over 0.1 s.
		subPanel.GetComponent<UIPanel>().alpha = 0;
        if (CombatReportMgr.Instance().ChangeShowTag)
        {
            ShowOrderTag();
        }
        SetButtonShow();
        ShowCombatReportSystem();
        CombatReportMgr.Instance().CombatReportObject = gameObject;
        // Opening the report clears the flag that CombatPromopte reads to show its prompt.
        CombatReportMgr.Instance().PromoteShow = false;
    }

    protected override void OnContext()
    {
        TweenAlpha.Begin(subPanel, 0.1f, 1);
    }
    /// <summary>
    /// Runs OnClic on every tab in the OnClick state and records the Mask in CombatReportMgr so
    /// other handlers can hide it.
    /// </summary>
    public void ShowCombatReportSystem()
    {
        for (int i = 0; i < CombatType.Length; i++)
        {
            if (CombatType[i].GetComponent<CombatReportType>().state == CombatReportType.ButtonStat.OnClick)
            {
                CombatType[i].GetComponent<CombatReportType>().OnClic();
                CombatReportMgr.Instance().GameObjectMask = Mask;

            }
        }
    }
    /// <summary>
    /// Hides the mask and view button and shows the label, using the objects stored in
    /// CombatReportMgr.
    /// </summary>
    void ViewMask(GameObject go)
    {
        Mask.SetActive(false);
        CombatReportMgr.Instance().ViewButton.SetActive(false);
        CombatReportMgr.Instance().LabelShow.SetActive(true);
    }


    void OnClickChannelShow(GameObject go)
    {
        // Before switching, it resets the view state left by the previous tab, checking each
        // object for null first.
        if (CombatReportMgr.Instance().GameObjectMask != null)
        {
            CombatReportMgr.Instance().GameObjectMask.SetActive(false);
            if (CombatReportMgr.Instance().ViewButton != null)
            {
                CombatReportMgr.Instance().ViewButton.SetActive(false);
            }
            if (CombatReportMgr.Instance().LabelShow != null)
            {
                CombatReportMgr.Instance().LabelShow.SetActive(true);
            }
           
        }

        // Selects the clicked tab and deselects the rest, then redraws them and opens the selected
        // one.
        for (int i = 0; i < CombatType.Length; i++)
        {
            if (CombatType[i] == go)
            {
                go.GetComponent<CombatReportType>().state = CombatReportType.ButtonStat.OnClick;
            }
            else
            {
                CombatType[i].GetComponent<CombatReportType>().state = CombatReportType.ButtonStat.OutClick;
            }
        }
        SetButtonShow();
        if (go.GetComponent<CombatReportType>().state == CombatReportType.ButtonStat.OnClick)
        {
            go.GetComponent<CombatReportType>().OnClic();
        }
        AudioController.Play("Gui_TechTree_Slot_Focus");
    }

    void CloseSystem(GameObject go)
    {
        OnClose();
    }
    public override void OnClose()
    {
        if (CombatReportMgr.Instance().GameObjectMask != null)
        {
            CombatReportMgr.Instance().GameObjectMask.SetActive(false);
            if (CombatReportMgr.Instance().ViewButton != null)
            {
                CombatReportMgr.Instance().ViewButton.SetActive(false);
            }
            if (CombatReportMgr.Instance().LabelShow != null)
            {
                CombatReportMgr.Instance().LabelShow.SetActive(true);
            }

        }
        // Fades the sub panel out over 0.1 s before the base close runs.
        TweenAlpha.Begin(subPanel, 0.1f, 0);
		base.OnClose ();
    }

    /// <summary>
    /// At Awake, selects the tab with ButtonIndex 1 and deselects all others.
    /// </summary>
    void Initialization()
    {
        for (int i = 0; i < CombatType.Length; i++)
        {
            CombatReportType combatReportType = CombatType[i].GetComponent<CombatReportType>();
            if (combatReportType.ButtonIndex == 1)
            {
                combatReportType.state = CombatReportType.ButtonStat.OnClick;
            }
            else
            {
                combatReportType.state = CombatReportType.ButtonStat.OutClick;
            }
        }
    }

    void SetButtonShow()
    {
        for (int i = 0; i < CombatType.Length; i++)
        {
            CombatReportType combatReportType = CombatType[i].GetComponent<CombatReportType>();
            combatReportType.SetButtonShow();
        }
    }



    /// <summary>
    /// Builds the dialog from this prefab path through UIDialog.Create.
    /// </summary>
    public static CombatReportController Create()
    {
        return UIDialog.Create<CombatReportController>(@"Prefab/Dialog/DebriefTweenDialog");
    }
}
