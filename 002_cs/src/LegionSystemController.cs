/*
 * Hosts the legion dialog and decides which tabs it offers. Awake registers the dialog and its
 * first panel with the LegionSystemMgr singleton. OnCreate then picks the starting panel by
 * membership (LegionID 0 or not), makes the panels transparent, and calls Initialization, which
 * enables tabs 1 and 2 for players without a legion or tabs 3 and 4 for members and marks the tab
 * to open. Clicking a tab selects it, refreshes every tab's look and calls its OnClic. OnContext
 * fades the panels in, OnClose fades them out, and the manager's ChatButton flag is a one-shot
 * that Initialization clears.
 */
using UnityEngine;
using System.Collections.Generic;

public class LegionSystemController : UIDialog
{
    /// <summary>
    /// Tabs usable for the current membership, rebuilt by Initialization; tab clicks and selection
    /// loops go through this list rather than LegionTypeTag.
    /// </summary>
    private List<GameObject> LegionTypeTagOj = new List<GameObject>();

    /// <summary>
    ///     联盟系统标签
    /// </summary>
    public List<GameObject> LegionTypeTag = new List<GameObject>();

    public GameObject CloseButton;

    /// <summary>
    /// ButtonIndex values to select on open; Initialization replaces the contents with {1, 3} or
    /// {2, 3}.
    /// </summary>
    public List<int> ShowTagIndex = new List<int> { 1, 3};

    public GameObject TagParent;

    public GameObject FirstGamePanelUI;

    public GameObject AlphaGameObject1;

    public GameObject AlphaGameObject2;

    public GameObject AlphaGameObject3;

    public GameObject AlphaGameObject4;

    public GameObject AlphaGameObject5;

    public GameObject AlphaGameObjectChat;

    public GameObject MineLegionsButoon;

    public List<GameObject> DiaryList = new List<GameObject>();

    /// <summary>
    /// Prepares the manager and records this dialog's root and first panel as the current page, so
    /// the first tab opened can hide that panel.
    /// </summary>
    void Awake()
    {
        LegionSystemMgr.Instance().Initilize();

        LegionSystemMgr.Instance().LegionGameObject = this.gameObject;
        LegionSystemMgr.Instance().ForwardGameObjectContext = FirstGamePanelUI;
        LegionSystemMgr.Instance().MineLegionsButoon = MineLegionsButoon;
    }

	// Use this for initialization
	void Start () 
    {
        for (int i = 0; i < LegionTypeTag.Count; i++)
        {
            UIEventListener.Get(this.LegionTypeTag[i]).onClick = OnClickTagShow;
        }

        UIEventListener.Get(this.CloseButton).onClick = CloseSystem;
        
        // A click on the dialog background hides any open tip panel.
        UIEventListener.Get(this.gameObject).onClick = OnClickSelf;
	}

    /// <summary>
    ///     将日历归零
    /// </summary>
    public void SetAtionFalse()
    {
        // Hides every diary object; it is called before each tab's OnClic so no diary from the
        // previous tab stays visible.
        for (int i = 0; i < DiaryList.Count; i++)
        {
            DiaryList[i].SetActive(false);
        }
    }


    private void OnClickSelf(GameObject go)
    {
        if (LegionSystemMgr.Instance().TipPanelItem != null)
        {
            LegionSystemMgr.Instance().TipPanelItem.SetActive(false);
        }
    }

    private void OnClickTagShow(GameObject go)
    {
        // Only tabs in LegionTypeTagOj change state: the clicked one becomes OnClick and all
        // others OutClick.
        for (int i = 0; i < LegionTypeTagOj.Count; i++)
        {
            if (LegionTypeTagOj[i] == go)
            {
                go.GetComponent<LegionBaseTag>().state = LegionBaseTag.ButtonStat.OnClick;
            }
            else
            {
                LegionTypeTagOj[i].GetComponent<LegionBaseTag>().state = LegionBaseTag.ButtonStat.OutClick;
            }
        }
        SetButtonShow();
        // OnClic runs only when the clicked tab ended up selected; the click sound plays either
        // way.
        if (go.GetComponent<LegionBaseTag>().state == LegionBaseTag.ButtonStat.OnClick)
        {
            SetAtionFalse();

            go.GetComponent<LegionBaseTag>().OnClic();
        }
        AudioController.Play("Gui_TechTree_Slot_Focus");
    }

    private void CloseSystem(GameObject go)
    {
        if (LegionSystemMgr.Instance().GameObjectDiary != null)
        {
            // The count is taken first, and each pass removes GetChild(0) because DestroyImmediate
            // removes the child at once, shifting the next one to index 0.
            int count = LegionSystemMgr.Instance().GameObjectDiary.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                GameObject.DestroyImmediate(LegionSystemMgr.Instance().GameObjectDiary.transform.GetChild(0).gameObject);
            }
        }

