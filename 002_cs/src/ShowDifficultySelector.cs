/*
 * Runs the difficulty picker for one map area, from the first click to the player's choice. A
 * click asks the server for the area's unlocked difficulties when clicking is allowed. On success,
 * OnGetDataResponse stores the data, moves and locks the camera, hides the front UI and builds the
 * star button and one button per AI level, then animates the price and cancel controls in. The
 * fields allunLockList, allChooseList, currentDifficulty, currentLevel and chooseLevel are shared
 * state that every refresh method reads. Reset plays the exit animations, and FinishReset later
 * tears down the level buttons and turns the territory buttons back on.
 */
using UnityEngine;
using System.Collections;
using Framework;
using System.Collections.Generic;

public class ShowDifficultySelector : MonoBehaviour
{
    /// <summary>
    /// Static, so one label is shared by every instance; each successful response makes a new label
    /// and overwrites this reference.
    /// </summary>
    public static GameObject LabelTitle;
    public GameObject ValidateButton;
    public GameObject CancelButton;
    public GameObject DifficultyBG;
    public GameObject[] LevelBgPanel;
    public GameObject TerritoryPrice;
    public UILabel levelLabel;

    public bool firstInitLevel = false;

    private Vector3 m_startValideScale;
    private Vector3 m_startCancelScale;
    public GameObject diffSelector;

    /// <summary>
    /// The star button is made on the first successful response, then only shown or hidden after
    /// that.
    /// </summary>
    private GameObject difficultyButton;

    /// <summary>
    /// This is the panel that holds the current level buttons. It is null until
    /// RefreshLevelListByLv first runs, and Reset and FinishReset need it to be set.
    /// </summary>
    private Transform levelPanel;
    private List<GameObject> difficultyLevelList = new List<GameObject>();
    public AreaUIRootManager manager = null;
    private int chooseIndex = 0;
    /// <summary>
    /// The difficulty id taken from the first unlocked entry, as set by SetData.
    /// </summary>
    private int currentDifficulty = 0;
    /// <summary>
    /// The AI id now in use for the area. It is the first UnlockAI value of the first chosen entry
    /// and marks the "using" button.
    /// </summary>
    private int currentLevel = 0;

    private List<cs.TerrainDifficult> allunLockList = new List<cs.TerrainDifficult>();
    private List<cs.TerrainDifficult> allChooseList = new List<cs.TerrainDifficult>();
    
    /// <summary>
    /// Gates OnClick only. SetButtonClick changes it.
    /// </summary>
    private  bool canClick = true;

	void Start () {
        // Initialize sets manager, so it must run before manager.AreaId is read on the next line.
        // This call passes only the choose list, so currentLevel is set and the unlock data stays
        // empty until the server answers.
        Initialize();
        SetData(null, Framework.GameKernel.Get<TerritoryUIRootMgr>().GetSingleChooseList(manager.AreaId));
	}

    void OnClick()
    {
        // While clicks are turned off, no request is sent.
        if (!canClick)
        {
            return;
        }
        cs.CSGetSingleAreaInfoReq req = new cs.CSGetSingleAreaInfoReq();
        req.AreaID = manager.AreaId;

        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(10525u, req, OnGetDataResponse, string.Empty);
    }

