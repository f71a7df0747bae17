/*
 * Boots a tutorial battle scene. Awake syncs the battle level and mode with BattleDataCenter and
 * adds the "GuideGameCommon" level. Start then runs the Initialize coroutine, which waits for
 * StartCommon and texture modification to finish, sets up two factions through
 * LoadGuideBattleConfig, starts the core logic update and moves the camera to the "Start_picto"
 * object. A static Instance points at the live loader between Awake and OnDestroy.
 * GetDefenceLevel, CreateDefenseUnit and GetPosFromSpawnID look up defence levels and spawn
 * defence units at named spawn children.
 */
using System.Collections.Generic;
using System.Collections;
using cs;
using UnityEngine;
using LockStep;

public class GuideBattleComLoader : MonoBehaviour
{
    public int BattleLevel = 1;
    public const int SoldierNumber = 9;
    public static int PiecesCircle1;
    public static int PiecesCircle2;
    public enum SceneMode
    {
        None,
        BattleScene,
        MapEditor,
        PreviewScene,
    }

    public bool IsBattleMode = true;
    public static SceneMode EnterSceneMode = SceneMode.None;
    public const float ZoomValue = 15f;
    public int CameraOrginSize = 30;
    public static GuideBattleComLoader Instance;

    [HideInInspector]
    public GameObject m_spawnDefence;
    //外部debug start ==================
    public bool AIDebug;
    public GameObject DebugAIObject;
    public bool SummonDebugMode = false;
    public bool DefenseUnitDebug = false;
    public int DefenseUnitId;

    //外部debug end ==================

    public CameraFade.AnimationType TransitionType;

    public List<string> ScriptsToPrecache;

