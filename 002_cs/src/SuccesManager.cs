/*
 * Keeps one scene-persistent manager that turns AchievementManager's achievements into Success
 * wrappers, builds and filters the achievement grid by category, and drives a "new" badge that
 * shows while unlocked achievements exist. MSG_ACHIEVEMENT_UPDATE queues newly Unlocked steps, and
 * Update hands them to SuccesListeners one at a time, spaced 2.5 seconds apart. CallVerifySucces
 * only queues (Id, value) pairs, and Update takes them off one per frame. Update does nothing
 * while IsGamePaused is true, and Awake sets PauseSuccesOnly, so queued work waits until something
 * clears that flag. PopulatePanel must run before BuildAchievementView because it sets the grid
 * references that BuildAchievementView uses.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Framework;
using Network;
using cs;

public class SuccesManager : MonoBehaviour
{
    public static SuccesManager Instance;

    public static bool DisableSuccessPastille;

    public SuccesCat currentCat;
    
    public List<Success> Successes;

    public GameObject SuccesBoard;

    private AchievementManager mgrAchievement;

    [NonSerialized]
    [HideInInspector] 
    public  bool     NeedUpdateSuccesPastille = false  ;      
    
    [NonSerialized]
    [HideInInspector]
    public  bool     SuccesSaveSucces = false;

    /// <summary>
    /// While true, Update returns at once, so neither the show queue nor the delayed checks
    /// advance.
    /// </summary>
    public  bool     PauseSuccesOnly = false;        //whwen true, Succes only Pause (and used for update) but not the game. Used for Save match i.e.     
    /// <summary>
    /// Pending popups, consumed from the front by UpdateSuccesToShow.
    /// </summary>
    List<Success>           SuccesToShow;
    /// <summary>
    /// Every Id and step pair ever queued. It is never trimmed here, so the same step is not
    /// announced twice.
    /// </summary>
    List<Success>           SuccessIdToShow;
    
    GameObject              PanelContainer;
    SuccesGridManager       succesGrid;
    UIGrid                  Grid;
    List<int>               SuccesCountPerType;
    /// <summary>
    /// Countdown in seconds to the next popup. Negative means the next queued item may be shown
    /// now.
    /// </summary>
    private float m_showTimer = -1;
    private bool m_waitForSaveResult;
    private GameObject m_succesPastille;
    private int m_initialisedSuccesPanelCount;
    
    public delegate void SuccesUnlockedAction(Success success);
    public SuccesUnlockedAction SuccesListeners;

    /// <summary>
    /// Pending (Id, value) checks, filled by executeVerifySucces and drained by Update.
    /// </summary>
    private List<KeyValuePair<string, int>> m_delayUnlockSucces;

    public bool WaitForSaveResult
    {
        get
        {
            return m_waitForSaveResult;
        }

        // Assigning any value also resets SuccesSaveSucces to false.
        set
        {
            m_waitForSaveResult = value;
            SuccesSaveSucces = false;
        }
    }

    public int InitialisedSuccesPanelCount
    {
        get
        {
            return m_initialisedSuccesPanelCount;
        }

        // The assigned value is ignored, and each assignment adds one to the count.
        set
        {
            m_initialisedSuccesPanelCount++;
        }
    }

    void Awake()
    {
        // A second instance, for example from reloading a scene that holds this object, destroys
        // itself so Instance stays the first one.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }




        PauseSuccesOnly = true;

        Instance = this;
        DontDestroyOnLoad(gameObject);

        Instance.Successes = new List<Success>();
        SuccesToShow = new List<Success>();
        SuccessIdToShow = new List<Success>();

        mgrAchievement = GameKernel.Get<AchievementManager>();

        Messenger.AddListener<string>("MSG_ACHIEVEMENT_UPDATE", OnAchievementUpdate);
        Messenger.AddListener("MSG_CREATEMAP_INIT_AWAKE", OnCreationMapAwake);

		Messenger.AddListener<EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", ShowTips);
    }

    void OnCreationMapAwake()
    {
        CreateTips();
    }

    void OnAchievementUpdate(string id)
    {
        if (mgrAchievement.DicAchievement == null || mgrAchievement.DicAchievement.Count == 0)
        {
            return;
        }
        Achievement achiement;
        // Only an achievement that is now Unlocked is queued. An Id missing from the dictionary
        // only refreshes the badge.
        if (mgrAchievement.DicAchievement.TryGetValue(id, out achiement))
        {
            if (achiement.status == AchievementStatus.Unlocked)
            {
                Success suc = new Success();
                suc.createByAchievement(achiement);
                if (!CompareSuccessSame(SuccessIdToShow, suc))
                {
                    SuccesToShow.Add(suc);
                    SuccessIdToShow.Add(suc);
                }
            }
        }

        // The badge is refreshed on every update, whether or not anything was queued.
        if (m_succesPastille != null)
            m_succesPastille.SetActive((UnlockedSuccesCount() > 0));
    }

    private bool CompareSuccessSame(List<Success> successArr, Success suc)
    {
        for (int i = 0; i < successArr.Count; i++)
        {
            // Two entries match only when both Id and step index agree, so a later step of the
            // same achievement is queued again.
            if (successArr[i].ID == suc.ID && successArr[i].CurrentStep == suc.CurrentStep)
            {
                return true;
            }
        }
        return false;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<string>("MSG_ACHIEVEMENT_UPDATE", OnAchievementUpdate);
        Messenger.RemoveListener("MSG_CREATEMAP_INIT_AWAKE", OnCreationMapAwake);

		Messenger.RemoveListener<EnmStatusType>("MSG_DATACENTER_GAMESTATUS_CHANGED", ShowTips);
    }

    public void GetSuccessData()
    {
        List<Achievement> achiement = mgrAchievement.GetAchievements();

        int amt = achiement.Count;

        // The list is rebuilt from scratch, in the order GetAchievements returns.
        Successes.Clear();

        for (int i = 0; i < amt; ++i)
        {
            Achievement achievement = achiement[i];
            Success suc = new Success();
            suc.createByAchievement(achievement);

            Successes.Add(suc);
        }
    }

    public void PopulatePanel(UIPanel succesPanel)
    {
        PanelContainer = succesPanel.transform.Find("chgt/PanelDiary").gameObject;
        succesGrid = succesPanel.GetComponentInChildren<SuccesGridManager>();
        Grid = PanelContainer.GetComponentInChildren<UIGrid>();
    }

    public void BuildAchievementView(SuccesCat category = SuccesCat.Attack)
    {
        currentCat = category;
        int amt = Successes.Count;

        for (int i = 0; i < amt; ++i)
        {
            Success succes = Successes[i];
            SuccessUIContainer succesUI;
            // Containers are cached by Id in the grid, so later calls reuse the existing board and
            // only re-point its position and visibility.
            if (succesGrid.Containers.ContainsKey(succes.ID))
            {
                succesUI = succesGrid.Containers[succes.ID];
            }
            else
            {
                GameObject SuccesObj = Instantiate(SuccesBoard) as GameObject;
                SuccesObj.SetParentNGUI(Grid.gameObject);
                SuccesObj.transform.localPosition = Vector3.zero;
                SuccesObj.name = string.Format("SuccesBoard({0})", succes.ID);
                succesUI = SuccesObj.GetComponent<SuccessUIContainer>();
                succesUI.SuccesComponent = succes;
                succesGrid.Containers.Add(succes.ID, succesUI);
                succesUI.Initialise();
            }

            // The sibling index follows the position in Successes, so the grid keeps that order.
            succesUI.transform.SetSiblingIndex(i);
            // Every board stays alive, and only boards of the chosen category are shown.
            succesUI.gameObject.SetActive(succesUI.SuccesComponent.Category == category);
        }
    }

    public SuccesCat GetUnlockedInCategory()
    {
        SuccesCat ret = SuccesCat.Attack;
        // Returns Attack at once if any Attack success is Unlocked. Otherwise it returns the
        // category of the last Unlocked success, or Attack if none is Unlocked. Example: Defence
        // and then Progress unlocked gives Progress.
        foreach (Success succes in Successes)
        {
            if (succes.State == AchievementStatus.Unlocked)
            {
                ret = succes.Category;
                if (succes.Category == SuccesCat.Attack)
                    return succes.Category;
            }
        }
        return ret;
    }

    public bool HasUnlockedInCategory(SuccesCat category)
    {
        foreach (Success succes in Successes)
        {
            if (succes.State == AchievementStatus.Unlocked && succes.Category == category)
                return true;
        }
        return false;
    }

    ///utils
    bool IsGamePaused()
    {
        return (MatchBattleGamePlay.Instance != null && ClassicGameplay.Instance.GameplayPaused) ||
            PauseSuccesOnly == true;
    }

    void CreateTips()
    {
        // The badge is first looked up by name in the scene. A new one is only created when the
        // scene has a SuccesPastilleRoot to put it under.
        if (m_succesPastille == null)
            m_succesPastille = GameObject.Find("newSuccesPastille");

        if (m_succesPastille == null)
        {
            GameObject obj = GameObject.Find("SuccesPastilleRoot");
            if (obj != null)
            {
                m_succesPastille = Instantiate(Resources.Load("Feedbacks/newItemPastille")) as GameObject;
                m_succesPastille.transform.parent = obj.transform;

                m_succesPastille.transform.localPosition = Vector3.zero;
                m_succesPastille.transform.localScale = Vector3.one;
                m_succesPastille.transform.localRotation = Quaternion.Euler(Vector3.zero);

                m_succesPastille.GetComponent<NewPastilleBehavior>().SetIconRotation(Quaternion.Euler(Vector3.zero));
                m_succesPastille.GetComponent<NewPastilleBehavior>().setNewIcon();

                // Each sprite starts transparent and fades to full alpha over 0.25 seconds.
                UISprite[] items = m_succesPastille.GetComponentsInChildren<UISprite>();
                foreach (UISprite item in items)
                {
                    item.alpha = 0;
                    TweenAlpha.Begin(item.gameObject, 0.25f, 1);
                }

                NeedUpdateSuccesPastille = false;
            }
        }
        if (m_succesPastille != null)
            m_succesPastille.SetActive((UnlockedSuccesCount() > 0));
    }

    public void ShowTips(EnmStatusType statusType)
    {
        if (statusType == EnmStatusType.AchievementCompletet)
        {
            CSGetAchievementListReq req = new CSGetAchievementListReq();
            // The list is fetched again and given to AchievementManager when the reply arrives.
            // CreateTips below runs right after sending, so it uses the unlock count held at that
            // moment.
            GameKernel.Get<BussicnessServer>().SendMsg(10711u, req, (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) =>
            {
                if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
                {
                    CSGetAchievementListRes rsp = PackCodec.Deserialize<CSGetAchievementListRes>(RecvMsg);
                    GameKernel.Get<AchievementManager>().SetData(rsp.achievement);
                }
            }, string.Empty);
            CreateTips();
        }
    }

    ///update loop
    private void Update()
    {
        //Pause or stop Update SUCCES Loop
        bool pause = IsGamePaused(); //still alive, but in pause mode !
        if (pause == true)
            return;

        //Show Queued Success
        UpdateSuccesToShow();

        if (m_delayUnlockSucces != null)
        {
            foreach (var delayedUnlock in m_delayUnlockSucces)
            {
                string ID = delayedUnlock.Key;
                int varValue = delayedUnlock.Value;
                // Only the first entry is handled each frame. The return right after RemoveAt(0)
                // leaves the foreach before the changed list is enumerated again. Clear is reached
                // only when the list is already empty.
                TryUnlockSucces(ID, varValue, true);
                m_delayUnlockSucces.RemoveAt(0);
                return;
            }
            m_delayUnlockSucces.Clear();
        }
        if (MatchBattleGamePlay.Instance == null)
            return;

        if (LevelAttack.PlayerToAttack == null)
            return;
    }

    public int UnlockedSuccesCount()
    {
		if(mgrAchievement!=null)
		{
			return mgrAchievement.GetUnLockCount();
		}
		else
		{
			return 0;
		}

    }

    private void UpdateSuccesToShow()
    {
        if (ClassicGameplay.IsGamePlaying)
            return;

        // The timer keeps counting down while the queue is empty, so the first new item can show
        // at once.
        m_showTimer -= Time.deltaTime;

        if (SuccesToShow == null || SuccesToShow.Count == 0)
            return;
        if (m_showTimer < 0)
        {
            Success succesToShow = SuccesToShow[0];
            // An item is removed only once a listener has received it. With no listener, the queue
            // holds its items until one subscribes.
            if (SuccesListeners != null)
            {
                SuccesListeners(succesToShow);
                SuccesToShow.RemoveAt(0);
                m_showTimer = 2.5f;
            }
        }
    }

    public int SuccesToShowCount()
    {
        // Counts the popup still inside its 2.5-second window. Example: two queued with the timer
        // at 1.0 gives 3.
        int toShowTimer = (m_showTimer > 0) ? 1 : 0;
        return SuccesToShow.Count + toShowTimer;
    }

    #region local
    public void CallVerifySucces(string ID, int varValue, bool HappendVSMe)
    {
        // Proceeds only when the current match's IsVSMe state matches the flag given by the
        // caller.
        if (GameTools.IsVSMe() != HappendVSMe)
            return;

        CallVerifySucces(ID, varValue);
    }
    
    public void CallVerifySucces(string ID, int varValue)
    {
        executeVerifySucces(ID, varValue);
    }

    void executeVerifySucces(string ID, int varValue)
    {
        NeedUpdateSuccesPastille = true;

        if (m_delayUnlockSucces == null)
            m_delayUnlockSucces = new List<KeyValuePair<string, int>>();

        // Nothing is checked here. The pair is handled later by TryUnlockSucces from Update, one
        // per frame.
        m_delayUnlockSucces.Add(new KeyValuePair<string, int>(ID, varValue));
    }
    
    private void TryUnlockSucces(string ID, int succesVar, bool needDatabaseSave)
    {
        Success Succes = GetSuccesByID(ID);
        if (Succes == null)
            return;

        // Needs the success to be Locked, the value to be positive and at least its stored
        // progress (GetVarStep returns data.Store).
        if (Succes.State == AchievementStatus.Locked && succesVar >= Succes.GetVarStep() && succesVar > 0)
        {
            UnlockSucces(ID, needDatabaseSave, true);
            return;
        }
        return;
    }

    void UnlockSucces(string succesID, bool needDatabaseSave, bool showPopup)
    {
        NeedUpdateSuccesPastille = true;
        Success Succes = GetSuccesByID(succesID);
        if (Succes == null)
            return;
    }

    public float GetCompletedSuccesRatio(SuccesCat category)
    {
        return 0f;

    }

    /// <summary>
    /// Maps Attack to 0, Defence to 1 and Progress to 2. Null or any other category gives -1.
    /// </summary>
    int GetSuccesCatIndex(Success succes)
    {
        if (succes == null)
            return -1;

        if (succes.Category == SuccesCat.Attack)
            return 0;
        else if (succes.Category == SuccesCat.Defence)
            return 1;
        else if (succes.Category == SuccesCat.Progress)
            return 2;

        return -1;
    }

    #endregion
    #region Utils

    Success GetSuccesByID(string succesID)
    {
        // A linear search by Id. A miss logs an error and returns null, which both callers treat
        // as nothing to do.
        foreach (Success succes in Successes)
        {
            if (succes.ID == succesID)
                return succes;
        }
        Logger.LogError("Can't find Succes: " + succesID);
        return null;
    }
    #endregion
}