    public void OnGetDataResponse(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {

        // A failed status does nothing, so the UI stays as it was.
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            cs.CSGetSingleAreaInfoRes res = Network.PackCodec.Deserialize<cs.CSGetSingleAreaInfoRes>(RecvMsg);
            // Passing null keeps the stored choose list. Only the unlock list and
            // currentDifficulty change.
            SetData(res.SingleAreaInfo.UnlockDifficult, null);
            Framework.GameKernel.Get<TerritoryUIRootMgr>().SetMaxDifficulty(manager.AreaId, res.SingleAreaInfo.UnlockDifficult);
            MapController.Instance.GetManager<MapThumbController>().CanSwitchThumb = false;
            Vector3 pos = manager.GetCenterPoint();
            CreationCameraUpdater.Instance.SetDestination(pos);
            CreationCameraUpdater.Instance.SetZoomDestination(0.96f);
            // The camera is locked on the area centre, which is zoomed to 0.96, while the picker
            // is open.
            CreationCameraUpdater.DisableCamera = true;

            Messenger.Broadcast<bool>("MSG_ENTER_DIFFICULTY_SELECTOR", true);

            GameObject buttonPosition = GameObject.Find("ExtendZonePosition");
            buttonPosition.transform.parent.gameObject.SetActive(true);
            buttonPosition.SetActive(true);

            LabelTitle = GameObjectExtension.Instantiate("Macro3/Feedbacks/LabelChooseDifficulty", Vector3.zero, Quaternion.identity);
            LabelTitle.transform.parent = buttonPosition.transform;
            LabelTitle.transform.localPosition = Vector3.zero;

            GameObject frontUI = GameObject.Find("FrontUI");

            for (int i = 0; i < frontUI.transform.childCount; i++)
            {
                 // Every direct child of FrontUI is hidden, whatever it holds.
                 frontUI.transform.GetChild(i).gameObject.SetActive(false);
            }

            diffSelector.SetActive(false);

            List<dataconfig.AreaLevelConfig> configList = ResBinData.Instance.GetAreaListById(manager.AreaId);
           
            GameObject panel = base.transform.parent.FindChild("StarsPanel").gameObject;
            float w = 44;
            // The star prefab is reused across openings, so the selector link and sprite are set
            // only once, when it is made.
            if (difficultyButton != null)
            {
                difficultyButton.SetActive(true);
            }
            else
            {
                difficultyButton = GameObjectExtension.Instantiate("Territories/DifficultyStar", Vector3.zero, Quaternion.identity);
                GenericTool.SetParentNGUI(difficultyButton, panel);
                difficultyButton.transform.localPosition = new Vector3(w, 50, 0);
                difficultyButton.GetComponent<TerritoryDifficultySelector>().DifficultySelector = this;
                difficultyButton.GetComponent<TerritoryDifficultySelector>().DifficultyViewer.spriteName = "diffBg";
            }

            TweenAlpha.Begin(DifficultyBG, 0.2f, 1f);
            DifficultyBG.SetActive(true);
            // firstInitLevel is true only during this refresh, so the level buttons built inside
            // it play their slide-in animation, while later rebuilds do not.
            firstInitLevel = true;
            // The value -1 means no AI level is chosen. That makes the star look selected and
            // shows the price instead of the validate button.
            chooseLevel = -1;
            manager.HideAllCost();
            manager.HideButtons();

            Framework.GameKernel.Get<TerritoryUIRootMgr>().SetDifficultyButtonsClick(false);
            Framework.GameKernel.Get<TerritoryUIRootMgr>().SetTrainingButtonClick(false);

            // The method is passed this object's own lists. SetData then keeps them when they are
            // non-empty.
            RefreshUIByData(allunLockList, allChooseList);
            firstInitLevel = false;
            StartCoroutine(ShowValidate());
        }
    }

    public void RefreshUIByData(List<cs.TerrainDifficult> allunLockList, List<cs.TerrainDifficult> allChooseList)
    {
        // Null or empty arguments leave the stored lists as they are.
        SetData(allunLockList, allChooseList);
        // Both the list rebuild and the label use the first unlocked difficulty. With an empty
        // list, the old buttons and label stay in place.
        if (allunLockList.Count > 0)
        {
            RefreshLevelListByLv(allunLockList[0].DifficultId);
            SetDifficultyLevel(allunLockList[0].DifficultId);
        }
        
        RefreshStarsButton();
        RefreshPriceButton();
    }
    public void RefreshStarsButton()
    {
        // The star is marked chosen only while no AI level has been picked.
        if (chooseLevel == -1)
        {
            difficultyButton.GetComponent<TerritoryDifficultySelector>().SetChooseState(true);
        }
        else
        {
            difficultyButton.GetComponent<TerritoryDifficultySelector>().SetChooseState(false);
        }
        difficultyButton.GetComponent<TerritoryDifficultySelector>().InitData(currentDifficulty);
        RefreshLevelButton();
    }

