/*
 * Spawns computer-controlled soldier squads in PVP battles on a timer driven by the
 * MSG_COREPLAY_LOGIC_UPDATE message. The controller waits in a prepare phase until the configured
 * start delay has passed, spawns from both sides at once, and then spawns from each side every
 * SpawnTimeGap seconds. Each wave mirrors the four anchor objects so squads leave one side and
 * march to the other, takes its faction from whichever battle loader is present, builds a soldier
 * type list from the formation and MixInfo overrides, and attaches an AI behavior script.
 * Formation, soldier type and mix settings are read at every wave, so changes made through the
 * setters apply from the next wave.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnController : MonoBehaviour
{
    /// <summary>
    /// Chooses which AI behavior scripts spawned squads receive; it is independent of the loader
    /// used to pick factions.
    /// </summary>
    public enum PVPType
    {
        OneVOne = 0,
        TriVTri,
    }

    public PVPType CUR_PVP_TYPE = PVPType.OneVOne;

    /// <summary>
    /// The side a wave starts from; the opposite side's anchors become its destination.
    /// </summary>
    private enum SpawnPoisition
    {
        LEFT = 0,
        RIGHT = 1,
    }

    private enum SpawnPhase
    {
        PREPARE = 0,
        SPAWNING = 1,
    }

    /// <summary>
    /// Seconds accumulated since each side's last wave. Both start at zero together, so the two
    /// sides stay in step.
    /// </summary>
    private float leftTimer = 0;
    private float rightTimer = 0;
    private float startDelayTimer = 0;

    /// <summary>
    /// Seconds between waves on each side. It is read from the PVP table in Awake and can be
    /// replaced through SetSpawnTimeGap.
    /// </summary>
    private float SpawnTimeGap = 0;
    private string FormationType;
    private string MixInfo;
    private int SoldierType;

    public GameObject Left;
    public GameObject LeftUp;
    public GameObject Right;
    public GameObject RightUp;

    /// <summary>
    /// Buff points searched by GetBuffPoint and initialised by InitialiseBuffFactionId.
    /// </summary>
    public List<ExcitationPoint> ExPoints;

    SpawnPhase phase = SpawnPhase.PREPARE;

    /// <summary>
    /// Assigned in Awake, so other code reaches the controller that woke last.
    /// </summary>
    public static SpawnController Instance;
	
	
	/// <summary>
	/// Returns the position of the first point, in list order, whose faction matches and that
	/// reports itself available. Vector3.zero means no such point was found, and callers cannot
	/// tell this apart from a point placed at the origin.
	/// </summary>
	public Vector3 GetBuffPoint(int factionId)
    {  
        for(int i = 0 ; i < ExPoints.Count; i++)
        {
            if(ExPoints[i].factionId == factionId && ExPoints[i].IsAvailable())
            {
                return ExPoints[i].gameObject.transform.position;
            }
        }

        return Vector3.zero; 
    }
	
	public void InitialiseBuffFactionId()
    {  
        for(int i = 0 ; i < ExPoints.Count; i++)
        {
             ExPoints[i].Initialise();
        }
    }


    /// <summary>
    /// Resets the phase and timers and registers for the logic tick. The table value must parse as
    /// an integer or int.Parse throws here: "3" works but "3.5" does not.
    /// </summary>
    void Awake()
    {
        phase = SpawnPhase.PREPARE;
        leftTimer = 0;
        rightTimer = 0;
        startDelayTimer = 0;
        Instance = this;

        string timeGapStr = ResBinData.Instance.GetPVPDictionary("SpawnTimeGap");
        SpawnTimeGap = int.Parse(timeGapStr);

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
    }

    /// <summary>
    /// Unregisters the same handler that Awake added, so the messenger stops calling a destroyed
    /// component.
    /// </summary>
    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", onMSG_COREPLAY_LOGIC_UPDATE);
    }

    public void SetSpawnTimeGap(float value)
    {
        SpawnTimeGap = value;
    }

    public void SetSpawnSoldierFormation(string type)
    {
        FormationType = type;
    }

    public void SetSpawnSoldierType(int type)
    {
        SoldierType = type;
    }


    public void SetSpawnSoldierMixInfo(string mixinfo)
    {
        MixInfo = mixinfo;
    }

    public string GetSpawnSoldierFormation()
    {
        return FormationType;
    }

    public int GetSpawnSoldierType()
    {
        return SoldierType;
    }

    public string GetSpawnSoldierMixInfo()
    {
        return MixInfo;
    }

    /// <summary>
    /// Advances spawn timing by the tick's deltaTime. While a battle guide instance exists the
    /// method returns at once, so neither the start delay nor the side timers move.
    /// </summary>
    void onMSG_COREPLAY_LOGIC_UPDATE(float deltaTime)
    {
        if (BattleGuideManage.Instance != null)
        {
            return;
        }

        if (phase == SpawnPhase.PREPARE)
        {
            startDelayTimer += deltaTime;

            // The start delay is reread and parsed on every tick of the prepare phase. With a
            // value of 5 and ticks of 0.1 seconds, the delay is reached after about fifty ticks;
            // the delay timer then resets and both sides spawn.
            string startSpawnTimeStr = ResBinData.Instance.GetPVPDictionary("StartSpawnTime");
            int StartSpawnTimeGap = int.Parse(startSpawnTimeStr);

            if (startDelayTimer >= StartSpawnTimeGap)
            {
                startDelayTimer = 0;

                phase = SpawnPhase.SPAWNING;

                spawnaction(SpawnPoisition.LEFT);
                spawnaction(SpawnPoisition.RIGHT);
            }
        }
        else if (phase == SpawnPhase.SPAWNING)
        {
            // Timers are reset to zero rather than reduced by the gap, so any overshoot is
            // dropped. With a gap of 3, a timer at 3.05 spawns a wave and restarts at 0, not at
            // 0.05.
            leftTimer += deltaTime;
            rightTimer += deltaTime;

            if (leftTimer >= SpawnTimeGap)
            {
                leftTimer = 0;
                spawnaction(SpawnPoisition.LEFT);
            }

            if (rightTimer >= SpawnTimeGap)
            {
                rightTimer = 0;
                spawnaction(SpawnPoisition.RIGHT);
            }
        }
    }


    /// <summary>
    /// Builds one wave from the given side: two squads, one at the lower anchor and one at the
    /// upper anchor, each sent to the matching anchor on the opposite side.
    /// </summary>
    void spawnaction(SpawnPoisition pos)
    {

        Vector3 leftPosition = Vector3.zero;
        Vector3 rightPosition = Vector3.zero;
        Vector3 leftUpPosition = Vector3.zero;
        Vector3 rightUpPosition = Vector3.zero;

        // A wave requested while the game is not in the playing state is skipped rather than
        // delayed, because the caller has already reset that side's timer.
        if (ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
            return;

#region set soldier all pos
        // The four locals are named from the spawning side's view: left is where squads appear and
        // right is where they go. A right-side wave swaps the anchors, so Right becomes its start
        // and Left its destination.
        if (pos == SpawnPoisition.LEFT)
        {
            leftPosition = Left.gameObject.transform.position;
            rightPosition = Right.gameObject.transform.position;
            leftUpPosition = LeftUp.gameObject.transform.position;
            rightUpPosition = RightUp.gameObject.transform.position;
        }
        else if (pos == SpawnPoisition.RIGHT)
        {
            leftPosition = Right.gameObject.transform.position;
            rightPosition = Left.gameObject.transform.position;
            leftUpPosition = RightUp.gameObject.transform.position;
            rightUpPosition = LeftUp.gameObject.transform.position;
        }
 #endregion
        
        // In a one-versus-one battle, a wave from the controlled player's own side takes that
        // player's faction, and a wave from the other side takes one of the enemy ids. The
        // three-versus-three loader uses the fixed ids 101 and 102. With neither loader present,
        // the error is logged and the wave continues with faction 0.
        int enemy_faction_id = 0;
        if (PVPComLoader.Instance != null)
        {
            if (pos == SpawnPoisition.LEFT)
            {
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Left)
                {
                    enemy_faction_id = BattleDataCenter.Instance.CtrledPlayerFactionId;
                }
                else
                {
                    enemy_faction_id = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
                }
            }
            else
            {
                if (PVPComLoader.CtrledPlayerSide == PlayerSide.Right)
                {
                    enemy_faction_id = BattleDataCenter.Instance.CtrledPlayerFactionId;
                }
                else
                {
                    enemy_faction_id = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
                }
            }
        }
        else if (TriVTriComLoader.Instance != null)
        {
            if (pos == SpawnPoisition.LEFT)
            {
                enemy_faction_id = 101;
            }
            else
            {
                enemy_faction_id = 102;
            }
        }
        else
        {
            Logger.LogError("Wrong!");
        }

#region set formation and soldiertype
        // Line mode 1 creates a single squad per anchor with CreateASquadOfVer3. Any other value
        // falls through to CreateASquadOfVer4, which returns a list of squads.
        string strLineMode = ResBinData.Instance.GetPVPDictionary("SoldierLineMode");
        int linemode = int.Parse(strLineMode);

        List<int> soldiertypes = new List<int>();

        List<Vector3> formation = FormationsManager.GetFormation(FormationType, Vector3.forward, false);

        // A null formation stops the wave. An empty one is logged but the wave continues, with
        // empty type lists.
        if (formation == null || formation.Count == 0)
        {
            Logger.LogError("formation error");
            if (formation == null)
            {
                return;
            }
        }

        int normalsoldiertype = SoldierType;

        if (linemode == 1)
        {

            for (int i = 0; i < formation.Count; i++)
            {
                soldiertypes.Add(normalsoldiertype);
            }


            // MixInfo is a semicolon-separated list of index:soldierId pairs that replace entries
            // of the default type. With six formation slots, default type 7 and "0:12;3:15", the
            // list becomes 12, 7, 7, 15, 7, 7. Any of the following logs an error and cancels the
            // whole wave: a pair without exactly one colon, the empty piece left by a trailing
            // semicolon, or an index past the end of the list.
            string mixstr = MixInfo;

            if(!string.IsNullOrEmpty(mixstr))
            {
                string[] mixarray = mixstr.Split(';');
                if(mixarray.Length < 1)
                {
                    Logger.LogError("spawnaction specialunitposandId is error ");
                    return;
                }
                for(int mm = 0 ; mm < mixarray.Length ; mm++)
                {
                    string[] specialunit = mixarray[mm].Split(':');
                    if(specialunit.Length != 2)
                    {
                        Logger.LogError("spawnaction specialunitposandId is error ");
                        return;
                    }
                    int unitPosindex = int.Parse(specialunit[0]);
                    int unitId = int.Parse(specialunit[1]);
                    if(unitPosindex >= soldiertypes.Count)
                    {
                        Logger.LogError("spawnaction specialunitposandId is error ");
                        return;
                    }
                    soldiertypes[unitPosindex] = unitId;
                }
            }


            // Both squads share the same type list and faction; only their start anchor differs.
            Squad squad1 = SoldiersManager.Instance.CreateASquadOfVer3(soldiertypes, enemy_faction_id, UnitTeamType.Computer
                                                            , leftPosition, formation, 0, false, string.Empty, false, false, true);
            Squad squad2 = SoldiersManager.Instance.CreateASquadOfVer3(soldiertypes, enemy_faction_id, UnitTeamType.Computer
                                                            , leftUpPosition, formation, 0, false, string.Empty, false, false, true);

            SoldiersManager.Instance.MoveSquadLastFormation(squad1, rightPosition);
            SoldiersManager.Instance.MoveSquadLastFormation(squad2, rightUpPosition);


            // The three-versus-three mode gives the lower and upper squads separate scripts, while
            // every other mode gives both squads the same one. Each squad receives its own copy of
            // every node. The patrol flags, destination and spawn point are set inside the node
            // loop, so a script with no actions leaves them unset.
            if(CUR_PVP_TYPE == PVPType.TriVTri)
            {
                ScriptAsset ScriptAI1 = ScriptAssetsManager.GetScript("SoldierAITVT");
                ScriptAsset ScriptAI2 = ScriptAssetsManager.GetScript("SoldierAITVTUp");
                
                for (int i = 0; i < ScriptAI1.Actions.Count; i++)
                {
                    BehaviorNode node = ScriptAI1.Actions[i];
                    squad1.AddBehaviorNode(node.Copy(), 0.2f);
                    squad1.IsPatrol = true;
                    squad1.IsPursuit = true;
                    squad1.PatrolDestination = rightPosition;
                    squad1.SpawnPoint = leftPosition;
                }

                for (int i = 0; i < ScriptAI2.Actions.Count; i++)
                {
                    BehaviorNode node = ScriptAI2.Actions[i];
                    squad2.AddBehaviorNode(node.Copy(), 0.2f);
                    squad2.IsPatrol = true;
                    squad2.IsPursuit = true;
                    squad2.PatrolDestination = rightUpPosition;
                    squad2.SpawnPoint = leftUpPosition;
                }
            }
            else
            {
                ScriptAsset ScriptAISet = ScriptAssetsManager.GetScript("SoldierAIPVP");
                foreach (BehaviorNode node in ScriptAISet.Actions)
                {
                    squad1.AddBehaviorNode(node.Copy(), 0.2f);
                    squad1.IsPatrol = true;
                    squad1.IsPursuit = true;
                    squad1.PatrolDestination = rightPosition;
                    squad1.SpawnPoint = leftPosition;

                    squad2.AddBehaviorNode(node.Copy(), 0.2f);
                    squad2.IsPatrol = true;
                    squad2.IsPursuit = true;
                    squad2.PatrolDestination = rightUpPosition;
                    squad2.SpawnPoint = leftUpPosition;
                }
            }

            // Returning here keeps the list-based path below from spawning a second wave.
            return;
        }
#endregion

        // Uses the same type list and MixInfo rules as the line mode 1 path.
        for (int i = 0; i < formation.Count; i++)
        {
            soldiertypes.Add(normalsoldiertype);
        }


        string mixstr2 = MixInfo;

        if(!string.IsNullOrEmpty(mixstr2))
        {
            string[] mixarray = mixstr2.Split(';');
            if(mixarray.Length < 1)
            {
                Logger.LogError("spawnaction specialunitposandId is error ");
                return;
            }
            for(int mm = 0 ; mm < mixarray.Length ; mm++)
            {
                string[] specialunit = mixarray[mm].Split(':');
                if(specialunit.Length != 2)
                {
                    Logger.LogError("spawnaction specialunitposandId is error ");
                    return;
                }
                int unitPosindex = int.Parse(specialunit[0]);
                int unitId = int.Parse(specialunit[1]);
                if(unitPosindex >= soldiertypes.Count)
                {
                    Logger.LogError("spawnaction specialunitposandId is error ");
                    return;
                }
                soldiertypes[unitPosindex] = unitId;
            }
        }


        // Each call may return several squads, and every one of them is moved to the destination
        // anchor before its AI nodes are added.
        List<Squad> squads1 = SoldiersManager.Instance.CreateASquadOfVer4(soldiertypes, enemy_faction_id, UnitTeamType.Computer
                                                       , leftPosition, formation, 0, false, string.Empty, false, false, true);
        List<Squad> squads2 = SoldiersManager.Instance.CreateASquadOfVer4(soldiertypes, enemy_faction_id, UnitTeamType.Computer
                                                       , leftUpPosition, formation, 0, false, string.Empty, false, false, true);

        if (CUR_PVP_TYPE == PVPType.TriVTri)
        {
            ScriptAsset ScriptAI1 = ScriptAssetsManager.GetScript("SoldierAITVT");
            ScriptAsset ScriptAI2 = ScriptAssetsManager.GetScript("SoldierAITVTUp");

            for (int a = 0; a < squads1.Count; a++)
            {
                SoldiersManager.Instance.MoveSquadLastFormation(squads1[a], rightPosition);

                for (int i = 0; i < ScriptAI1.Actions.Count; i++)
                {
                    BehaviorNode node = ScriptAI1.Actions[i];
                    squads1[a].AddBehaviorNode(node.Copy(), 0.2f);
                    squads1[a].IsPatrol = true;
                    squads1[a].IsPursuit = true;
                    squads1[a].PatrolDestination = rightPosition;
                    squads1[a].SpawnPoint = leftPosition;
                }
            }

            for (int a = 0; a < squads2.Count; a++)
            {
                SoldiersManager.Instance.MoveSquadLastFormation(squads2[a], rightUpPosition);

                for (int i = 0; i < ScriptAI2.Actions.Count; i++)
                {
                    BehaviorNode node = ScriptAI2.Actions[i];
                    squads2[a].AddBehaviorNode(node.Copy(), 0.2f);
                    squads2[a].IsPatrol = true;
                    squads2[a].IsPursuit = true;
                    squads2[a].PatrolDestination = rightUpPosition;
                    squads2[a].SpawnPoint = leftUpPosition;
                }
            }
        }
        else
        {
            // One script is looked up per wave, and its nodes are copied onto every squad from
            // both anchors.
            ScriptAsset ScriptAISet = ScriptAssetsManager.GetScript("SoldierAIPVP");

            for (int a = 0; a < squads1.Count; a++)
            {
                SoldiersManager.Instance.MoveSquadLastFormation(squads1[a], rightPosition);
                foreach (BehaviorNode node in ScriptAISet.Actions)
                {
                    squads1[a].AddBehaviorNode(node.Copy(), 0.2f);
                    squads1[a].IsPatrol = true;
                    squads1[a].IsPursuit = true;
                    squads1[a].PatrolDestination = rightPosition;
                    squads1[a].SpawnPoint = leftPosition;
                }
            }

            for (int a = 0; a < squads2.Count; a++)
            {
                SoldiersManager.Instance.MoveSquadLastFormation(squads2[a], rightUpPosition);
                foreach (BehaviorNode node in ScriptAISet.Actions)
                {
                    squads2[a].AddBehaviorNode(node.Copy(), 0.2f);
                    squads2[a].IsPatrol = true;
                    squads2[a].IsPursuit = true;
                    squads2[a].PatrolDestination = rightUpPosition;
                    squads2[a].SpawnPoint = leftUpPosition;
                }
            }
        }
    }
}