    /// <summary>
    /// Clears the static Instance and sets InputsManager's enable flag back to true when the loader
    /// is destroyed.
    /// </summary>
    void OnDestroy()
    {
        Instance = null;
        InputsManager.Instance.enable = true;
    }
    private bool m_isLoadBattleConfigDone = false;
    #region Mono Event
    void Awake()
    {
        Instance = this;

        // BattleDataCenter's level wins unless it is 1, in which case the inspector value is
        // written into it. For example, a center level of 1 with an inspector level of 3 leaves
        // both at 3, while a center level of 4 overrides the inspector value to 4.
        if (BattleDataCenter.Instance.BattleLevel != 1)
        {
            BattleLevel = BattleDataCenter.Instance.BattleLevel;
        }
        else
        {
            BattleDataCenter.Instance.BattleLevel = BattleLevel;
        }
        // With EnterSceneMode None the inspector value of IsBattleMode is kept, and the result is
        // then copied into BattleDataCenter.
        if (EnterSceneMode == SceneMode.BattleScene || EnterSceneMode == SceneMode.PreviewScene)
        {
            IsBattleMode = true;
        }
        else if (EnterSceneMode == SceneMode.MapEditor)
        {
            IsBattleMode = false;
        }

        BattleDataCenter.Instance.IsBattleMode = IsBattleMode;

        ScriptBehavior.ClearCache();

        // Resets the time scale to 1, so the scene runs at normal speed whatever the value was
        // before.
        Time.timeScale = 1;
        Utility.LoadLevelAdditive("GuideGameCommon");
    }
    void Start()
    {

        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        // Nothing happens unless IsBattleMode is true.
        if (IsBattleMode)
        {
            // Replaces the selected mercenaries with a single entry, soldier id 712 at level 1,
            // before the battle cache is cleared.
            SummonManager.SelectedMercenaries = new List<cs.SoldersInfo>();
            cs.SoldersInfo info1 = new cs.SoldersInfo();
            info1.SolderId = 712;
            info1.SolderLevel = 1;
            SummonManager.SelectedMercenaries.Add(info1);
            BattleDataCenter.Instance.ClearBattleCache();
            // Polls every 0.1 seconds until StartCommon and its CommonObject exist; nothing below
            // runs before then.
            while (StartCommon.Instance == null || StartCommon.Instance.CommonObject == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            StartCommon.Instance.CommonObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            StartCommon.Instance.Camera.GetComponent<UI>().enabled = true;

            CorePlayManager.LaunchCoreplayMgr();
            UI.Instance.Initialize();
            dataconfig.levelinfo config = ResBinData.Instance.GetLevelInfoByID(BattleDataCenter.Instance.BattleLevel);
            // Waits for LoadGuideBattleConfig to finish so both factions and legions exist before
            // the texture step and gameplay initialization.
            yield return StartCoroutine(LoadGuideBattleConfig());
            StartCommon.Instance.TexturesModifier.gameObject.SetActive(true);

            // Polls every 0.1 seconds until TexturesModifier reports done after its object has
            // been activated.
            while (!TexturesModifier.IsDone)
            {
                yield return new WaitForSeconds(0.1f);
            }

            GuideBattleGamePlay.Instance.Initialize();
            yield return new WaitForEndOfFrame();
            Util.ClearMemory();
            // Waits 2 seconds after clearing memory before running the attached ScriptBehavior, if
            // any, with a null argument and starting the logic update.
            yield return new WaitForSeconds(2.0f);

            ScriptBehavior script = GetComponent<ScriptBehavior>();

            if (script != null)
            {
                script.Execute(null);
            }
            CorePlayManager.Instance.StartLogicUpdate(true);
            ClassicGameplay.Instance.CreateFireWork();
            // Requires an object named "Start_picto" in the loaded scenes; the camera size fades
            // to CameraOrginSize and the camera is placed at that object's position.
            Vector3 dropPoint = GameObject.Find("Start_picto").transform.position;
            UI.Instance.FadeCamSize(CameraOrginSize);
            UI.Instance.SetCameraPosition(dropPoint);
        }
    }

    IEnumerator LoadGuideBattleConfig()
    {
        // The controlled faction is the player's id and the opponent is one less, so player id 5
        // gives an opponent faction of 4. Both sides get the player's level; the attacker uses the
        // neutral color and the defender uses color index 3.
        BattleDataCenter.Instance.OpponentPlayerId = DataCenter.Instance.player.playerID - 1;
        BattleDataCenter.Instance.CtrledPlayerFactionId = DataCenter.Instance.player.playerID;
        // Legion info is cleared first, so the two AddOneNewLegion calls produce the only legions,
        // one per side.
        BattleDataCenter.Instance.ClearLegionInfo();
        int LegionOne = BattleDataCenter.Instance.AddOneNewLegion();

        int LegionTwo = BattleDataCenter.Instance.AddOneNewLegion();

        BattleDataCenter.BattleFieldPlayer attacker = new BattleDataCenter.BattleFieldPlayer();
        BattleDataCenter.BattleFieldPlayer defender = new BattleDataCenter.BattleFieldPlayer();
        attacker.FactionId = DataCenter.Instance.player.playerID;
        defender.FactionId = DataCenter.Instance.player.playerID - 1;
        attacker.Level = DataCenter.Instance.player.level;
        defender.Level = DataCenter.Instance.player.level;
        attacker.Color = ColorTool.NeutralColor;
        defender.Color = ColorTool.GetColorFromIndex(3);
        BattleDataCenter.Instance.AddBattleFieldPlayer(LegionOne, attacker);
		BattleDataCenter.Instance.AddBattleFieldPlayer (LegionTwo, defender);
        EnegryDataManager.Instance.Initialization();
        BackgoundStatisticsMgr.Instance.clearData();
        // Marks config loading as done, then requires a "Triggers" object with a "Defense" child,
        // which it activates. The single yield makes the caller's wait last one frame.
        m_isLoadBattleConfigDone = true;

        GameObject triggers = GameObject.Find("Triggers");
        triggers.transform.Find("Defense").gameObject.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Searches m_defenceInfo in order for the first entry with the given soldier id and returns
    /// its level, or 1 when none matches. m_defenceInfo must be set before the call.
    /// </summary>
    public int GetDefenceLevel(int defenceID)
    {
        for (int i = 0; i < m_defenceInfo.Count; i++)
        {
            if (m_defenceInfo[i].SolderId == defenceID)
            {
                return m_defenceInfo[i].SolderLevel;
            }
        }
        return 1;
    }

    public List<cs.SoldersInfo> m_defenceInfo;
    /// <summary>
    /// Maps the corps type to the unit class whose Create call spawns it at the defence spawn
    /// point; the base, middle and big variants of a type share one factory. An unknown id is
    /// logged as an error and nothing is created.
    /// </summary>
    private void CreateDefenseUnit(int factionsId, int copsId, int lv, int spawnPoint)
    {
        

        switch ((cs.EnmCorpsType)copsId)
        {
            case cs.EnmCorpsType.TURRET:
            case cs.EnmCorpsType.MIDDLE_TURRET:
            case cs.EnmCorpsType.BIG_TURRET:
                {
                    Turret.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.CANON:
            case cs.EnmCorpsType.MIDDLE_CANON:
            case cs.EnmCorpsType.BIG_CANON:
                {
                    Canon.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.TANK:
            case cs.EnmCorpsType.MIDDLE_TANK:
            case cs.EnmCorpsType.BIG_TANK:
                {
                    Tank.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.APOCALYPSE:
                {
                    Apocalypse.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.RUCHER:
            case cs.EnmCorpsType.MIDDLE_RUCHE:
            case cs.EnmCorpsType.BIG_RUCHE:
                {
                    Ruche.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.SNIPER:
            case cs.EnmCorpsType.MIDDLE_SNIPER:
            case cs.EnmCorpsType.BIG_SNIPER:
                {
                    Sniper.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.VAN:
            case cs.EnmCorpsType.MIDDLE_VAN:
            case cs.EnmCorpsType.BIG_VAN:
                {
                    Van.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            case cs.EnmCorpsType.ROTOTANK:
            case cs.EnmCorpsType.MIDDLE_ROTOTANK:
            case cs.EnmCorpsType.BIG_ROTOTANK:
                {
                    RotoTank.Create(factionsId, GetPosFromSpawnID(spawnPoint), copsId, lv);
                }
                break;

            default:

                Debug.LogError("the copsId " + (cs.EnmCorpsType)copsId + "is error");
                break;
        }

    }

    /// <summary>
    /// 得到初始生成位置
    /// </summary>
    Vector3 GetPosFromSpawnID(int spawnID)
    {
        // Caches the "ItemsSpawns" object on first use. Unity's boolean test also treats a
        // destroyed object as false, so it is found again in that case. Spawn id 2 looks up the
        // child "SpawnDefence_2", which must exist.
        if (!m_spawnDefence)
        {
            m_spawnDefence = GameObject.Find("ItemsSpawns");
        }

        return m_spawnDefence.transform.Find("SpawnDefence_" + spawnID).position;
    }
    #endregion
}