    public void RefreshLevelButton()
    {
        // Only a button whose AiId equals chooseLevel is marked chosen. With chooseLevel at -1,
        // none is.
        for (int i = 0; i < difficultyLevelList.Count; i++)
        {
            if (difficultyLevelList[i].GetComponent<DifficultyLevel>().AiId == chooseLevel)
            {
                difficultyLevelList[i].GetComponent<DifficultyLevel>().SetChooseState(true);
            }
            else
            {
                difficultyLevelList[i].GetComponent<DifficultyLevel>().SetChooseState(false);
            }
        }
    }

    IEnumerator ShowValidate()
    {
        // Each control is first placed at its start position. The tweens below then slide the
        // price from x 0 to 200 and the cancel button from 0 to 330, while validate stays at 200.
        TerritoryPrice.transform.localPosition = new Vector3(0, 55, 0);
        CancelButton.transform.localPosition = new Vector3(0, 43, 0);
        ValidateButton.transform.localPosition = new Vector3(200, 43, 0);
        TweenAlpha.Begin(TerritoryPrice, 0.2f, 1).from = 0;
        TweenAlpha.Begin(CancelButton, 0.2f, 1).from = 0;
        for (int i = 0; i < TerritoryPrice.transform.GetChild(0).childCount; i++)
        {
            Transform child = TerritoryPrice.transform.GetChild(0).GetChild(i);
            TweenAlpha tween = TweenAlpha.Begin(child.gameObject, 0.2f, 1);
            tween.from = 0;
        }

        for (int i = 0; i < CancelButton.transform.childCount; i++)
        {
            Transform child = CancelButton.transform.GetChild(i);
            // The alpha is set to 0 right away so the children cannot flash visible before the
            // tween's first frame.
            child.GetComponent<UISprite>().alpha = 0;
            TweenAlpha tween = TweenAlpha.Begin(child.gameObject, 0.2f, 1);
            tween.from = 0;
        }

        TweenPosition.Begin(TerritoryPrice, 0.2f, new Vector3(200, 55, 0));
        TweenPosition.Begin(CancelButton, 0.2f, new Vector3(330, 43, 0));
        TweenPosition.Begin(ValidateButton, 0.2f, new Vector3(200, 43, 0));


        TerritoryPrice.SetActive(true);
        CancelButton.SetActive(true);
        // Colliders are turned on only after the 0.5 s wait, which is longer than the 0.2 s
        // tweens, so the buttons cannot be pressed while they are still moving.
        yield return new WaitForSeconds(0.5f);
        ValidateButton.collider.enabled = true;
        CancelButton.collider.enabled = true;
    }

    public void SetDifficultyLevel(int level)
    {
        levelLabel.text = level.ToString();
    }

