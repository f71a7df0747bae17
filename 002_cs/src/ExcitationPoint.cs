/*
 * Implements map pickup points that appear at configured times and grant energy to whichever
 * side's manual squad reaches them first. Static per-side arrays cache one roll per timing index,
 * so the Top and Bottom points on the same side agree: only the point whose orientation matches
 * the roll appears, and only if no point on that side is already visible. Start parses the timings
 * and subscribes. Each logic tick then either looks for a unit in pickup range or checks the
 * pending timings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LockStep;


public class ExcitationPoint : MonoBehaviour
{
    /// <summary>
    /// One parsed spawn time. done is set once Timer passes it, whether or not the point appeared.
    /// </summary>
    public class BuffRefreshTiming
    {
        public int timePoint;
        public bool done;
    };
    public enum En_orientation
    {
        Top,
        Bottom,
    }

    /// <summary>
    /// Shared by all points and indexed by timing index. -1 means not yet rolled; any other value
    /// is the cached roll.
    /// </summary>
    public static int[] s_randomLeftValue;
    public static int[] s_randomRightValue;
    /// <summary>
    /// True while any point on that side is visible, which stops a second point on that side from
    /// appearing.
    /// </summary>
    public static bool s_leftVisible;
    public static bool s_rightVisible;
    public GameObject mainObject;
    public GameObject dispearAnimation;
    public PlayerSide side = PlayerSide.Left;
    public En_orientation orientation = En_orientation.Top;
    [HideInInspector]
    public int factionId;

    private List<BuffRefreshTiming> spawnTiming;
    private int timingCnt;
    private float refreshTimer;
    private bool AvailableStatus = false;
    float Timer = 0;

    /// <summary>
    /// Allocates the roll arrays, five unrolled slots each, only if no other point already did. The
    /// shared visibility flags are reset on every Awake.
    /// </summary>
    private void Awake()
    {
        if (s_randomLeftValue == null)
        {
            s_randomLeftValue = new int[] { -1, -1, -1, -1, -1 };
        }
        if (s_randomRightValue == null)
        {
            s_randomRightValue = new int[] { -1, -1, -1, -1, -1 };
        }
        s_leftVisible = false;
        s_rightVisible = false;
    }

    /// <summary>
    /// Destroying any one point clears the shared arrays and flags for all points on both sides.
    /// </summary>
    void OnDestroy()
    {
        if (s_randomLeftValue != null)
        {
            s_randomLeftValue = null;
        }
        if (s_randomRightValue != null)
        {
            s_randomRightValue = null;
        }
        s_leftVisible = false;
        s_rightVisible = false;
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
    }


    /// <summary>
    /// Splits the BuffPointSpawnTiming string on ';' and parses each piece with int.Parse, which
    /// throws on an empty or non-numeric piece. For example, "60;120" gives timings 60 and 120.
    /// </summary>
    void Start()
    {
        timingCnt = 0;
        spawnTiming = new List<BuffRefreshTiming>();
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);

        string timefinal = ResBinData.Instance.GetPVPDictionary("BuffPointSpawnTiming");
        string[] timers = timefinal.Split(new char[] { ';' });
        for (int i = 0; i < timers.Length; i++)
        {
            BuffRefreshTiming timing = new BuffRefreshTiming();
            timing.timePoint = int.Parse(timers[i]);
            timing.done = false;
            spawnTiming.Add(timing);
        }

        refreshTimer = spawnTiming[timingCnt].timePoint;
    }

    /// <summary>
    /// The point on the controlled player's side gets the controlled faction id; the other side's
    /// point gets an enemy id.
    /// </summary>
    public void Initialise()
    {
        if (side == PlayerSide.Left)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                factionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
            }
            else
            {
                factionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
            }
        }
        else if (side == PlayerSide.Right)
        {
            if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
            {
                factionId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
            }
            else
            {
                factionId = BattleDataCenter.Instance.CtrledPlayerFactionId;
            }
        }
    }

    public bool IsAvailable()
    {
        return AvailableStatus;
    }

    /// <summary>
    /// Comparing squared distance with 25 means within 5 units, without taking a square root.
    /// </summary>
    private bool isInPickRange(Vector3 p1, Vector3 p2)
    {
        return (p1 - p2).sqrMagnitude <= 25f;
    }

    /// <summary>
    /// The reward is parsed from BuffPointReward. The controlled faction gains energy at the
    /// point's position and hears a bark. Any other faction's gain goes to OppoValidater, and in
    /// 3v3 every faction id also gets it.
    /// </summary>
    private void SetExcitationBelong(Squad squad)
    {

        string value = ResBinData.Instance.GetPVPDictionary("BuffPointReward");
        int energy = int.Parse(value);

        if (squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            PvpEnergyDataManager.Instance.AddEnemyKillEnegry(transform.position, energy);
            AudioController.Play("Bark_Ply_Order_Big_Rnd");


            Messenger.Broadcast<LSDeterminismTester.EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", LSDeterminismTester.EnergyType.Buff, true, energy);
        }
        else
        {
            OppoValidater.Instance.AddEnergy(energy);
            Messenger.Broadcast<LSDeterminismTester.EnergyType, bool, int>("MSG_PVP_ENERGY_GAIN", LSDeterminismTester.EnergyType.Buff, false, energy);

            if (TriVTriComLoader.Instance != null)
            {
                List<int> factionIds = BattleDataCenter.Instance.GetAllFactionIds();
                for (int i = 0; i < factionIds.Count; i++)
                {
                    OppoValidater.Instance.AddEnergy(factionIds[i], energy);
                }
            }
        }
        Messenger.Broadcast<int>("MSG_EXCITE_POINT_PICKED", squad.FactionsId);

        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("faction:{0} , picked buff add {1}", squad.FactionsId, energy), 0);
        }
    }

    public void SetEpAvailable()
    {
        SetObjectVisible(true);
        if (MiniMapController.Instance != null)
            MiniMapController.Instance.SetBuffAvalible(gameObject.name);
    }

    /// <summary>
    /// Timer grows even while a guide exists, so once the guide is gone, all overdue timings are
    /// handled in one pass. While the point is available, timings are not checked. Any that became
    /// due during that time fire on the tick after a pickup.
    /// </summary>
    private void onMSG_COREPLAY_LOGIC_UPDATE(float dt)
    {
        Timer += dt;
        if (AvailableStatus)
        {
            List<Squad> squads = SoldiersManager.Instance.Squads;
            for (int i = 0; i < squads.Count; ++i)
            {
                for (int j = 0; j < squads[i].Units.Count; ++j)
                {
                    // Only units whose squad is Manual can pick up. The first match in
                    // SoldiersManager order wins, and the return ends the tick after one pickup.
                    if (isInPickRange(squads[i].Units[j].Position, transform.position)
                        && squads[i].Units[j].Squad.TeamType == UnitTeamType.Manual)
                    {
                        SetExcitationBelong(squads[i]);
                        SetObjectVisible(false);
                        if(MiniMapController.Instance!=null)
                            MiniMapController.Instance.SetBuffKilled(gameObject.name);
                        return;
                    }
                }
            }
        }
        else
        {
            if (BattleGuideManage.Instance != null)
            {
                return;
            }
            for (int i = 0; i < spawnTiming.Count; i++)
            {
                if (spawnTiming[i].done)
                {
                    continue;
                }
                if (Timer >= spawnTiming[i].timePoint)
                {
                    spawnTiming[i].done = true;
                    // Once one timing makes the point visible, the side flag makes later overdue
                    // timings return false, but they are still marked done.
                    if (IsNeedVisible(i))
                    {
                        SetObjectVisible(true);
                        if (MiniMapController.Instance != null)
                            MiniMapController.Instance.SetBuffAvalible(gameObject.name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Switches between the main object and the disappear object, and updates both this point's
    /// availability and its side's shared flag.
    /// </summary>
    private void SetObjectVisible(bool visible)
    {
        mainObject.SetActive(visible);
        dispearAnimation.SetActive(!visible);
        AvailableStatus = visible;
        if (side == PlayerSide.Left)
        {
            s_leftVisible = visible;
        }
        else
        {
            s_rightVisible = visible;
        }
    }

    /// <summary>
    /// The roll for an index is drawn once per side and cached, so whichever point on that side
    /// reaches the index first decides for both. The roll is compared with the orientation's enum
    /// value, Top being 0 and Bottom 1. For example, a roll of 1 shows only the Bottom point.
    /// </summary>
    private bool IsNeedVisible(int index)
    {
        int roll = 0;
        if (side == PlayerSide.Left)
        {
            if (s_leftVisible)
            {
                return false;
            }
            if (s_randomLeftValue[index] == -1)
            {
                s_randomLeftValue[index] = LSRandom.Range(0, 2);
            }
            roll = s_randomLeftValue[index];
        }
        else
        {
            if (s_rightVisible)
            {
                return false;
            }
            if (s_randomRightValue[index] == -1)
            {
                s_randomRightValue[index] = LSRandom.Range(0, 2);
            }
            roll = s_randomRightValue[index];
        }

        return ((int)orientation == roll);
    }
}
