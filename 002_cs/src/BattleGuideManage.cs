/*
 * Runs a battle tutorial driven by a config table. Each (GuideStep, GuideSupStep) pair maps to
 * config rows, and each row becomes a BattleGuideItem holding a condition id, a behavior id and
 * five string parameters for each. Start resets the pair to 1/1 and links the tutorial hand. That
 * calls Initialize, which builds the behavior methods and loads the first step. Each frame, Update
 * checks every item's condition, then runs every item's behavior, then reloads the items if the
 * static step pair changed. The public methods taking string arrays parse their arguments as bool,
 * int or float and drive the hand pointer, text messages, masks, camera, input flags and battle
 * cards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dataconfig;

public class BattleGuideManage : MonoBehaviour
{
    /// <summary>
    /// Snapshot of the step pair that was last loaded; GuidePostProcess compares it with the static
    /// pair to detect a jump.
    /// </summary>
    private int oldGuideStep;
    private int oldGuideSupStep;

    /// <summary>
    /// Config rows for the current step pair; static so the static InitCurrentStep can read it.
    /// </summary>
    public static List<PVPGuide> currentStepList;
    /// <summary>
    /// Live items for the current step, shared statically; cleared and rebuilt whenever the step
    /// pair changes.
    /// </summary>
    public static List<BattleGuideItem> itemlist = new List<BattleGuideItem>();

    public static BattleGuideBehaviorMethods behaviorMethods;
    public static BattleGuideManage Instance = null;

    /// <summary>
    /// Current main step and sub step. Writing either one, as JumpStep does, makes the next
    /// GuidePostProcess reload the items.
    /// </summary>
    public static int GuideStep;
    public static int GuideSupStep;

    GameObject RankingHit;

    public bool thereisnospoon = false;

    public GameObject guideArrow;
    public GameObject excitePoint;

    GameObject sample;
    GameObject HandRoot;

    /// <summary>
    /// Hand and text helpers, filled by LinkHandRoot or LoadHandRoot; the hand and message methods
    /// below need one of those to have run first.
    /// </summary>
    static GuideTextDrawer m_textDrawer;
    static TutorialHandManager m_handManager;
    static SpriteAnimable m_handAnimator;

    public static bool WaitPlayerInput = false;

    /// <summary>
    /// Resets the step to 1/1 and publishes Instance, then waits on LinkHandRoot, which ends by
    /// calling Initialize.
    /// </summary>
    IEnumerator Start()
    {
        
        GuideStep = 1;
        GuideSupStep = 1;
        Instance = this;
        thereisnospoon = false;

        // Registering excitePoint in Buildings lets FindPointObject find it by name and pair it
        // with CreationCam.
        GuideFinderHelper.Buildings.Add(excitePoint);

        yield return StartCoroutine(LinkHandRoot());
    }

    /// <summary>
    /// Resets the pair to 1/1; no stored progress is read.
    /// </summary>
    public void ReadLocalStep()
    {
        GuideStep = 1;
        GuideSupStep = 1;
    }

    /// <summary>
    /// Static gate for Update; set only after the behaviors and the first step are both in place.
    /// </summary>
    private static bool m_initialized = false;
    public void Initialize()
    {
        // Behaviors are created before the first step loads, and the flag is set last, so Update
        // never runs items on a half-built state.
        InitBehaviors();
        RefreshCurrentStep();
        m_initialized = true;
    }

    //! Band aid solution.
    public void SetPopulationVisible(params string[] parameters)
    {
        // parameters[0] goes through bool.Parse, so any value other than "true"/"false"
        // (case-insensitive) throws FormatException.
        Messenger.Broadcast("MSG_POPULATION_UPGRADE_VISIBLE", bool.Parse(parameters[0]));
    }

    void Update()
    {
        if (!m_initialized)
            return;

        // All conditions are evaluated before any behavior runs. A behavior that changes state
        // this frame therefore cannot alter another item's condition result in the same frame.
        for (int i = 0; i < itemlist.Count; i++)
        {
            itemlist[i].CheckConditionMatched();
        }

        for (int i = 0; i < itemlist.Count; i++)
        {
            itemlist[i].BehaviorExecute(this);
        }

        // Runs after the behaviors, so a step jump made by a behavior reloads the items within the
        // same frame.
        GuidePostProcess();
    }

    void GuidePostProcess()
    {
        // Example: JumpStep("3","2") while the snapshot is 1/1 sets the pair to 3/2, which
        // differs, so the step is reloaded.
        if (oldGuideStep != GuideStep || oldGuideSupStep != GuideSupStep)
        {
            RefreshCurrentStep();
        }
    }

    void InitBehaviors()
    {
        behaviorMethods = new BattleGuideBehaviorMethods(this);
        behaviorMethods.Init();
    }

   
    //从表里获取当前引导步骤的关键信息
    public void RefreshCurrentStep()
    {
        // Rows for the pair; each row becomes one item in InitCurrentStep.
        currentStepList = ResBinData.Instance.GetBattleGuideConfig(GuideStep, GuideSupStep);
        InitCurrentStep();
        // Recording the pair just loaded stops GuidePostProcess from reloading the same step every
        // frame.
        oldGuideStep = GuideStep;
        oldGuideSupStep = GuideSupStep;
    }

    /// <summary>
    /// Each item's listeners are removed before the list is cleared, so the previous step's items
    /// stop reacting.
    /// </summary>
    public static void CleanPreStep()
    {
        foreach (BattleGuideItem item in itemlist)
        {
            item.CleanListener();
        }
        itemlist.Clear();
    }

    public static void InitCurrentStep()
    {
        CleanPreStep();
        for (int i = 0; i < currentStepList.Count; i++)
        {
            string behaviorId = currentStepList[i].behavior;
            string conditionId = currentStepList[i].condition;

            // All five columns are added even when empty, so behaviors and conditions see fixed
            // positions 0 to 4. For example, ShowMsg relies on an empty column to mark where its
            // text ends.
            List<string> BehaviorParamList = new List<string>();
            BehaviorParamList.Add(currentStepList[i].behavior_param_1);
            BehaviorParamList.Add(currentStepList[i].behavior_param_2);
            BehaviorParamList.Add(currentStepList[i].behavior_param_3);
            BehaviorParamList.Add(currentStepList[i].behavior_param_4);
            BehaviorParamList.Add(currentStepList[i].behavior_param_5);
           
            List<string> conditionParamList = new List<string>();
            conditionParamList.Add(currentStepList[i].condition_param_1);
            conditionParamList.Add(currentStepList[i].condition_param_2);
            conditionParamList.Add(currentStepList[i].condition_param_3);
            conditionParamList.Add(currentStepList[i].condition_param_4);
            conditionParamList.Add(currentStepList[i].condition_param_5);

            BattleGuideItem item = new BattleGuideItem(behaviorId, BehaviorParamList, conditionId, conditionParamList);
            item.Init();
            itemlist.Add(item);
            
            
        }
    }

    /// <summary>
    /// Same wiring as LinkHandRoot, except that the hand scene is first loaded additively and the
    /// hand root is kept across scene loads.
    /// </summary>
    IEnumerator LoadHandRoot()
    {

        // Loads the hand scene additively, waits a second, then keeps waiting until GuideFinder can
        // find the hand root.
        Utility.LoadLevelAdditive("TutoMacroText");
        yield return new WaitForSeconds(1.0f);
        while (GuideFinder == null)
        {
            yield return null;
        }
        HandRoot = GuideFinder.HandRootMacro;
        // Keeps the hand root alive when scenes change, so the static hand helpers stay valid.
        DontDestroyOnLoad(HandRoot);

        m_handManager = HandRoot.GetComponentInChildren<TutorialHandManager>();
        m_handAnimator = m_handManager.GetComponentInChildren<SpriteAnimable>();

        m_textDrawer = new GuideTextDrawer(HandRoot);
        Initialize();

        yield return new WaitForSeconds(1.0f);
    }

    /// <summary>
    /// Takes the hand root straight from GuideFinder without loading or waiting, so GuideFinder
    /// must already exist in the scene.
    /// </summary>
    IEnumerator LinkHandRoot()
    {

        GameObject gb = GameObject.Find("HandRootMacro");

        HandRoot = GuideFinder.HandRootMacro;
        // The hand manager is searched in HandRoot's children, and the animator in the hand
        // manager's children.
        m_handManager = HandRoot.GetComponentInChildren<TutorialHandManager>();
        m_handAnimator = m_handManager.GetComponentInChildren<SpriteAnimable>();

        m_textDrawer = new GuideTextDrawer(HandRoot);
        Initialize();

        // The trailing one-second wait delays the completion of Start's coroutine.
        yield return new WaitForSeconds(1.0f);
    }


    public void HandPointTarget(GameObject targetObj, Camera cam, Vector3 offset, string animName = "PointTR")
    {
        // The world position becomes a screen point, then a fraction of the camera size. Example:
        // a point at (480, 270) on a 960x540 camera gives (0.5, 0.5), and the offset is added in
        // those same fractional units.
        Vector3 position = cam.WorldToScreenPoint(targetObj.transform.position);
        position.x = position.x / cam.pixelWidth;
        position.y = position.y / cam.pixelHeight;

        m_handManager.SetScreenPosition(position + offset);
        // The literal string "null" as animName repositions the hand without changing its
        // animation.
        if (animName != "null")
        {
            m_handAnimator.PlayAnimation(animName);
        }
    }

    /// <summary>
    /// Moves the hand by PointScreenPosition instead of SetScreenPosition, and always plays "Idle"
    /// whatever animName is.
    /// </summary>
    void HandMoveToTarget(GameObject targetObj, Camera cam, Vector3 offset, string animName = "PointTR")
    {
        Vector3 position = cam.WorldToScreenPoint(targetObj.transform.position);
        position.x = position.x / cam.pixelWidth;
        position.y = position.y / cam.pixelHeight;

        m_handManager.PointScreenPosition(position + offset);
        m_handAnimator.PlayAnimation("Idle");
    }


    public void StopDragAndDropMotion(params string[] parameters)
    {
        WaitPlayerInput = false;
        // Every UITweener on the hand manager is disabled. The hand is hidden at once, its
        // rotation is reset and its move duration is set back to 0.5.
        UITweener[] ts = m_handManager.GetComponents<UITweener>();
        foreach (UITweener t in ts)
            t.enabled = false;
        m_handAnimator.PlayAnimation("HideImmediately");
        m_handManager.transform.rotation = Quaternion.identity;
        m_handManager.MoveToTargetDuration = 0.5f;

        if (sample != null)
            Destroy(sample);
    }

    public void RunScript(params string[] parameters)
    {
        // A new ScriptBehavior component is added on each call. parameters[0] serves as both the
        // script asset name and the behavior tree name.
        ScriptBehavior sb = this.gameObject.AddComponent<ScriptBehavior>();
        ScriptAsset sa = ScriptAssetsManager.GetScript(parameters[0]);
        sb.Initialize(sa, 0.2f);
        sb.BehaviorTreeName = parameters[0];
        sb.Execute(null);
    }

    public void ShowArrow(params string[] parameters)
    {
        Instance.guideArrow.SetActive(bool.Parse(parameters[0]));
    }

    /// <summary>
    /// 控制召唤按钮可否点击
    /// </summary>
    /// <param name="parameters"></param>
    public void SetSummonEnable(params string[] parameters)
    {
        // Only the two summon buttons have their BoxCollider toggled; other battle UI buttons are
        // untouched.
        foreach (GameObject button in Instance.GuideFinderHelper.BattleUIButtons)
        {
            if (button.name == "PVPSummonSolider_1" || button.name == "PVPSummonSolider_2")
            {
                button.GetComponent<BoxCollider>().enabled = bool.Parse(parameters[0]);
            }
        }
    }

    public void WriteDoneFlag(params string[] parameters)
    {
        // Key is the player id, an underscore and parameters[0], stored with value 1. Example:
        // player 42 with "battle1" gives "42_battle1".
        PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "_" + parameters[0], 1);
    }

    public void EnableGuideMask(params string[] parameters)
    {
        GuideFinderHelper.UIMasks.SetActive(bool.Parse(parameters[0]));
    }

    public void AddSkillButton(params string[] parameters)
    {
        // Registering the skill card in BattleUIButtons lets HandPoint find it and pair it with
        // BattleUICam.
        GameObject gb = GameObject.Find("PVPSkillCard_2");
        if (gb != null)
        {
            GuideFinderHelper.BattleUIButtons.Add(gb);
        }
    }

    /// <summary>
    /// 隐藏暂停按钮
    /// </summary>
    /// <param name="parameters"></param>
    public void HideQuitButton(params string[] parameters)
    {
        GuideFinderHelper.PvpBattleQuit.SetActive(false);
    }

    /// <summary>
    /// 生成激励点
    /// </summary>
    /// <param name="parameters"></param>
    public void GenerateExcitePoint(params string[] parameters)
    {
        // Each of the two named buff objects is made available only if it is found by name.
        GameObject gb = GameObject.Find("BuffLeftBottom");
        if (gb != null)
        {
            ExcitationPoint ep = gb.GetComponent<ExcitationPoint>();
            ep.SetEpAvailable();
        }
        GameObject gb1 = GameObject.Find("BuffRightBottom");
        if (gb1 != null)
        {
            ExcitationPoint ep = gb1.GetComponent<ExcitationPoint>();
            ep.SetEpAvailable();
        }
    }

    /// <summary>
    /// Sets thereisnospoon from parameters[0].
    /// </summary>
    public void ThisIsNoSpoon(params string[] parameters)
    {
        thereisnospoon = bool.Parse(parameters[0]);
    }

    /// <summary>
    /// 相机解除锁定
    /// </summary>
    /// <param name="parameters"></param>
    public void FreeCamera(params string[] parameters)
    {
        // Releases the forced camera position.
        UI.Instance.ForceCameraPosition = false;
    }

    /// <summary>
    /// 禁止移动队伍
    /// </summary>
    /// <param name="parameters"></param>
    public void ForbidSquadMove(params string[] parameters)
    {
        // The value is inverted: "true" forbids both squad moves and line drawing, and "false"
        // allows both.
        UI.Instance.InputsGameplay.CanMove = !bool.Parse(parameters[0]);
        UI.Instance.InputsGameplay.CanDrawLines = !bool.Parse(parameters[0]);
    }

    /// <summary>
    /// 模拟队伍移动
    /// </summary>
    /// <param name="parameters"></param>
    public void SimulateMove(params string[] parameters)
    {
        // A missing target is ignored silently. Otherwise the move-to-position command is sent
        // through LockStepManager, the same command path a squad move uses.
        GameObject target = GameObject.Find(parameters[0]);
        if (target == null)
        {
            return;
        }

        cs.LSCommand lsCommand = CorePlayManager.Instance.CmdHelper.CreateCmdMoveSquadByPosition(target.transform.position);
        LockStep.LockStepManager.Instance.SendCommand(lsCommand);
    }

    public void AddBattleCard(params string[] parameters)
    {
        // Parameters: [0] kind (1 soldier, 2 skill), [1] card id, [2] level, [3] id used in the
        // object name. [3] is parsed before the kind is checked, so it must be an integer even
        // when the kind matches neither branch.
        int id = int.Parse(parameters[3]);
        if(int.Parse(parameters[0]) == 1)
        {
            GameObject summonBaseObj = (GameObject)Instantiate(Resources.Load("EnegrySystem/PVPSummonSolider"));
            summonBaseObj.transform.SetParent(PvpSummonManager.Instance.transform, false);
            // Example: id 1 turns "PVPSummonSolider(Clone)" into "PVPSummonSolider_1", one of the
            // names SetSummonEnable looks for.
            summonBaseObj.name = summonBaseObj.name.Replace("(Clone)", "_" + id.ToString());
            PvpSummonSoliderManager pssMgr = summonBaseObj.GetComponent<PvpSummonSoliderManager>();

            cs.CSBattleCard battleCard = new cs.CSBattleCard();
            battleCard.CardType = cs.BattleCardType.CARD_SOLDIER;
            battleCard.Id = int.Parse(parameters[1]);
            battleCard.Level = int.Parse(parameters[2]);
            Instance.GuideFinderHelper.BattleUIButtons.Add(summonBaseObj);
            pssMgr.SetSolidersData(battleCard, id, false);
            //召唤兵牌列表
            PvpSummonManager.Instance.SummonSoldierList.Add(battleCard.Id, pssMgr);
        }
        else if (int.Parse(parameters[0]) == 2)
        {
            cs.CSBattleCard skillCard = new cs.CSBattleCard();
            skillCard.CardType = cs.BattleCardType.CARD_SKILL;
            skillCard.Id = int.Parse(parameters[1]);
            skillCard.Level = int.Parse(parameters[2]);

            // The skill status is built for the controlled player's faction and added to
            // AttackerSkills before the card object exists; the same status object is then handed
            // to the card.
            int factionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
            InitiativeSkillStatus iss = new InitiativeSkillStatus(factionId, skillCard.Id, skillCard.Level);
            InitiativeSkillManage.Instance.AttackerSkills.Add(iss);

            GameObject skillCardObj = (GameObject)Instantiate(Resources.Load("EnegrySystem/PVPSkillCard"));
            skillCardObj.transform.SetParent(PvpSummonManager.Instance.transform, false);

            // Example: id 2 yields "PVPSkillCard_2", the name AddSkillButton looks up.
            skillCardObj.name = skillCardObj.name.Replace("(Clone)", "_" + id.ToString()); ;
            PvpSkillCard pssc = skillCardObj.GetComponent<PvpSkillCard>();
            Instance.GuideFinderHelper.BattleUIButtons.Add(skillCardObj);
            pssc.SetSolidersData(skillCard, id, iss);
        }
    }

    /// <summary>
    /// 设置自己无敌
    /// </summary>
    public void SetSelfInvulnerable(params string[] parameters)
    {
        // Sets the tutorial invulnerability flag on the current squad from parameters[0].
        SoldiersManager.Instance.CurrentSquad.InvulnerableTuto = bool.Parse(parameters[0]);
    }

    //增加能量
    public void AddEnergy(params string[] parameters)
    {
        // parameters[0] must parse as an int.
        PvpEnergyDataManager.Instance.AddEnergy(int.Parse(parameters[0]));
    }

    //相机看向某个位置
    public void SetCameraPosition(params string[] parameters)
    {
        // Parameters: [0] object name, [1] move duration. A missing object releases the camera
        // instead. The duration is set and the movement initialised before the target position is
        // written.
        GameObject gb = GameObject.Find(parameters[0]);
        if(gb == null)
        {
            UI.Instance.ForceCameraPosition = false;
            return;
        }
        UI.Instance.MoveDuration = float.Parse(parameters[1]);
        UI.Instance.InitialiseCameraMovement();
        Vector3 pos = gb.transform.position;
        UI.Instance.CameraForcedPosition = pos;
        // Forcing happens only for a non-zero position, so an object sitting exactly at the world
        // origin leaves the camera free.
        UI.Instance.ForceCameraPosition = pos != Vector3.zero;
    }

    /// <summary>
    /// 要实现对多个引导界面的引导需要在这里定义引导点需要查找的区域，所有引导点都放在unity的一个object中，方面调用。
    /// 如果由引导点当前实在其他场景的prefab之中（比如伤害报告），那么请在当前场景中为当前引导点建立捷径，这样可以更方便的引导。
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>

    public struct PointData
    {
        /// <summary>
        /// Found object plus the camera that renders it; both stay null when nothing is found.
        /// </summary>
        public GameObject obj;
        public Camera cam;
    }

    /// <summary>
    /// Searches the lists in a fixed order: Buttons, Buildings, Shop, Mall, BattleUI, ScoringUI,
    /// Match. The first name match wins and is paired with its list's camera, so a name repeated
    /// across lists resolves to the earlier list. Null entries are skipped.
    /// </summary>
    PointData FindPointObject(string name)
    {
        PointData data;
        data = new PointData();

        data.obj = GuideFinderHelper.Buttons.Find(o => o != null && o.name == name);

        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.SceneCam;
            return data;
        }

        data.obj = GuideFinderHelper.Buildings.Find(o => o != null && o.name == name);

        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.CreationCam;
            return data;
        }

        data.obj = GuideFinderHelper.ShopButtons.Find(o => o != null && o.name == name);
        
        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.ShopCam;
            return data;
        }

        data.obj = GuideFinderHelper.MallButtons.Find(o => o != null && o.name == name);
        
        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.MallCam;
            return data;
        }

        data.obj = GuideFinderHelper.BattleUIButtons.Find(o => o != null && o.name == name);

        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.BattleUICam;
            return data;
        }

        data.obj = GuideFinderHelper.ScoringUIButtons.Find(o => o != null && o.name == name);

        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.ScoringUICam;
            return data;
        }

        data.obj = GuideFinderHelper.MatchButtons.Find(o => o != null && o.name == name);

        if (data.obj != null)
        {
            data.cam = GuideFinderHelper.MatchCam;
            return data;
        }

        return data;
    }

    public void HandPoint(params string[] parameters)
    {

        // Parameters: [0] target name, [1] animation, [2] and [3] x and y offsets as screen
        // fractions. If either offset is empty, the offset is zero. At least four entries are
        // required.
        PointData data = FindPointObject(parameters[0]);
        GameObject targetObj = data.obj;

        string anim = parameters[1];
        Vector3 pos = Vector3.zero;
        if (parameters[2].Length != 0 && parameters[3].Length != 0)
        {
            pos = new Vector3(float.Parse(parameters[2]), float.Parse(parameters[3]), 0.0f);
        }

        //作弊指针在创造地图中的特殊处理
        GameObject gbMapUnlock = GuideFinderHelper.CreationMapUnlockHolder.Find(o => o != null && targetObj != null && o.name == targetObj.name);
        // A CreationMapUnlockHolder entry with the target's name is activated. This check runs
        // before the null-target check and matches nothing when the target is missing.
        if (gbMapUnlock != null)
            gbMapUnlock.SetActive(true);

        // An unknown target only logs an error; the hand stays where it was.
        if (targetObj == null)
        {
            Debug.LogError("Wrong with Guide, parameter: " + parameters[0]);
            return;
        }

        Camera cam = data.cam;
        HandPointTarget(targetObj, cam, pos, anim);
    }

    /// <summary>
    /// Takes an already-computed screen position and always plays animName, with no "null" check.
    /// </summary>
    public void HandPointTarget(Vector3 position, string animName = "PointTR")
    {
        m_handManager.SetScreenPosition(position);
        m_handAnimator.PlayAnimation(animName);
    }

    public void JumpStep(params string[] parameters)
    {
        // Both values must parse as ints. The new step loads in GuidePostProcess after this
        // frame's behaviors finish.
        GuideStep = int.Parse(parameters[0]);
        GuideSupStep = int.Parse(parameters[1]);
    }

    /// <summary>
    /// parameters : Sting[] , 其中parameters[0-? ]之中要表达的话，要分段表达。每段文字之间至少隔开一个空格字符串，最后一个字符串要为string.Empty。
    /// 比如：["main","Super Troll","Depth is 2" , ""]这四行被当做三个字符串处理
    /// </summary>
    /// <param name="parameters"></param>
    public void ShowMsg(params string[] parameters)
    {
        // Resets the label listener's position setting before each message.
        SpriteListenner.PositionNormal = 0;

        // Example: ["main","Super Troll","Depth is 2",""] gives 3, so three strings are copied. If
        // no empty string appears at index 1 or later, the result is 0 and the message is
        // rejected.
        int TextEndIndex = GetLastValidStr(parameters);
        if (TextEndIndex == 0)
        {
            Debug.LogError("Error parameter in showMsg");
            return;
        }

        string[] parametersReal = new string[TextEndIndex];

        for (int i = 0; i < TextEndIndex; i++)
        {
            parametersReal[i] = parameters[i];
        }

        // Runs on the hand manager, so the message coroutine lives as long as that object.
        m_handManager.StartCoroutine(PauseTuto(parametersReal));
    }

    /// <summary>
    /// Returns the index of the first empty string at position 1 or later, which equals the count
    /// of strings before it. An empty first entry is ignored: ["", "a", ""] gives 2.
    /// </summary>
    public static int GetLastValidStr(string[] strs)
    {
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i] == string.Empty && i >= 1)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Waits for any earlier message to be dismissed (polling every 0.1 s), shows this one, waits
    /// for it to be dismissed, then sets a 0.25 freeze time after the pause.
    /// </summary>
    IEnumerator PauseTuto(string text, params string[] texts)
    {
        while (m_textDrawer.IsPaused)
            yield return new WaitForSeconds(0.1f);
        
        m_textDrawer.PauseTuto(text, texts);
        //Wait for player input...
        while (m_textDrawer.IsPaused)
        {
            yield return new WaitForSeconds(0.1f);
        }
        m_textDrawer.m_pauseValider.FreezeTimeAfterPause = 0.25f;
    }

    /// <summary>
    /// Not an iterator itself: it splits off the first string at once and returns the two-argument
    /// overload's enumerator. ShowMsg always passes at least one string.
    /// </summary>
    IEnumerator PauseTuto(params string[] texts)
    {
        List<string> paramStr = new List<string>();
        paramStr.AddRange(texts);
        paramStr.RemoveAt(0);
        return PauseTuto(texts[0], paramStr.ToArray());
    }

    /// <summary>
    /// 激活一个按钮
    /// </summary>
    /// <param name="parameters"></param>
    public void EnableButton(params string[] parameters)
    {
        // Parameters: [0] object name, [1] bool. Enabling moves the collider centre's z to -200
        // divided by the z scale, so a z scale of 2 gives -100 and a scale of 0 gives -200.
        // Disabling sets z back to 0.
        bool enable = bool.Parse(parameters[1]);
        GameObject target = GameObject.Find(parameters[0]);

        BoxCollider collider = target.GetComponent<BoxCollider>();

        if (enable)
        {
            float limit = 0;
            if (target.transform.localScale.z != 0)
            {
                limit = (1.0f / target.transform.localScale.z) * -200.0f;
            }
            else
            {
                limit = -200.0f;
            }

            collider.center = new Vector3(collider.center.x, collider.center.y, limit);
        }
        else
        {
            collider.center = new Vector3(collider.center.x, collider.center.y, 0.0f);
        }
    }

    /// <summary>
    /// Each of the three masks is toggled only if it exists.
    /// </summary>
    public void EnableCollideMask(bool enable)
    {
        if (GuideFinderHelper.ScoringMasks != null)
            GuideFinderHelper.ScoringMasks.SetActive(enable);
        if (GuideFinderHelper.UIMasks != null)
            GuideFinderHelper.UIMasks.SetActive(enable);
        if (GuideFinderHelper.CreationMapMasks != null)
            GuideFinderHelper.CreationMapMasks.SetActive(enable);
    }

    public void HideHand(params string[] parameters)
    {
        // Plays "Hidden", unlike StopDragAndDropMotion, which plays "HideImmediately" and also
        // resets tweens.
        m_handAnimator.PlayAnimation("Hidden");
    }

    public void EnableMapInput(params string[] parameters)
    {
        // parameters[0] switches the global map input on or off.
        bool enable = bool.Parse(parameters[0]);
        InputsManager.Instance.enable = enable;
    }

    /// <summary>
    /// parameter[0] : Mask Name;
    /// parameter[1] : true , false
    /// </summary>
    /// <param name="parameters"></param>
    public void EnableMask(params string[] parameters)
    {
        // Reads the helper from GuideManage.Instance, not this class's GuideFinderHelper. Masks
        // are tested in the order UI, CreationMap, Shop, Mall; only the first whose name equals
        // parameters[0] is toggled, and no match does nothing.
        GuideFinderInScenes GuideHelper = GuideManage.Instance.GuideFinderHelper;
        if (GuideHelper.UIMasks != null && GuideHelper.UIMasks.name == parameters[0])
        {
            GuideHelper.UIMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
        else if (GuideHelper.CreationMapMasks != null && GuideHelper.CreationMapMasks.name == parameters[0])
        {
            GuideHelper.CreationMapMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
        else if (GuideHelper.ShopMasks != null && GuideHelper.ShopMasks.name == parameters[0])
        {
            GuideHelper.ShopMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
        else if (GuideHelper.MallMasks != null && GuideHelper.MallMasks.name == parameters[0])
        {
            GuideHelper.MallMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
    }

    /// <summary>
    /// The cached lookups below search by name only while the cache is null. Because Unity's null
    /// check is also true for destroyed objects, a destroyed target is looked up again, and a
    /// missing one is retried on every access.
    /// </summary>
    GameObject _cachedGuideObject;
    public GameObject GuideObject
    {
        get
        {
            if (_cachedGuideObject == null)
            {
                _cachedGuideObject = GameObject.Find("Guide");
            }
            return _cachedGuideObject;
        }
    }

    GameObject _cachedMsgValidButton;
    public GameObject MsgValidButton
    {
        get
        {
            if (_cachedMsgValidButton == null)
            {
                // Taken from GuideFinder's valid button once and then cached.
                _cachedMsgValidButton = GuideFinder.TutoValidButton;
            }
            return _cachedMsgValidButton;
        }
    }

    LabelSizeToSpriteListener _cachedSpriteListenner;
    public LabelSizeToSpriteListener SpriteListenner
    {
        get
        {
            // The listener component is fetched from GuideFinder's sprite listener object and then
            // cached.
            if (_cachedSpriteListenner == null)
                _cachedSpriteListenner = GuideFinder.SpriteListenner.GetComponent<LabelSizeToSpriteListener>();
            return _cachedSpriteListenner;
        }
    }

    GuideFinder _cachedGuideFinder;
    /// <summary>
    /// Stays null while no "GuideFinder" object exists; LoadHandRoot polls this until it appears.
    /// </summary>
    public GuideFinder GuideFinder
    {
        get
        {
            if (_cachedGuideFinder == null)
            {
                GameObject finderObject = GameObject.Find("GuideFinder");
                if (finderObject != null)
                    _cachedGuideFinder = finderObject.GetComponent<GuideFinder>();
            }
            return _cachedGuideFinder;
        }
    }

    GuideFinderInScenes _cachedGuideFinderHelper;
    /// <summary>
    /// The setter lets other code replace the helper; the getter returns that value unless it has
    /// been destroyed, in which case it searches by name again.
    /// </summary>
    public GuideFinderInScenes GuideFinderHelper
    {
        get
        {
            if (_cachedGuideFinderHelper == null)
            {
                GameObject helperObject = GameObject.Find("GuideFinderHelper");
                if (helperObject != null)
                    _cachedGuideFinderHelper = helperObject.GetComponent<GuideFinderInScenes>();
            }
            return _cachedGuideFinderHelper;
        }
        set
        {
            _cachedGuideFinderHelper = value;
        }
    }

    GameObject _cachedGuideColliderMask;
    public GameObject GuideColliderMask
    {
        // Looks up "GuideColliderMask" by name on first use and then caches it.
        get
        {
            if (_cachedGuideColliderMask == null)
            {
                _cachedGuideColliderMask = GameObject.Find("GuideColliderMask");
            }
            return _cachedGuideColliderMask;
        }
    }
}