    public void RefreshLevelListByLv(int areaLv)
    {
        // This is fixed at 1, so LevelBgPanel[1] is always the panel used, and the array must have
        // at least two entries.
        int count = 1;
        // These are slot positions for up to four AI buttons, indexed by the AI's place in aiList.
        Vector3[] ps = new Vector3[4];
        ps[0] = new Vector3(-40, -8, -1);
        ps[1] = new Vector3(40, -8, -1);
        ps[2] = new Vector3(135, -8, -1);
        ps[3] = new Vector3(225, -8, -1);

        chooseIndex = count;

        for (int i = 0; i < LevelBgPanel.Length; i++)
        {
            if (i == count)
            {
                LevelBgPanel[i].SetActive(true);
                TweenAlpha.Begin(LevelBgPanel[i], 0.2f, 1);
            }
            else
            {
                LevelBgPanel[i].SetActive(false);
            }
        }

        if (levelPanel != null)
        {
            // Unity's Destroy takes effect at the end of the frame, so childCount and GetChild(i)
            // stay stable while this loop runs.
            for (int i = 0, count2 = levelPanel.childCount; i < count2; i++)
            {
                Destroy(levelPanel.GetChild(i).gameObject);
            }
        }

        levelPanel = LevelBgPanel[count].transform;

        // The list now holds only the buttons built below. The destroyed buttons are dropped from
        // it.
        difficultyLevelList.Clear();
        List<dataconfig.AreaAiConfig> aiList = ResBinData.Instance.GetAreaAIConfigList(manager.AreaId, areaLv);

        // A single AI option hides its panel. The button is still built and kept in the list.
        if (aiList.Count == 1)
        {
            levelPanel.gameObject.SetActive(false);
        }

        List<int> levelList = new List<int>();

        // The last unlock entry whose id matches areaLv supplies the unlocked AI ids. If none
        // match, the list stays empty and every button is locked.
        foreach (var item in allunLockList)
        {
            if (item.DifficultId == areaLv)
            {
                levelList = item.UnlockAI;
            }
        }

        for (int i = 0; i < aiList.Count; i++)
        {
            GameObject obj = GameObjectExtension.Instantiate("Territories/DifficultyLevel", Vector3.zero, Quaternion.identity);
            GenericTool.SetParentNGUI(obj, levelPanel.gameObject);
            obj.transform.localPosition = ps[i];
            obj.GetComponent<DifficultyLevel>().initData(manager.AreaId, areaLv, aiList[i].aiId);
            obj.GetComponent<DifficultyLevel>().DifficultySelector = this;
            // Each button starts locked and not in use. The checks after it turn on the states
            // that apply.
            obj.GetComponent<DifficultyLevel>().SetUnLockState(false);
            obj.GetComponent<DifficultyLevel>().SetUsingState(false);
            

            if (firstInitLevel)
            {
                // On the first build, each button starts 80 units left of its slot and with alpha
                // 0. After a 0.3 s delay it slides and fades in over 0.2 s.
                obj.transform.localPosition = ps[i] - new Vector3(80, 0, 0);
                TweenPosition tween = TweenPosition.Begin(obj, 0.2f, ps[i]);
                tween.delay = 0.3f;

                obj.GetComponent<UISprite>().alpha = 0;
                TweenAlpha tween1 = TweenAlpha.Begin(obj, 0.2f, 1);
                tween1.delay = 0.3f;

                for (int a = 0; a < obj.transform.childCount; a++)
                {
                    Transform child = obj.transform.GetChild(a);
                    child.GetComponent<UISprite>().alpha = 0;
                    TweenAlpha childTween = TweenAlpha.Begin(child.gameObject, 0.2f, 1);
                    childTween.delay = 0.3f;
                }
            }
            
            difficultyLevelList.Add(obj);
       
            // Example: if currentLevel is 3, only the button for aiId 3 is shown as in use.
            if (aiList[i].aiId == currentLevel)
            {
                obj.GetComponent<DifficultyLevel>().SetUsingState(true);
            }

            foreach (int level in levelList)
            {
                if (level == aiList[i].aiId)
                {
                    obj.GetComponent<DifficultyLevel>().SetUnLockState(true);
                    break;
                }
            }
        }
    }
    public void RefreshPriceButton()
    {
        // With no level chosen, the price for the current difficulty is shown with AiId -1. Once a
        // level is picked, the validate button gets that level's data instead.
        if (chooseLevel == -1)
        {
            ShowTerritoryPrise(true);
            SetTerritoryPriceData(manager.AreaId, currentDifficulty, -1);
        }
        else
        {
            ShowTerritoryPrise(false);
            SetValidateData(manager.AreaId, currentDifficulty, chooseLevel);

        }

    }
    public void Initialize()
    {
        // The manager is found three parents up, so the prefab's hierarchy must keep that depth.
        manager = transform.parent.parent.parent.gameObject.GetComponent<AreaUIRootManager>();
        // The selectors are searched for under the parent, which includes active and sibling
        // pickers, and all of them are hidden.
        TerritoryDifficultySelector[] ts = transform.parent.GetComponentsInChildren<TerritoryDifficultySelector>();
        foreach (TerritoryDifficultySelector t in ts)
        {
            t.gameObject.SetActive(false);
        }
        ValidateButton.SetActive(false);
        DifficultyBG.SetActive(false);
        CancelButton.SetActive(false);
        TerritoryPrice.SetActive(false);
        m_startValideScale = ValidateButton.transform.localScale;
        m_startCancelScale = CancelButton.transform.localScale;

        GameObject UI = transform.parent.parent.gameObject;
        // When LevelAttack.Instance exists, this object's collider is removed, which stops it
        // receiving clicks.
        if (LevelAttack.Instance != null)
        {
            Destroy(collider);
        }

        foreach (GameObject panel in LevelBgPanel)
        {
            panel.SetActive(false);
        }
    }
    

