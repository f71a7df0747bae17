/*
 * Runs a step-based tutorial whose flow comes from config rows. Start picks the beginner guide or
 * the PVP guide phase from the player's level and PlayerPrefs flags, or removes the component. It
 * then loads an additive scene holding the pointing hand and calls Initialize, which hooks two
 * messages and builds one GuideItem per row for the current (GuideStep, GuideSupStep) pair. Each
 * frame, Update has every item check its condition and then run its behavior. When the pair
 * changes, GuidePostProcess reloads the rows and sends the packed pair to the server. The public
 * methods taking params string[] parse every argument from strings, matching the five text
 * parameter columns each row carries.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using Network;
using dataconfig;

public class GuideManage : MonoBehaviour
{
    /// <summary>
    /// One GuideItem per config row of the current step. InitCurrentStep rebuilds the list and
    /// Update polls it. It is static, so it is shared by every GuideManage instance.
    /// </summary>
    public static List<GuideItem> itemlist = new List<GuideItem>();
    /// <summary>
    /// Assigned only when a guide phase really starts. QuitGuide, EnableMask and RefreshFinder
    /// reach the scene helper through it.
    /// </summary>
    public static GuideManage Instance = null;

    /// <summary>
    /// 0 means the beginner checks in Start and 1 the PVP phase. Start can switch 0 to 1 and sets
    /// it back to 0 after handling phase 1.
    /// </summary>
    public static int GuidePhase = 0;

    /// <summary>
    /// With GuideSupStep this forms the key for the config rows. RemoteSaveGuideStep packs the pair
    /// as step*10000+sub, so (6,21) becomes 60021; a sub-step of 10000 or more would spill into the
    /// step digits.
    /// </summary>
    public  static int GuideStep = 0;
    public static int GuideSupStep = 0;


    /// <summary>
    /// The pair last loaded by RefreshCurrentStep. GuidePostProcess compares it with the live
    /// static pair to detect a step change.
    /// </summary>
    private int oldGuideStep = 0;
    private int oldGuideSupStep = 0;

    private SceneEnum currentScene;

    /// <summary>
    /// Rows returned by GetGuideConfig for the current pair. InitCurrentStep reads it without a
    /// null check, so it must be loaded before that runs.
    /// </summary>
    public static List<dataconfig.Guide> currentStepList;

    /// <summary>
    /// Created by InitBehaviors with this manager passed in.
    /// </summary>
    public static GuildeBehaviorMethods behaviorMethods;

    /// <summary>
    /// Set from the MSG_BUILDINGMENU_POPOUT message payload and cleared by CleanCurrentBuildingId.
    /// </summary>
    [HideInInspector]
    public int currentSelectBuilding = 0;

    /// <summary>
    /// Set from the MSG_BUILDING_UNLOCKED_ANIMATION message payload.
    /// </summary>
    [HideInInspector]
    public int currentUnlockInfo = 0;
    public int ConditionCurUnlockInfo = -1;

    private GameObject RankingHit;


    private GameObject sample;


    /// <summary>
    /// When true, HandPoint and EnableButton rewrite the target names "airborne_2" and "airborne_4"
    /// to "Building_2" and "Building_4" before the lookup.
    /// </summary>
    public bool unlockedFlag = false;
    /// <summary>
    /// Loop flag for the drag demonstration. HandDragMotion sets it; StopDragAndDropMotion,
    /// QuitGuide and PhaseOneEnd clear it. The coroutine checks it after each wait, so a stop takes
    /// effect at the next check.
    /// </summary>
    public static bool WaitPlayerInput = false;

    /// <summary>
    /// Gates Update and the save on quit or focus. It becomes true only at the end of Initialize.
    /// </summary>
    private static bool m_initialized = false;
    private GameObject HandRoot;
    /// <summary>
    /// These three are filled by the LoadHandRoot coroutines. The hand and text methods dereference
    /// them directly, so they must be loaded before any such behavior runs.
    /// </summary>
    private static GuideTextDrawer m_textDrawer;
    private static TutorialHandManager m_handManager;
    private static SpriteAnimable m_handAnimator;

    /// <summary>
    /// A target found by name, together with the camera used to project it to the screen.
    /// </summary>
    public struct PointData
    {
        public GameObject obj;
        public Camera cam;
    }

    /// <summary>
    /// Clears the shared static state, then decides whether this component runs. Example: level 11
    /// with no PVP flag and no skip gives phase 1, the PVP guide. Level 3 with no finish flag runs
    /// the beginner guide. Levels 6–9, or above 12, with GuidePhase 0 reach Destroy. Destroy(this)
    /// removes only this component, not its GameObject.
    /// </summary>
    IEnumerator Start()
    {
        itemlist.Clear();
        GuideStep = 0;
        GuideSupStep = 0;

        if (currentStepList != null)
        {
            currentStepList.Clear();
        }
        if (GuidePhase == 0)
        {

            if (DataCenter.Instance.player.level >= 10 && DataCenter.Instance.player.level <= 12)
            {
                if (ReadPVPGuideFinishFlag())
                {
                    GameObject.Destroy(this);
                }
                else
                {
                    if (GlobalsVariables.Debug.IsSkipTuto)
                    {
                        if (GlobalsVariables.Debug.IsPVPGuideTest)
                        {
                            // Setting GuidePhase to 1 here lets the phase-1 block below run within
                            // this same Start call.
                            GuidePhase = 1;
                        }
                        else
                        {
                            GameObject.Destroy(this);
                        }
                    }
                    else
                    {
                        GuidePhase = 1;
                    }

                }

            }

            else
            {

                if (GlobalsVariables.Debug.IsSkipTuto || ReadGuideFinishFlag())
                {
                    GameObject.Destroy(this);
                    yield return null; 
                }
                else
            {
                if (DataCenter.Instance.player.level <= 5)
                {
                    GuideManage.Instance = this;
                    // Keeps the guide alive across scene loads, since it must follow the player
                    // through several scenes.
                    DontDestroyOnLoad(this);
                    // Start does not finish until the hand root is loaded and Initialize has run.
                    yield return StartCoroutine(LoadHandRoot());
                }
                else
                {
                    GameObject.Destroy(this);
                }
            }
            }
        }


        if(GuidePhase == 1)
        {
            if (ReadPVPGuideFinishFlag())
            {
                GameObject.Destroy(this);
                yield return null;
            }
            else
            {
                GuideManage.Instance = this;
                DontDestroyOnLoad(this);
                yield return StartCoroutine(LoadHandRootPhasePVP());
            }

            // Later Start calls fall back to the beginner checks.
            GuidePhase = 0;
        }

    }


    /// <summary>
    /// Maps the player's level and progress to the pair to resume from. Initialize has already
    /// loaded rows for (0,0), so this new pair is picked up by GuidePostProcess on the next Update,
    /// which reloads and saves it. Example: at level 2, if building 1 is upgraded the pair is
    /// (4,50). Otherwise, if building 2 is unlocked and the phase-one key exists, it is (200,1).
    /// Levels outside 1–5 leave the pair unchanged.
    /// </summary>
    void DistinguishCurrentStep()
    {
        if (DataCenter.Instance.player.level == 1)
        {
            GuideStep = 1;
            GuideSupStep = 1;          
        }

        if (DataCenter.Instance.player.level == 2)
        {
            if (GameKernel.Get<BuildingsManager>().IsUpgrade(1))
            {
                GuideStep = 4;
                GuideSupStep = 50;
            }
            else if (GameKernel.Get<BuildingsManager>().IsUnlock(2))
            {
                if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString() + "_phaseoneend"))
                {
                    GuideStep = 200;
                    GuideSupStep = 1;
                }
                else
                {
                    GuideStep = 6;
                    GuideSupStep = 21;
                }
            }
            else
            {
                GuideStep = 4;
                GuideSupStep = 1;
            }

        }       


        if (DataCenter.Instance.player.level == 3)
        {
            GuideStep = 200;
            GuideSupStep = 1;
        }

        if (DataCenter.Instance.player.level == 4)
        {
            // GetUnitCount is given a fixed unit id. A positive count means that unit is already
            // owned, so the guide resumes further on.
            if (DataCenter.Instance.GetUnitCount(713) > 0)
            {
                GuideStep = 7;
                GuideSupStep = 50;
            }
            else
            {
                GuideStep = 6;
                GuideSupStep = 20;
            }
        }         
       
        if (DataCenter.Instance.player.level == 5)
        {
            if (GameKernel.Get<BuildingsManager>().IsUnlock(3))
            {
                if (DataCenter.Instance.GetUnitCount(303) > 0)
                {
                    GuideStep = 10;
                    GuideSupStep = 10;
                }
                else
                {
                    GuideStep = 9;
                    GuideSupStep = 3;
                }
            }
            else
            {

                GuideStep = 8;
                GuideSupStep = 1;
            }
        }

    }

    /// <summary>
    /// Only sets the pair. The items are rebuilt later by GuidePostProcess, once Update runs.
    /// </summary>
    public void ReadLocalStep()
    {
        GuideStep = 1;
        GuideSupStep = 1;                                       
    }

    /// <summary>
    /// Creates the behavior methods before the first step is built. m_initialized is set last, so
    /// Update does not poll items until the listeners are attached.
    /// </summary>
    public void Initialize()
    {
        InitBehaviors();
        RefreshCurrentStep();

        Messenger.AddListener<int>("MSG_BUILDINGMENU_POPOUT", onMSG_BUILDINGMENU_POPOUT);
        Messenger.AddListener<int>("MSG_BUILDING_UNLOCKED_ANIMATION", onMSG_BUILDING_UNLOCKED_ANIMATION);
        m_initialized = true;
    }

    /// <summary>
    /// Detaches the message listeners so a destroyed manager no longer receives callbacks.
    /// </summary>
    void OnDestroy()
    {
        RemoveAllListenner();
    }

    /// <summary>
    /// The params signature matches the behavior methods. The parameters are ignored.
    /// </summary>
    public void RemoveAllListenner(params string[] parameters)
    {
        Messenger.RemoveListener<int>("MSG_BUILDINGMENU_POPOUT", onMSG_BUILDINGMENU_POPOUT);
        Messenger.RemoveListener<int>("MSG_BUILDING_UNLOCKED_ANIMATION", onMSG_BUILDING_UNLOCKED_ANIMATION);
    }

    private void onMSG_BUILDING_UNLOCKED_ANIMATION(int cnt)
    {
        currentUnlockInfo = cnt;
    }       

    private void onMSG_BUILDINGMENU_POPOUT(int id)
    {
        currentSelectBuilding = id;
    }

    /// <summary>
    /// Only the presence of the key counts, not its value. For player id 42 the key is
    /// "42_GuideFinished". It is stored per device through PlayerPrefs.
    /// </summary>
    public bool ReadGuideFinishFlag()
    {
        if( PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString() + "_GuideFinished"))
        {
            return true;           
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same key scheme as above, with the "_PVPGuideFinished" suffix.
    /// </summary>
    public bool ReadPVPGuideFinishFlag()
    {
        if( PlayerPrefs.HasKey(DataCenter.Instance.player.playerID.ToString()+"_PVPGuideFinished"))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// After this, the next Start sees the flag in the non-PVP branch and removes the component.
    /// </summary>
    public void WriteGuideFinishFlag()
    {
        PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "_GuideFinished", 1);
    }

    /// <summary>
    /// Every condition is checked before any behavior runs, so each behavior sees the same frame's
    /// conditions. Count is re-read on every pass.
    /// </summary>
    void Update()
    {
        if (!m_initialized)
        {
            return;
        }
        for (int i = 0; i < itemlist.Count; i++)
        {
            itemlist[i].CheckConditionMatched();
        }

        for (int i = 0; i < itemlist.Count; i++)
        {
            itemlist[i].BehaviorExecute(this);
        }

        GuidePostProcess();
    }

    /// <summary>
    /// Runs once per frame after all behaviors. If several behaviors change the pair in one frame,
    /// only the final pair is loaded and saved.
    /// </summary>
    private void GuidePostProcess()
    {
        if (oldGuideStep != GuideStep || oldGuideSupStep != GuideSupStep)
        {
            RefreshCurrentStep();
            RemoteSaveGuideStep();
        }
    }


    /// <summary>
    /// Packs the pair into one id, for example (10,10) becomes 100010. The reply handler only logs
    /// a failure; the step is not resent.
    /// </summary>
    public void RemoteSaveGuideStep()
    {
        cs.CSSetGuidanceIdReq req = new cs.CSSetGuidanceIdReq();

        req.GuidanceId = GuideStep * 10000 + GuideSupStep;

        GameKernel.Get<BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_SET_GUIDANCEID_REQ, req, OnCS_SET_GUIDANCEID_REQ, string.Empty);
    }

    void OnCS_SET_GUIDANCEID_REQ(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] recvMsg, byte[] SendMsg)
    {
        if (result != cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            Logger.LogWarning("CS_SET_GUIDANCEID_REQ failed");
        }
    }

    void InitBehaviors()
    {
        behaviorMethods = new GuildeBehaviorMethods(this);

        behaviorMethods.Init();

    }

    /// <summary>
    /// Saves progress on quit, but only after Initialize has run.
    /// </summary>
    void OnApplicationQuit()
    {
        if (m_initialized)
            RemoteSaveGuideStep(); 
    }
   
    /// <summary>
    /// Saves again whenever application focus changes.
    /// </summary>
    void OnApplicationFocus()
    {
        if (m_initialized)
            RemoteSaveGuideStep();
    }

    /// <summary>
    /// Loads the rows, rebuilds the items, then records the pair so GuidePostProcess stops treating
    /// it as new.
    /// </summary>
    public void RefreshCurrentStep()
    {
        currentStepList = ResBinData.Instance.GetGuideConfig(GuideStep, GuideSupStep);

        InitCurrentStep();

        oldGuideStep = GuideStep;
        oldGuideSupStep = GuideSupStep;
    }

    /// <summary>
    /// Each old item's listeners are removed before the list is cleared, so finished steps stop
    /// reacting.
    /// </summary>
    public static void CleanPreStep()
    {
        foreach(var item in itemlist)
        {
            item.CleanListener();
        }
        itemlist.Clear();
    }

    /// <summary>
    /// Each row becomes an item with five behavior and five condition parameters, kept by position
    /// with empty strings included. The behavior methods below rely on those positions.
    /// </summary>
    public static void InitCurrentStep()
    {
        CleanPreStep();

        for (int i = 0; i < currentStepList.Count; i++)
        {
            string behaviorId;
            string conditionId;
            List<string> behaviorParams = new List<string>();
            List<string> conditionParams = new List<string>();

            behaviorId = currentStepList[i].behavior;
            conditionId = currentStepList[i].condition;

            behaviorParams.Add(currentStepList[i].behavior_param_1);
            behaviorParams.Add(currentStepList[i].behavior_param_2);
            behaviorParams.Add(currentStepList[i].behavior_param_3);
            behaviorParams.Add(currentStepList[i].behavior_param_4);
            behaviorParams.Add(currentStepList[i].behavior_param_5);

            conditionParams.Add(currentStepList[i].condition_param_1);
            conditionParams.Add(currentStepList[i].condition_param_2);
            conditionParams.Add(currentStepList[i].condition_param_3);
            conditionParams.Add(currentStepList[i].condition_param_4);
            conditionParams.Add(currentStepList[i].condition_param_5);

            GuideItem item = new GuideItem(behaviorId,behaviorParams,conditionId,conditionParams);

            item.Init();

            itemlist.Add(item);
        }
    }

    /// <summary>
    /// These cached scene lookups use Unity's destroyed-object check (!obj), so a cache emptied by
    /// a scene unload is looked up again on next access.
    /// </summary>
    GameObject _cachedGuideObject;
    GameObject _cachedMsgValidButton;
    LabelSizeToSpriteListener _cachedSpriteListenner;
    GuideFinder _cachedGuideFinder;
    GuideFinderInScenes _cachedGuideFinderHelper;
    GameObject _cachedGuideColliderMask;


    public GameObject GuideObject
    {
        get
        {
            if (!_cachedGuideObject)
            {
                _cachedGuideObject = GameObject.Find("Guide");
            }
            return _cachedGuideObject;
        }
    }

    /// <summary>
    /// Read through GuideFinder, which must already exist.
    /// </summary>
    public GameObject MsgValidButton
    {
        get
        {
            if (!_cachedMsgValidButton)
            {
                _cachedMsgValidButton = GuideFinder.TutoValidButton;
            }
            return _cachedMsgValidButton;
        }
    }


    public LabelSizeToSpriteListener SpriteListenner
    {
        get
        {
            if (!_cachedSpriteListenner)
            {
                _cachedSpriteListenner = GuideFinder.SpriteListenner.GetComponent<LabelSizeToSpriteListener>();
            }
            return _cachedSpriteListenner;
        }
    }

    /// <summary>
    /// Stays null until the additive scene containing an object named "GuideFinder" is loaded.
    /// LoadHandRoot polls this property for that moment.
    /// </summary>
    public GuideFinder GuideFinder
    {
        get
        {
            if (!_cachedGuideFinder)
            {
                GameObject go = GameObject.Find("GuideFinder");
                if (go != null)
                {
                    _cachedGuideFinder = go.GetComponent<GuideFinder>();
                }
            }
            return _cachedGuideFinder;
        }
    }

    /// <summary>
    /// The setter lets RefreshFinder clear the cache, forcing a fresh Find on the next access, for
    /// example after a different scene brings its own helper.
    /// </summary>
    public GuideFinderInScenes GuideFinderHelper
    {
        get
        {
            if (!_cachedGuideFinderHelper)
            {
                GameObject go = GameObject.Find("GuideFinderHelper");
                if (go != null)
                {
                    _cachedGuideFinderHelper = go.GetComponent<GuideFinderInScenes>();
                }
            }
            return _cachedGuideFinderHelper;
        }
        set{_cachedGuideFinderHelper = value;}
    }

    public GameObject GuideColliderMask
    {
        get
        {
            if (!_cachedGuideColliderMask)
            {
                GameObject go = GameObject.Find("GuideColliderMask");
            }
            return _cachedGuideColliderMask;
        }
    }


    /// <summary>
    /// Runs only when no GuideFinder is present yet. If one already exists, the coroutine ends
    /// without calling Initialize. The hand root is marked to persist across scenes, so it must
    /// later be destroyed explicitly, as QuitGuide does.
    /// </summary>
    private IEnumerator LoadHandRoot()
    {

        if (GuideFinder == null)
        {                                                         
            
            Utility.LoadLevelAdditive("TutoMacroText");

            // Waits a second for the additively loaded scene, then keeps waiting until GuideFinder
            // can find the hand root.
            yield return new WaitForSeconds(1.0f);
            while (GuideFinder == null)
            {
                yield return null;
            }


            HandRoot = GuideFinder.HandRootMacro;
            DontDestroyOnLoad(HandRoot);

            m_handManager = HandRoot.GetComponentInChildren<TutorialHandManager>();
            m_handAnimator = m_handManager.GetComponentInChildren<SpriteAnimable>();

            m_textDrawer = new GuideTextDrawer(HandRoot);

            // Initialize loads rows for (0,0), the pair Start reset. The pair chosen next then
            // takes effect on the following Update.
            this.Initialize();
            DistinguishCurrentStep();
            yield return null;           
        }

    }

    /// <summary>
    /// Same loading as LoadHandRoot, but it starts the PVP guide at (100,1) instead of a
    /// level-based pair. The change is picked up by GuidePostProcess.
    /// </summary>
    private IEnumerator LoadHandRootPhasePVP()
    {
        if(GuideFinder == null)
        {
            Utility.LoadLevelAdditive("TutoMacroText");

            yield return new WaitForSeconds(1.0f);
            while (GuideFinder == null)
            {
                yield return null;
            }


            HandRoot = GuideFinder.HandRootMacro;
            DontDestroyOnLoad(HandRoot);

            m_handManager = HandRoot.GetComponentInChildren<TutorialHandManager>();
            m_handAnimator = m_handManager.GetComponentInChildren<SpriteAnimable>();

            m_textDrawer = new GuideTextDrawer(HandRoot);

            this.Initialize();

            GuideStep = 100;
            GuideSupStep = 1;
            yield return null;
        }
    }

    //指针作用在物体上
    public void HandPointTarget( GameObject targetObj, Camera cam, Vector3 offset,string animName = "PointTR")
    {

        Vector3 position = cam.WorldToScreenPoint(targetObj.transform.position);
        position.x = position.x / cam.pixelWidth;
        position.y = position.y / cam.pixelHeight;

        m_handManager.SetScreenPosition(position + offset);

        if(animName != "null")
        {
            m_handAnimator.PlayAnimation(animName);
        }
    }

    /// <summary>
    /// Uses the same fraction projection, but moves the hand through PointScreenPosition over the
    /// MoveToTargetDuration set by the caller, and plays Idle.
    /// </summary>
    void HandMoveToTarget(GameObject targetObj, Camera cam, Vector3 offset, string animName = "PointTR")
    {
        Vector3 position = cam.WorldToScreenPoint(targetObj.transform.position);
        position.x = position.x / cam.pixelWidth;
        position.y = position.y / cam.pixelHeight;

        m_handManager.PointScreenPosition(position + offset);

        m_handAnimator.PlayAnimation("Idle");
    }
    ////////////////行为函数


     //写指引完成的标记，用于第一次开启指引的判断，PlayePrefs
    public void WriteDoneFlag(params string[] parameters)
    {
        PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString()+"_" + parameters[0], 1);
    }

    /// <summary>
    /// Dismisses the open dialog by simulating the pause validator's click.
    /// </summary>
    public void TakebackDialog(params string[] parameters)
    {
        PauseButtonValider.Instance.OnClick();
    }

    //滑动兵营窗口
    public void UnitShopSlideAndBack(params string[] parameters)
    {
        int desx = int.Parse(parameters[0]);
        float speed = float.Parse(parameters[1]);
        float speed2 = float.Parse(parameters[2]);

        StartCoroutine(UnitShopMotion(desx, speed, speed2));
    }

    /// <summary>
    /// Tweens the unit shop container to x=desx, waits the move time plus 0.5 s, then tweens it
    /// back to x=0. For example, desx -300 with speed 0.5 moves out over 0.5 s, rests until 1.0 s,
    /// then returns over speed2.
    /// </summary>
    IEnumerator UnitShopMotion(int desx, float speed, float speed2)
    {
        Vector3 vec = new Vector3(desx, GuideFinderHelper.UnitShopContainer.transform.position.y, GuideFinderHelper.UnitShopContainer.transform.position.z);

        TweenPosition tween = TweenPosition.Begin(GuideFinderHelper.UnitShopContainer, speed, vec);
        tween.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);

        yield return new WaitForSeconds(speed + 0.5f);

        Vector3 org = new Vector3(0, GuideFinderHelper.UnitShopContainer.transform.position.y, GuideFinderHelper.UnitShopContainer.transform.position.z);

        TweenPosition tween2 = TweenPosition.Begin(GuideFinderHelper.UnitShopContainer, speed2, org);
        tween2.animationCurve = AnimationCurve.EaseInOut(0, 0, 1, 1);
    }

    /// <summary>
    /// Both mask variants turn the collider masks on. They differ only in the argument passed to
    /// ReSortCamList.
    /// </summary>
    public void ResortCreationMask(params string[] parameters)
    {
        EnableCollideMask(true);
        UICamera.ReSortCamList(true);
    }

    public void ResortCreationMaskBack(params string[] parameters)
    {
        EnableCollideMask(true);
        UICamera.ReSortCamList(false);
    }

    //临时，由于指引不能屏蔽falling窗口，所以现在在指引中不能关闭falling窗口
    public void SetBuildingInGuideMode(params string[] parameters)
    {
        BuildingsManager bm = GameKernel.Get<BuildingsManager>();
        // The first parameter is stored as an int on BuildingsManager.
        bm.BuildingMenuInGuideMode = int.Parse(parameters[0]);
    }

    //取消指引的mask
    public void QuitGuide(params string[] parameters)
    {
        WaitPlayerInput = false;
        CreationCameraUpdater.DisableCamera = false;
        InputsManager.Instance.enable = true;

        GuideFinderInScenes guideFinderInScenes = GuideManage.Instance.GuideFinderHelper;
        if (guideFinderInScenes.UIMasks != null)
        {
            guideFinderInScenes.UIMasks.gameObject.SetActive(false);
        }
        if (guideFinderInScenes.CreationMapMasks != null)
        {
            guideFinderInScenes.CreationMapMasks.gameObject.SetActive(false);
        }
        if (guideFinderInScenes.ShopMasks != null)
        {
            guideFinderInScenes.ShopMasks.gameObject.SetActive(false);
        }
        if (guideFinderInScenes.MallMasks != null)
        {
            guideFinderInScenes.MallMasks.gameObject.SetActive(false);
        }
        if(guideFinderInScenes.TouchMasks != null)
        {
            guideFinderInScenes.TouchMasks.gameObject.SetActive(false);
        }

        GuideFinderHelper.defencepanel.enabled = true;

        foreach (var obj in GuideFinderHelper.CreationMapUnlockHolder)
        {
            obj.SetActive(true);
        }
        GameObject handRoot = GameObject.Find("HandRootMacro");

        if (handRoot != null)
        {
            Destroy(handRoot);
        }
        Destroy(this.gameObject);
        WriteGuideFinishFlag();
    }

    //禁止地图的拖动，缩放
    public void DisableCreationMapMove(params string[] parameters)
    {
        bool disable = bool.Parse(parameters[0]);
        CreationCameraUpdater.DisableCamera = disable;
    }

    //强制镜头移动到某个坐标
    public void FocusCreationCamera(params string[] parameters)
    {
        Vector3 pos = new Vector3(float.Parse(parameters[0]), float.Parse(parameters[1]), float.Parse(parameters[2]));
        CreationCameraUpdater.Instance.SetDestination(pos);

        if (parameters[3] != string.Empty)
        {
            float zoom = float.Parse(parameters[3]);
            CreationCameraUpdater.Instance.SetZoomDestination(zoom);
        }
       
    }

    //单位拖动动画
    public void HandDragMotion(params string[] parameters)
    {
        WaitPlayerInput = true;
        m_handAnimator.PlayAnimation("PointTR");

        StartCoroutine(AnimationDragAndDrop());

    }

    //拖拽动画协程
    private IEnumerator AnimationDragAndDrop()
    {
        yield return new WaitForSeconds(0.5f);


        GameObject waitPosition = GameObject.Find("GuideHandWaitPoint");
        GameObject avPosition = GameObject.Find("Point_Start");
        Transform parent = avPosition.transform.parent;

        int childnum = parent.childCount;

        List<Transform> randlist = new List<Transform>();
        //获取安全位置列表
        for (int i = 0; i < childnum; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.gameObject.name == "Point")
            {
                randlist.Add(child);
            }
        }
        //guide手重叠时候不会被俄罗斯方格堵死。	随机一个随机安全位置
        int randpointid = UnityEngine.Random.Range(0, randlist.Count - 1);

        Camera uicam = GuideFinderHelper.SceneCam;
        Camera maincam = GuideFinderHelper.CreationCam;

        //ui摄像机指针移动			
        HandPointTarget(waitPosition, uicam, Vector3.zero, "Idle");

        // Found by name once; the object must exist in the scene when the demo starts.
        Transform minetranform = GameObject.Find("ItemTurret1").transform;


        while (WaitPlayerInput)
        {
            yield return new WaitForSeconds(1.0f);

            if(!WaitPlayerInput)
            {
                break;
            }


            m_handManager.MoveToTargetDuration = 0.5f;
            HandMoveToTarget(minetranform.gameObject, uicam, new Vector3(-0.02f, -0.1f, 0), "Fix");
            TweenRotation.Begin(m_handManager.gameObject, 0.5f, Quaternion.Euler(new Vector3(0f, 0f, 280f)));
            //strategyCam 转换指针移动	 		
            yield return new WaitForSeconds(0.5f);

            if(!WaitPlayerInput)
            {
                break;
            }
            TweenScale.Begin(m_handManager.gameObject, 0.15f, m_handManager.gameObject.transform.localScale * 0.85f);
            yield return new WaitForSeconds(0.25f);

            if(!WaitPlayerInput)
            {
                break;
            }

            sample = GameObjectExtension.Instantiate("Macro3/ItemSelectorTuto", Vector3.zero, Quaternion.identity) as GameObject;

            GenericTool.SetParentNGUI(sample, m_handManager.gameObject);

            sample.transform.localPosition = new Vector3(-4, 10, 0);

            //保证镜头中成功			
            GameObject point = new GameObject();

            point.transform.position = randlist[randpointid].position;

            m_handManager.MoveToTargetDuration = 1.0f;
            HandMoveToTarget(point, maincam, Vector3.zero, "Fix");
            TweenRotation.Begin(m_handManager.gameObject, 1.0f, Quaternion.Euler(new Vector3(0f, 0f, -40f)));
            TweenRotation.Begin(sample, 1.0f, Quaternion.Euler(new Vector3(0f, 0f, 40f)));

            yield return new WaitForSeconds(1.25f);

            if(!WaitPlayerInput)
            {
                break;
            }
            // Reparenting to the hand's parent means the sample no longer follows the hand as it
            // returns to the wait point.
            GenericTool.SetParentNGUI(sample, m_handManager.transform.parent.gameObject);

            TweenScale.Begin(m_handManager.gameObject, 0.15f, Vector3.one);
            yield return new WaitForSeconds(0.25f);

            if(!WaitPlayerInput)
            {
                break;
            }
            m_handManager.MoveToTargetDuration = 0.25f;
            HandMoveToTarget(waitPosition, uicam, Vector3.zero, "Fix");
            TweenRotation.Begin(m_handManager.gameObject, 0.25f, Quaternion.identity);

            TweenAlpha.Begin(sample, 0.5f, 0);
            GameObject.Destroy(sample, 0.5f);

            yield return new WaitForSeconds(1.0f);



        }

    }

    /// <summary>
    /// Clears the loop flag, disables every UITweener on the hand and hides it at once. It also
    /// restores the rotation and the default 0.5 s move time. A running demo coroutine exits at its
    /// next flag check.
    /// </summary>
    public void StopDragAndDropMotion(params string[] parameters)
    {
        WaitPlayerInput = false;
        UITweener[] tweens = m_handManager.GetComponents<UITweener>();

        foreach (var tween in tweens)
        {
            tween.enabled = false;
        }

        m_handAnimator.PlayAnimation("HideImmediately");
        m_handManager.transform.rotation = Quaternion.identity;

        m_handManager.MoveToTargetDuration = 0.5f;

        if (sample != null)
        {
            GameObject.Destroy(sample);
        }

    }


    /// <summary>
    /// Searches the helper's lists in a fixed order and returns the camera that belongs to the list
    /// where the name first matches. If two lists hold the same name, the earlier list wins, so a
    /// button in Buttons beats one in Buildings. With no match, both fields are null.
    /// </summary>
    private PointData FindPointObject(string name)
    {
        PointData ret = new PointData();

        ret.obj = GuideFinderHelper.Buttons.Find(obj => { return obj != null && obj.name == name; });

        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.SceneCam;
            return ret;
        }

        ret.obj = GuideFinderHelper.Buildings.Find(obj => { return obj != null && obj.name == name; });

        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.CreationCam;
            return ret;
        }

        ret.obj = GuideFinderHelper.ShopButtons.Find(obj => { return obj != null && obj.name == name; });
        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.ShopCam;
            return ret;
        }

        ret.obj = GuideFinderHelper.MallButtons.Find(obj => { return obj != null && obj.name == name; });
        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.MallCam;
            return ret;
        }

        ret.obj = GuideFinderHelper.BattleUIButtons.Find(obj => { return obj != null && obj.name == name; });
        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.BattleUICam;
            return ret;
        }

        ret.obj = GuideFinderHelper.ScoringUIButtons.Find(obj => { return obj != null && obj.name == name; });
        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.ScoringUICam;
            return ret;
        }

        ret.obj = GuideFinderHelper.MatchButtons.Find(obj => { return obj != null && obj.name == name; });
        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.MatchCam;
            return ret;
        }

        ret.obj = GuideFinderHelper.PVPMatchButtons.Find( obj =>{return obj != null && obj.name == name;});
        if(ret.obj != null)
        {
            ret.cam = GuideFinderHelper.PVPMatchCam;
            return ret;
        }

        ret.obj = GuideFinderHelper.MSelectButtons.Find(obj => { return obj != null && obj.name == name; });
        if (ret.obj != null)
        {
            ret.cam = GuideFinderHelper.MSelectMatchCam;
            return ret;
        }

        return ret;
    }

    //指针作用在物体上。最基础的函数
    public void HandPoint(params string[] parameters)
    {

        if ( this.unlockedFlag )
        {
            if (parameters[0] == "airborne_2")
            {
                parameters[0] = parameters[0].Replace("airborne", "Building");
            }
            else if( parameters[0] == "airborne_4")
            {
                parameters[0] = parameters[0].Replace("airborne", "Building");
            }
        }

        PointData data = FindPointObject(parameters[0]);

        GameObject obj = data.obj;

        string animName = parameters[1];

        //offset
        Vector3 offset = Vector3.zero;

        if (parameters[2].Length > 0 && parameters[3].Length > 0)
        {
            offset = new Vector3(float.Parse(parameters[2]), float.Parse(parameters[3]), 0);
        }


        GameObject unlockedObj = GuideFinderHelper.CreationMapUnlockHolder.Find(o => { return o != null && obj != null && o.name == obj.name; });

        if (unlockedObj != null)
        {
            unlockedObj.SetActive(true);
        }

        if (obj == null)
        {
            Logger.LogError("Wrong with Guide, parameter: " + parameters[0]);
            return;
        }

        Camera cam = data.cam;

        HandPointTarget(obj, cam, offset, animName);
    }


    //指针作用在任意屏幕坐标指针动画
    public void HandPointTarget(Vector3 position, string animName = "PointTR")
    {
        m_handManager.SetScreenPosition(position);
        m_handAnimator.PlayAnimation(animName);
    }



    //跳跃式的执行后续引导步骤
    public void JumpStep(params string[] parameters)
    {
        GuideStep = int.Parse(parameters[0]);
        GuideSupStep = int.Parse(parameters[1]);

    }

    /// <summary>
    /// Passes the parameters up to the first empty one, from index 1 onward, to the text drawer.
    /// For example, ["a","b","","",""] gives ["a","b"], and five non-empty strings pass all five.
    /// The coroutine runs on the hand manager, so its lifetime follows the hand object rather than
    /// this component.
    /// </summary>
    public void ShowMsg(params string[] parameters)
    {
        SpriteListenner.PositionNormal = 0;   //让Listenner知道该注册所有的引导步骤了。

        int validNum = GetLastValidStr(parameters);

        if (validNum == 0)
        {
            validNum = parameters.Length;
            if (validNum == 0)
            {
                Logger.LogError("Error parameter in showMsg");
            }
        }


        string[] strs = new string[validNum];


        for (int i = 0; i < validNum; i++)
        {
            strs[i] = parameters[i];
        }


        m_handManager.StartCoroutine(PauseTuto(strs));
    }


    //获取最后一个有效字符串
    public static int GetLastValidStr(string[] strs)
    {
        for (int i = 0; i < strs.Length; i++)
        {
            if (strs[i] == "" && i >= 1)
            {
                return i;
            }
        }

        return 0;
    }


    /// <summary>
    /// Polls every 0.1 s until any earlier message is dismissed, shows this one, then waits for it
    /// to close before setting the freeze time.
    /// </summary>
    private IEnumerator PauseTuto(string text, params string[] texts)
    {
        while (m_textDrawer.IsPaused)
        {
            yield return new WaitForSeconds(0.1f);
        }

        m_textDrawer.PauseTuto(text, texts);


        while (m_textDrawer.IsPaused)
        {
            yield return new WaitForSeconds(0.1f);
        }

        m_textDrawer.m_pauseValider.FreezeTimeAfterPause = 0.25f;
    }



    /// <summary>
    /// Splits the first text from the rest and returns the other overload's enumerator, so
    /// StartCoroutine runs that one.
    /// </summary>
    private IEnumerator PauseTuto(params string[] texts)
    {
        List<string> restTexts = new List<string>();
        restTexts.AddRange(texts);
        restTexts.RemoveAt(0);


        return PauseTuto(texts[0], restTexts.ToArray());

    }

    //按钮碰撞体开关，里面包含了射线容器的开关
    public void EnableButton(params string[] parameters)
    {
        if( this.unlockedFlag )
        {
            if (parameters[0] == "airborne_2")
            {
                parameters[0] = parameters[0].Replace("airborne", "Building");
            }
            else if( parameters[0] == "airborne_4")
            {
                parameters[0] = parameters[0].Replace("airborne", "Building");
            }
        }

        PointData data = FindPointObject(parameters[0]);

        GameObject obj = data.obj;


        bool enable = bool.Parse(parameters[1]);

        //射线容器的开关

        if (enable)
        {
            EnableCollideMask(true);

            if (data.cam.tag == "MainCamera")
                UICamera.ReSortCamList(true);

        }

        if (data.cam.tag != "MainCamera" || !enable)
        {
            UICamera.ReSortCamList(false);
        }


        //调整单位商店slot的位置，为了解决问题：点击网格有碰撞体的问题
        if (data.obj.name == "Color00" || data.obj.name == "Color05")
        {
           
            data.obj.transform.localPosition = new Vector3(data.obj.transform.localPosition.x, data.obj.transform.localPosition.y, -180);
            return;
        }

        // For these names the collider lives on the "icon" child, so that child is adjusted
        // instead.
        if (data.obj.name == "soldier0_0" || data.obj.name == "skill0_0")
        {
            obj = data.obj.transform.Find("icon").gameObject;
        }




        int weight = 1;

        if (data.obj.name == "TabSkills")
        {
            weight = -1;
        }

        BoxCollider view = obj.GetComponent<BoxCollider>();

        if (enable)
        {
          
            // Dividing by the z scale keeps the shift near -200 once scaled, so a z scale of 2
            // gives a center of -100. TabSkills uses weight -1, which flips the shift to +200.
            // Disabling sets the center's z back to 0.
            float zOffset = 0;
            if(obj.transform.localScale.z !=0)
            {
                zOffset = 1 / (obj.transform.localScale.z) * -200;
            }
            else
            {
                zOffset = -200;
            }

            zOffset = zOffset * weight;

            view.center = new Vector3(view.center.x, view.center.y, zOffset);
        }
        else
        {
            view.center = new Vector3(view.center.x, view.center.y, 0);
        }


    }

    /// <summary>
    /// Toggles only the scoring, UI and creation-map masks that exist. The shop and mall masks are
    /// left as they are.
    /// </summary>
    public void EnableCollideMask(bool enable)
    {
        if (GuideFinderHelper.ScoringMasks != null)
        {
            GuideFinderHelper.ScoringMasks.SetActive(enable);
        }

        if (GuideFinderHelper.UIMasks != null)
        {
            GuideFinderHelper.UIMasks.SetActive(enable);
        }

        if (GuideFinderHelper.CreationMapMasks != null)
        {
            GuideFinderHelper.CreationMapMasks.SetActive(enable);

        }
    }

    /// <summary>
    /// Plays the "Hidden" hand animation.
    /// </summary>
    public void HideHand(params string[] parameters)
    {
        m_handAnimator.PlayAnimation("Hidden");
    }

    //新手指引交互总开关
    public void EnableMapInput(params string[] parameters)
    {
        bool enable = bool.Parse(parameters[0]);
        InputsManager.Instance.enable = enable;
    }

    //遮罩总开关
    public void EnableMask(params string[] parameters)
    {
        GuideFinderInScenes guideFinderInScenes = GuideManage.Instance.GuideFinderHelper;
           
        if (guideFinderInScenes.UIMasks != null && guideFinderInScenes.UIMasks.name == parameters[0])
        {
            guideFinderInScenes.UIMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
        else if (guideFinderInScenes.CreationMapMasks != null && guideFinderInScenes.CreationMapMasks.name == parameters[0])
        {
            guideFinderInScenes.CreationMapMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
        else if (guideFinderInScenes.ShopMasks != null && guideFinderInScenes.ShopMasks.name == parameters[0])
        {
            guideFinderInScenes.ShopMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
        else if (guideFinderInScenes.MallMasks != null && guideFinderInScenes.MallMasks.name == parameters[0])
        {
            guideFinderInScenes.MallMasks.gameObject.SetActive(bool.Parse(parameters[1]));
        }
    }

    //刷新finder
    public void RefreshFinder(params string[] parameters)
    {
        GuideManage.Instance.GuideFinderHelper = null;
    }


    //解锁后续按钮
    public void SetUnlockLevel(params string[] parameters)
    {

        int param = int.Parse(parameters[0]);

        foreach (var obj in GuideFinderHelper.CreationMapUnlockHolder)
        {
            obj.SetActive(false);
        }

        switch (param)
        {
            case 0:
                break;


            case 1:
                {
                    //解锁保存成功按钮
                    GameObject successButton = GuideFinderHelper.CreationMapUnlockHolder.Find(o => { return o != null && o.name == "Succes"; });
                    if (successButton != null)
                    {
                        successButton.SetActive(true);
                    }

                    GameObject attackButton = GuideFinderHelper.CreationMapUnlockHolder.Find(o => { return o != null && o.name == "ButtonAttack"; });
                    if (attackButton != null)
                    {
                        attackButton.SetActive(true);
                    }

                    break;
                }
        }

    }


    /// <summary>
    /// The parsed value is written to enabled, so "true" turns the panel on.
    /// </summary>
    public void DisableDragPannel(params string[] parameters)
    {
        GuideFinderHelper.defencepanel.enabled = bool.Parse(parameters[0]);
    }



    //对战准备没进入，就开始强制初始化兵种。
    public void ResetPreviewSelect(params string[] parameters)
    {
        Framework.GameKernel.Get<PreviewBattleChoose>().SetPreChooseSoilderByGuide();
    }

    //运行脚本
    public void RunScript(params string[] parameters)
    {
        ScriptBehavior scriptBehavior = this.gameObject.AddComponent<ScriptBehavior>();
        ScriptAsset asset = ScriptAssetsManager.GetScript(parameters[0]);
        scriptBehavior.Initialize(asset, 0.2f);
        scriptBehavior.BehaviorTreeName = parameters[0];
        scriptBehavior.Execute(null);
    }

    //第一阶段结束
    public void PhaseOneEnd(params string[] parameters)
    {
        WaitPlayerInput = false;
        CreationCameraUpdater.DisableCamera = false;
        InputsManager.Instance.enable = true;

        GuideFinderInScenes guideFinderInScenes = GuideManage.Instance.GuideFinderHelper;
        if (guideFinderInScenes.UIMasks != null)
        {
            guideFinderInScenes.UIMasks.gameObject.SetActive(false);
        }
        if (guideFinderInScenes.CreationMapMasks != null)
        {
            guideFinderInScenes.CreationMapMasks.gameObject.SetActive(false);
        }
        if (guideFinderInScenes.ShopMasks != null)
        {
            guideFinderInScenes.ShopMasks.gameObject.SetActive(false);
        }
        if (guideFinderInScenes.MallMasks != null)
        {
            guideFinderInScenes.MallMasks.gameObject.SetActive(false);
        }
        GuideFinderHelper.defencepanel.enabled = true;

        foreach (var obj in GuideFinderHelper.CreationMapUnlockHolder)
        {
            obj.SetActive(false);
        }

        GameObject successButton = GuideFinderHelper.CreationMapUnlockHolder.Find(o => { return o != null && o.name == "Succes"; });
        if (successButton != null)
        {
            successButton.SetActive(true);
        }

        GameObject attackButton = GuideFinderHelper.CreationMapUnlockHolder.Find(o => { return o != null && o.name == "ButtonAttack"; });
        if (attackButton != null)
        {
            attackButton.SetActive(true);
        }

        PlayerPrefs.SetInt(DataCenter.Instance.player.playerID.ToString() + "_phaseoneend", 1);
    }

    /// <summary>
    /// "true" pauses the level timer and the lockstep simulator. Otherwise the current second is
    /// read first, then the timer is resumed and reset to that value so elapsed time carries over.
    /// </summary>
    public void MatchBattlePause(params string[] parameters)
    {
        if ( bool.Parse(parameters[0]))
        {
            ClassicGameplay.Instance.LevelTime.Pause();
            LockStep.LSServerSimulator.Pause();
        }
        else
        {
            float curtime = ClassicGameplay.Instance.LevelTime.m_curSec;
            ClassicGameplay.Instance.LevelTime.Resume();
            ClassicGameplay.Instance.LevelTime.Reset(curtime);
            LockStep.LSServerSimulator.Resume();
        }

    }

    /// <summary>
    /// Overwrites the player's saved PVP preparation with a serialized default PrepareBattleData.
    /// </summary>
    public void ClearPVPSelect(params string[] parameters)
    {
        string key = DataCenter.Instance.player.playerID.ToString() + "_PVPBattlePrepareData";
        PVPMatchPlayerScene.PrepareBattleData tempo = new PVPMatchPlayerScene.PrepareBattleData();
        string value = PVPMatchPlayerScene.Serialize(tempo);
        PlayerPrefs.SetString(key,value.ToString());
    }


    public void SetGuidePVPMatchMode(params string[] parameters)
    {
        // The first parameter is stored as the PVP scene's guide match mode.
        int mode = int.Parse(parameters[0]);
        PVPMatchPlayerScene.Instance.GuideMatchMode = mode;
    }

    //清空防御槽位上面的兵种
    public void ClearDefence(params string[] parameters)
    {
        GameKernel.Get<MapThumbController>().ClearAllDefenseGuild();
    }

    /// <summary>
    /// Resets to 0, so a later menu popout message must set the selection again.
    /// </summary>
    public void CleanCurrentBuildingId(params string[] parameters)
    {
        currentSelectBuilding = 0;
    }
}