        if (LegionSystemMgr.Instance().SignalEffect != null)
        {
            LegionSystemMgr.Instance().SignalEffect.SetActive(false);
        }

        OnClose();
    }

    private void Initialization()
    {
        int legionID = DataCenter.Instance.player.LegionID;

        // All tab objects are activated first because GetComponentsInChildren without
        // includeInactive skips inactive objects, so tabs hidden by an earlier call would
        // otherwise be missed.
        int tagCount = this.TagParent.transform.childCount;
        for (int i = 0; i < tagCount; i++)
        {
            this.TagParent.transform.GetChild(i).gameObject.SetActive(true);
        }

        LegionBaseTag[] gomponentsInLegion = TagParent.GetComponentsInChildren<LegionBaseTag>();
        LegionTypeTagOj.Clear();
        for (int i = 0; i < gomponentsInLegion.Length; i++)
        {
            // Players without a legion (LegionID 0) get tabs 1 and 2 and members get tabs 3 and 4;
            // the other tabs are hidden and left out of LegionTypeTagOj.
            if (legionID == 0)
            {
                if (gomponentsInLegion[i].ButtonIndex == 1 || gomponentsInLegion[i].ButtonIndex == 2)
                {
                    gomponentsInLegion[i].gameObject.SetActive(true);
                    LegionTypeTagOj.Add(gomponentsInLegion[i].gameObject);
                }
                else
                {
                    gomponentsInLegion[i].gameObject.SetActive(false);
                }
            }
            else
            {
                if (gomponentsInLegion[i].ButtonIndex == 3 || gomponentsInLegion[i].ButtonIndex == 4)
                {
                    gomponentsInLegion[i].gameObject.SetActive(true);
                    LegionTypeTagOj.Add(gomponentsInLegion[i].gameObject);
                }
                else
                {
                    gomponentsInLegion[i].gameObject.SetActive(false);
                }
            }
        }

        // ChatButton chooses which tab opens selected and is cleared right after, so the next open
        // without it goes back to {1, 3}.
        if (LegionSystemMgr.Instance().ChatButton == true)
        {
            SetButtonState();
        }
        else
        {
            SetButtonReset();
        }
        LegionSystemMgr.Instance().ChatButton = false;        
        
        // A tab is selected when its ButtonIndex is in ShowTagIndex; break stops later mismatches
        // from resetting it. Example: with no legion and no chat, tabs 1 and 2 are visible,
        // ShowTagIndex is {1, 3}, so tab 1 is selected and tab 2 is not.
        for (int i = 0; i < LegionTypeTagOj.Count; i++)
        {            
            for (int j = 0; j < ShowTagIndex.Count; j++)
            {
                LegionBaseTag legion = LegionTypeTagOj[i].GetComponent<LegionBaseTag>();
                if (legion.ButtonIndex == ShowTagIndex[j])
                {
                    legion.state = LegionBaseTag.ButtonStat.OnClick;
                    break;
                }
                else
                {
                    legion.state = LegionBaseTag.ButtonStat.OutClick;                    
                }
            }
        }        
    }

    private void SetButtonPanel2()
    {
        AlphaGameObject5.gameObject.SetActive(true);
        AlphaGameObjectChat.gameObject.SetActive(true);        
    }

    private void SetButtonPanel1()
    {
        AlphaGameObject5.gameObject.SetActive(false);
        AlphaGameObjectChat.gameObject.SetActive(false);
    }

    private void SetButtonState()
    {        
        ShowTagIndex.Clear();
        ShowTagIndex.Add(2);
        ShowTagIndex.Add(3);
    }

    private void SetButtonReset()
    {
        ShowTagIndex.Clear();
        ShowTagIndex.Add(1);
        ShowTagIndex.Add(3);
    }

    private void SetButtonShow()
    {
        for (int i = 0; i < LegionTypeTagOj.Count; i++)
        {
            LegionBaseTag legion = LegionTypeTagOj[i].GetComponent<LegionBaseTag>();
            legion.SetButtonShow();
        }        
    }

    public override void OnCreate()
    {
        base.OnCreate();
        // Which panel starts visible depends on membership; the previous page is hidden first, so
        // only one context is shown.
        if (DataCenter.Instance.player.LegionID != 0)
        {
            if(LegionSystemMgr.Instance().ForwardGameObjectContext != null)
            {
                LegionSystemMgr.Instance().ForwardGameObjectContext.SetActive(false);
            }
            AlphaGameObject2.SetActive(true);
            LegionSystemMgr.Instance().ForwardGameObjectContext = AlphaGameObject2;
        }
        else
        {
            if (LegionSystemMgr.Instance().ForwardGameObjectContext != null)
            {
                LegionSystemMgr.Instance().ForwardGameObjectContext.SetActive(false);
            }
            AlphaGameObject1.SetActive(true);
            LegionSystemMgr.Instance().ForwardGameObjectContext = AlphaGameObject1;
        }

        // ChatButton is read here before Initialization clears it, so this check must stay ahead
        // of that call.
        if (LegionSystemMgr.Instance().ChatButton == true)
        {
            SetButtonPanel2();
        }
        else
        {
            SetButtonPanel1();
        }

        // A duration of 0 makes the panels transparent at once; OnContext then fades them to full
        // opacity over 0.1 s.
        TweenAlpha.Begin(AlphaGameObject1, 0.0f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject2, 0.0f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject3, 0.0f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject4, 0.0f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject5, 0.0f, 0.0f);
        TweenAlpha.Begin(AlphaGameObjectChat, 0.0f, 0.0f);

        Initialization();
        
        SetButtonShow();

        ShowLegionTagContext();
    }

    protected override void OnContext()
    {
        TweenAlpha.Begin(AlphaGameObject1, 0.1f, 1.0f);
        TweenAlpha.Begin(AlphaGameObject2, 0.1f, 1.0f);
        TweenAlpha.Begin(AlphaGameObject3, 0.1f, 1.0f);
        TweenAlpha.Begin(AlphaGameObject4, 0.1f, 1.0f);
        TweenAlpha.Begin(AlphaGameObject5, 0.1f, 1.0f);
        TweenAlpha.Begin(AlphaGameObjectChat, 0.1f, 1.0f);

        for (int i = 0; i < DiaryList.Count; i++)
        {
            TweenAlpha.Begin(DiaryList[i], 0.1f, 1.0f);
        }

    }

    /// <summary>
    /// Reruns the tab setup after membership changes, so the visible tabs switch between 1/2 and
    /// 3/4 and the selected tab's page reopens.
    /// </summary>
    public void ChangeLegionId()
    {
        Initialization();
        SetButtonShow();

        ShowLegionPanel();
        ShowLegionTagContext();
    }

    /// <summary>
    /// For a member, the selected tab is assumed to carry a MineLegionTypeTag whose RememberDiary
    /// has a UIPanel parent; that panel's alpha is set to 1.
    /// </summary>
    private void ShowLegionPanel()
    {
        for (int i = 0; i < LegionTypeTagOj.Count; i++)
        {
            if (LegionTypeTagOj[i].GetComponent<LegionBaseTag>().state == LegionBaseTag.ButtonStat.OnClick)
            {
                if (DataCenter.Instance.player.LegionID != 0)
                {
                    LegionTypeTagOj[i].GetComponent<MineLegionTypeTag>().RememberDiary.transform.parent.GetComponent<UIPanel>().alpha = 1.0f;
                }
            }
        }
    }

    public void ShowLegionTagContext()
    {
        // Each selected tab clears the diaries and then opens its own page through OnClic.
        for (int i = 0; i < LegionTypeTagOj.Count; i++)
        {
            LegionBaseTag legion = LegionTypeTagOj[i].GetComponent<LegionBaseTag>();
            if (legion.state == LegionBaseTag.ButtonStat.OnClick)
            {
                SetAtionFalse();
                legion.OnClic();
            }
        }
    }

    public T GetInterfaceComponent<T>() where T : class
    {
        // Looks up a component by runtime type and casts it with as, so the result is null when
        // none is found; this lets T be an interface.
        return GetComponent(typeof(T)) as T;
    }

    public List<T> FindObjectsOfInterface<T>() where T : class
    {
        // For every active MonoBehaviour in the scene, it asks that behaviour's GameObject for a
        // component of type T and collects the ones found.
        MonoBehaviour[] monoBehaviours = FindObjectsOfType<MonoBehaviour>();

        List<T> interfaces = new List<T>();
        foreach (MonoBehaviour behaviour in monoBehaviours)
        {
            T component = behaviour.GetComponent(typeof(T)) as T;

            if (component != null)
            {
                interfaces.Add(component);
            }
        }

        return interfaces;
    }


    public override void OnClose()
    {
        // Fades the diaries and every panel to transparent over 0.1 s before the base dialog
        // closes.
        for (int i = 0; i < DiaryList.Count; i++)
        {
            TweenAlpha.Begin(DiaryList[i], 0.1f, 0.0f);
        }

        TweenAlpha.Begin(AlphaGameObject1, 0.1f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject2, 0.1f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject3, 0.1f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject4, 0.1f, 0.0f);
        TweenAlpha.Begin(AlphaGameObject5, 0.1f, 0.0f);
        TweenAlpha.Begin(AlphaGameObjectChat, 0.1f, 0.0f);
        
        base.OnClose();
    }

    public static LegionSystemController Create()
    {
        // Builds the dialog from its prefab path through UIDialog's generic Create.
        return Create<LegionSystemController>("Prefab/Dialog/LegionsDialog");
    }
}