    public void Reset()
    {

        //大面板消失
        int count = levelPanel.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject obj = levelPanel.GetChild(i).gameObject;
            int w = 80 ;
            TweenPosition tween = TweenPosition.Begin(obj.gameObject, 0.2f, obj.transform.localPosition - new Vector3(w, 0, 0));
            tween.from = obj.transform.localPosition;

            TweenAlpha.Begin(obj.gameObject, 0.2f, 0);
            for (int j = 0; j < obj.transform.childCount; j++)
            {
                Transform child = obj.transform.GetChild(j);
                TweenAlpha tween1 = TweenAlpha.Begin(child.gameObject, 0.2f, 0);
                
            }
            
        }

        // The price and cancel fades wait 0.2 s so they start after the level buttons have gone.
        TweenAlpha.Begin(TerritoryPrice, 0.2f, 0).delay = 0.2f;
        TweenAlpha.Begin(CancelButton, 0.2f, 0).delay = 0.2f;

        for (int i = 0; i < TerritoryPrice.transform.GetChild(0).childCount; i++)
        {
            Transform child = TerritoryPrice.transform.GetChild(0).GetChild(i);
            TweenAlpha tween = TweenAlpha.Begin(child.gameObject, 0.2f, 0);
            tween.delay = 0.2f;
        }

        for (int i = 0; i < CancelButton.transform.childCount; i++)
        {
            Transform child = CancelButton.transform.GetChild(i);
            TweenAlpha tween = TweenAlpha.Begin(child.gameObject, 0.2f, 0);
            tween.delay = 0.2f;
        }

        TweenPosition.Begin(TerritoryPrice, 0.2f, new Vector3(0, 55, 0)).delay = 0.2f;
        TweenPosition.Begin(CancelButton, 0.2f, new Vector3(0, 43, 0)).delay = 0.2f;
        TweenPosition.Begin(ValidateButton, 0.2f, new Vector3(0, 43, 0)).delay = 0.2f;
        TweenAlpha.Begin(DifficultyBG, 0.3f, 0);

        GameObject UI = transform.parent.parent.gameObject;
     
        // DifficultyBG is made active so its 0.3 s fade-out can be seen. FinishReset hides it
        // afterwards.
        DifficultyBG.SetActive(true);
        diffSelector.SetActive(true);
        difficultyButton.SetActive(false);
        StartCoroutine(FinishReset());
        // Show runs right away, while FinishReset keeps running over later frames.
        Show();

    }

    IEnumerator FinishReset()
    {
        // The wait matches the 0.2 s exit tweens, so the buttons are destroyed only after they
        // have faded.
        yield return new WaitForSeconds(0.2f);
        ValidateButton.SetActive(false);

        for (int i = 0, count2 = levelPanel.childCount; i < count2; i++)
        {
            Destroy(levelPanel.GetChild(i).gameObject);
        }
        levelPanel.gameObject.SetActive(false);
        // A further 0.1 s wait lets the delayed price and cancel tweens progress before those
        // objects are hidden.
        yield return new WaitForSeconds(0.1f);
        if (TerritoryPrice != null)
        {
            TerritoryPrice.SetActive(false);
        }

        CancelButton.SetActive(false);
        DifficultyBG.SetActive(false);

        // This undoes the lock that OnGetDataResponse placed on the difficulty and training
        // buttons.
        Framework.GameKernel.Get<TerritoryUIRootMgr>().SetDifficultyButtonsClick(true);
        Framework.GameKernel.Get<TerritoryUIRootMgr>().SetTrainingButtonClick(true);
    }

    void Show()
    {
        // GetComponentsInChildren without an argument skips inactive objects, so sprites on hidden
        // children are left disabled.
        UISprite[] root = GetComponentsInChildren<UISprite>();
        foreach (UISprite u in root)
        {
            u.enabled = true;
        }
    }

    public void SetData(List<cs.TerrainDifficult> allunLockList, List<cs.TerrainDifficult> allChooseList)
    {
        // A null or empty list leaves the stored list and its derived value unchanged.
        if (allunLockList != null && allunLockList.Count > 0)
        {
            this.allunLockList = allunLockList;
            currentDifficulty = allunLockList[0].DifficultId;
        }


        if (allChooseList != null  && allChooseList.Count > 0)
        {
            this.allChooseList = allChooseList;
            // This reads UnlockAI[0], so the first chosen entry must have at least one AI id.
            currentLevel = allChooseList[0].UnlockAI[0];
        }
    }

    public void Cancel()
    {

        // The choice stored before the picker opened is sent back to the territories manager.
        int AreaChooseID = manager.AreaId;          //选择地块Id

        // The defaults are the current difficulty and AI level 1, used when no earlier choice
        // exists or it lists no AI.
        int difficultyChooseLv = currentDifficulty; //内部难度
        int aiChooseLv = 1;                         //选择地块AI等级

        if(allChooseList.Count > 0)
        {
            difficultyChooseLv = allChooseList[0].DifficultId;   //内部难度
            if (allChooseList[0].UnlockAI.Count > 0)
            {
                aiChooseLv = allChooseList[0].UnlockAI[0];   // AI 等级
            }
        }

        Debug.Log("Area ID:  " + AreaChooseID + " , Area Lv:  " + difficultyChooseLv + "Ai Id:  " + aiChooseLv);
        
        MapController.Instance.GetManager<TerritoriesMgr>().ChangeTerrainDiffcultyAndAI(AreaChooseID, difficultyChooseLv,aiChooseLv);

    }

    public void Validate()
    {
    }

    public void ShowTerritoryPrise(bool show)
    {
        // The price panel and the validate button always take opposite states.
        TerritoryPrice.SetActive(show);
        ValidateButton.SetActive(!show);
    }

    public void HideTerritoryPrise()
    {
        TerritoryPrice.SetActive(false);
        ValidateButton.SetActive(false);
    }

    /// <summary>
    /// The value -1 means no AI level is chosen. OnGetDataResponse resets it to -1.
    /// </summary>
    int chooseLevel = -1;

    public void SetChooseLevel(int aiId)
    {
        // This only stores the id. The buttons change after RefreshStarsButton or
        // RefreshPriceButton runs.
        this.chooseLevel = aiId;
    }

    public void SetValidateData(int AreaId, int AreaLv, int AiId)
    {
        ValidateButton.GetComponent<ValidateDifficulty>().SetData(AreaId, AreaLv, AiId);
    }

    public void SetTerritoryPriceData(int AreaId, int AreaLv, int AiId)
    {
        TerritoryPrice.GetComponent<TerritoryPrice>().SetLevelData(AreaId, AreaLv, AiId);
    }

    public string GetSpriteNameFromDifficulty(int difficulty)
    {
        // Difficulties 1 to 4 each map to a sprite. Any other value logs an error and returns
        // difficulty 1's sprite.
        if (difficulty == 1)
        {
            return "Switch_Map_0005";
        }
        else if (difficulty == 2)
        {
            return "Switch_Map_0006";
        }
        else if (difficulty == 3)
        {
            return "Switch_Map_0007";
        }
        else if (difficulty == 4)
        {
            return "Switch_Map_0008";
        }
        else
        {
            Debug.LogError("difficulty error");
            return "Switch_Map_0005";
        }
    }



    public void SetButtonClick(bool canClick)
    {
        // This only affects OnClick. Other public methods ignore it.
        this.canClick = canClick;
    }
}
