/*
 * Keeps the battle's list of squads and creates, splits, merges, selects, moves, queries and
 * removes them. Awake publishes the instance, picks a primary and a fallback movement strategy,
 * and prepares sprite batches and feedbacks. After that, LogicUpdate, RenderUpdate and
 * RenderStateUpdate drive the squads each frame and do nothing while gameplay is paused. Squads
 * join the shared list through AddSquad or FinaliseSplitSquad and leave it through CleanSquad, and
 * both paths broadcast a message so listeners can track them. Move requests go to the primary
 * strategy first and fall back to the second when it refuses. GetStateHash folds unit hashes into
 * one value for lockstep checks.
 */
using UnityEngine;
using System.Collections.Generic;
using LockStep;

public class SoldiersManager : MonoBehaviour, IStateHash
{
    [HideInInspector]
    public static SoldiersManager Instance;

    /// <summary>
    /// Navmesh area mask built from the "Default" layer in Awake; CreateInitFormation passes it to
    /// NavMesh.Raycast.
    /// </summary>
    public static int NavmeshPassableMask;

    public int SquadCount { get { return m_squads.Count; } }
    public List<Squad> Squads { get { return m_squads; } }
    public SoldierMovement Movement { get { return m_movement; } }
    /// <summary>
    /// Setting a different squad unselects the old one before selecting the new one. Assigning the
    /// current value does nothing, and null clears the selection.
    /// </summary>
    public Squad CurrentSquad
    {
        get
        {
            return m_currentSquad;
        }
        private set
        {
            if (m_currentSquad == value)
                return;
            if (m_currentSquad != null)
                m_currentSquad.UnSelect();

            m_currentSquad = value;
            if (m_currentSquad != null)
                m_currentSquad.Select();
        }
    }
    /// <summary>
    /// Gives the literal text "null" when no strategy is set, otherwise the runtime type name of
    /// the primary movement.
    /// </summary>
    public string MovementType { get { return m_movement == null ? "null" : m_movement.GetType().ToString(); } }
    public SpriteBatchInfos SpriteBatchInfos { get { return m_spriteBatchInfos; } }

    public SpriteBatchInfos SpriteBatchInfosOppo { get { return m_spriteBatchInfosOppo; } }

    /// <summary>
    /// Stays null unless InitBatchInfos found a TriVTriComLoader instance.
    /// </summary>
    public Dictionary<int, SpriteBatchInfos> SpriteBatchInfosDic { get { return m_spriteBatchDic; } }
    public bool IsDebug = false;

    public string TextureBottomLeftName;
    public string TextureBottomName;
    public string TextureBottomRightName;
    public string TextureLeftName;
    public string TextureRightName;
    public string TextureTopLeftName;
    public string TextureTopName;
    public string TextureTopRightName;

    /// <summary>
    /// Found by name the first time IsOnScreen runs, then cached.
    /// </summary>
    private GameObject m_cameraTarget;
    private GameObject m_crossPrefab;
    private GameObject m_crossRedPrefab;
    private Squad m_currentSquad;
    /// <summary>
    /// Used when the primary movement refuses a MoveSquad request, and for every move done by
    /// MergeSquads.
    /// </summary>
    private SoldierMovement m_fallbackMovement;
    private SoldierMovement m_movement;
    private Object m_prefabFlag;
    private List<Squad> m_squads;
    private SpriteBatchInfos m_spriteBatchInfos;
    private SpriteBatchInfos m_spriteBatchInfosOppo;
    private Dictionary<int,SpriteBatchInfos> m_spriteBatchDic;
    private FeedbacksManager m_feedbacksManager;

    /// <summary>
    /// Shared scratch line and point reused by MoveSquad(Squad, Vector3) to avoid allocating; each
    /// call overwrites their contents.
    /// </summary>
    private LineNormal line = new LineNormal();
    private LineNormal.LinePointNormal linePositoion = new LineNormal.LinePointNormal();

    /// <summary>
    /// Order matters here: the movement strategies and the squad list must exist before any squad
    /// is created, and InitBatchInfos needs SpriteManager.Instance to be available already.
    /// </summary>
    void Awake()
    {
        Instance = this;
        NavmeshPassableMask = GenericTool.GetNavmeshMaskFromLayer("Default");

        m_movement = new SoldierMovementEven(this);
        m_fallbackMovement = new SoldierMovementSquare(this);
        m_squads = new List<Squad>();
        LoadPrefabs();
        m_crossPrefab = Resources.Load("Cross") as GameObject;
        m_crossRedPrefab = Resources.Load("CrossRed") as GameObject;

        InitBatchInfos();
        m_feedbacksManager = new FeedbacksManager();
        m_feedbacksManager.Initialize();
        FormationsManager.Initialize();

        ScriptAssetsManager.Precache();
    }

    void Start()
    {

    }

    /// <summary>
    /// Creates the two shared soldier batches on the "Squad" layer. Only when a TriVTriComLoader
    /// instance exists does it also build one batch per faction id. Dictionary.Add throws if the
    /// faction list repeats an id.
    /// </summary>
    private void InitBatchInfos()
    {
        m_spriteBatchInfos = SpriteManager.Instance.CreateSpriteBatch("Soldiers", LayerMask.NameToLayer("Squad"));
        m_spriteBatchInfosOppo = SpriteManager.Instance.CreateSpriteBatch("SoldiersOppo", LayerMask.NameToLayer("Squad"));

        if (TriVTriComLoader.Instance != null)
        {
            m_spriteBatchDic = new Dictionary<int, SpriteBatchInfos>();
            List<int> allfactionIds = BattleDataCenter.Instance.GetAllFactionIds();
            for (int i = 0; i < allfactionIds.Count;i++)
            {
                SpriteBatchInfos batchInfo = SpriteManager.Instance.CreateSpriteBatch(allfactionIds[i], "Soldiers", LayerMask.NameToLayer("Squad"));
                m_spriteBatchDic.Add(allfactionIds[i], batchInfo);
            }
        }

    }

    /// <summary>
    /// For each non-empty squad it removes the bubble of each unit. It then stops every
    /// exSpriteAnimation found on this object and its active children.
    /// </summary>
    public void RemoveAllBubble()
    {
        for (int i = m_squads.Count - 1; i >= 0; i--)
        {
            if (m_squads[i].Count != 0)
            {
                foreach (Unit unit in m_squads[i].Units)
                {
                    m_squads[i].RemoveBubble(unit);
                }
            }
        }

        exSpriteAnimation[] paticles = GetComponentsInChildren<exSpriteAnimation>();
        foreach (exSpriteAnimation m_particle in paticles)
        {
            m_particle.Stop();
        }
    }

    /// <summary>
    /// Walks the squads from last to first, so when CleanSquad(i) removes an empty squad, the
    /// indices not yet visited stay valid. Empty squads are removed instead of updated. The
    /// feedbacks manager updates after all squads. While paused, neither squads nor feedbacks
    /// advance.
    /// </summary>
    public void LogicUpdate(float dt)
    {
        if (ClassicGameplay.Instance.GameplayPaused)
        {
            return;
        }
        for (int i = m_squads.Count - 1; i >= 0; i--)
        {
            Squad _squad = m_squads[i];
            if (_squad.Count == 0)
            {
                CleanSquad(i);
            }
            else
            {
                // When determinism logging is on, each squad update is wrapped in an opening and a
                // closing marker; the second argument is 1 on open and -1 on close.
                if (LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    LSDeterminismTester.LogLogicBehaviour("<Squad Logic Update>", 1);
                }
                m_squads[i].LogicUpdate(dt);

                if(LSDeterminismTester.NeedLogLogicBehaviour)
                {
                    LSDeterminismTester.LogLogicBehaviour("</Squad Logic Update>", -1);
                }
                
            }
        }
        m_feedbacksManager.Update();
    }

    /// <summary>
    /// Render-side update, run from last squad to first and skipped while paused.
    /// </summary>
    public void RenderUpdate()
    {
        if (ClassicGameplay.Instance.GameplayPaused)
        {
            return;
        }
        for (int i = m_squads.Count - 1; i >= 0; i--)
        {
            m_squads[i].RenderUpdate();
        }
    }

    /// <summary>
    /// Passes dt to each squad's render state update, from last squad to first, and is skipped
    /// while paused.
    /// </summary>
    public void RenderStateUpdate(float dt)
    {
        if (ClassicGameplay.Instance.GameplayPaused)
        {
            return;
        }
        for (int i = m_squads.Count - 1; i >= 0; i--)
        {
            m_squads[i].RenderStateUpdate(dt);
        }
    }

    /// <summary>
    /// Clears the cached values of every unit in every squad.
    /// </summary>
    public void ClearAllUnitsBattleStatsCache()
    {
        for(int i = 0; i < m_squads.Count; ++i)
        {
            Squad _squad = m_squads[i];
            for(int j = 0; j < _squad.Units.Count; ++j)
            {
                _squad.Units[j].ClearCacheValue();
            }
        }
    }

    /// <summary>
    /// Appends to the shared list and broadcasts MSG_BATTLE_SQUAD_ADD. Creation paths go through
    /// here so listeners learn about new squads.
    /// </summary>
    public void AddSquad(Squad squad)
    {
        m_squads.Add(squad);
        Messenger.Broadcast<Squad>("MSG_BATTLE_SQUAD_ADD", squad);
    }

    /// <summary>
    /// Places count new units in rings around otherSquad, on the side opposite its last direction.
    /// It then builds them as one squad whose formation is relative to otherSquad's centre of mass.
    /// Passing that centre as the squad position turns the offsets back into the chosen world
    /// points.
    /// </summary>
    public Squad CreateSquadOfAroundAnotherSquad(int count, int unitId, UnitTeamType team, int factionsId, Squad otherSquad)
    {
        Vector3 oppoDir = -otherSquad.LastDirection;

        // Works on a sorted copy so otherSquad's own unit order is left untouched. The comparer
        // gets the reversed last direction.
        List<Unit> units = new List<Unit>(otherSquad.Units);
        {
            UnitXZComparer comparer = new UnitXZComparer();
            comparer.Direction = oppoDir;
            units.Sort(comparer);
        }

        // A squad that never moved has no direction, so a diagonal on the XZ plane is used
        // instead, then normalised.
        if (oppoDir == Vector3.zero)
        {
            oppoDir = new Vector3(1, 0, 1);
        }

        oppoDir.Normalize();

        List<Vector3> usedPositions = new List<Vector3>();
        // Up to five passes, each one a ring one Spacing further out. With Spacing 2 the rings are
        // at 2, 4, 6, 8 and 10 from each unit.
        float radius = otherSquad.Spacing;
        int maximumLoop = 5;
        bool done = false;
        for (int repeat = 0; repeat < maximumLoop; repeat++)
        {
            for (int i = 0; i < otherSquad.Units.Count; ++i)
            {
                // Units flagged to ignore the centre of mass are not used as anchors.
                if (units[i].IgnoreCenterOfMass)
                {
                    continue;
                }
                Vector3 target = units[i].Position;
                Vector3 pos = target + oppoDir * radius;

                bool isAvailable = false;
                Vector3 posResult;
                // The PVP and TriVTri levels snap the candidate with the A* wrapper. Other levels
                // search the navmesh within 5 units, and the search adjusts pos in place.
                if (GlobalsVariables.strCurLevelName == "Level_PVP" || GlobalsVariables.strCurLevelName == "Level_TriVTri" || GlobalsVariables.strCurLevelName == "Level_PVP_old")
                {
                    isAvailable = true;
                    posResult = AstarPathWrapper.Instance.GetOneAvailablePoint(pos);
                }
                else
                {
                    isAvailable = Assets.Code.Gameplay.AI.NavMeshPathWrapper.FindOneAvailablePos(ref pos, 5.0f);
                    posResult = pos;
                }

                // Accepts the point only if it is at least 0.75 × Spacing from every unit of
                // otherSquad and from every point already chosen; the presence grid is not
                // consulted. With Spacing 2 the limit is 1.5.
                if (IsPositionAvailable(posResult, usedPositions, otherSquad, otherSquad.Spacing, false))
                {
                    usedPositions.Add(posResult);

                    if (usedPositions.Count >= count)
                    {
                        done = true;
                        break;
                    }
                }
            }
            if (done)
                break;
            radius += otherSquad.Spacing;
        }

        // Any shortfall is filled with otherSquad's own unit positions, reused in a cycle. For
        // example, count 5 with 2 points found and 2 units adds unit0, unit1, unit0. The
        // Units.Count check keeps the while loop from running forever on an empty squad.
        int leftPos = count - usedPositions.Count;
        if (leftPos > 0 && otherSquad.Units.Count > 0)
        {
            while (true)
            {
                for (int j = 0; j < otherSquad.Units.Count; ++j)
                {
                    usedPositions.Add(otherSquad.Units[j].Position);

                    leftPos--;
                    if (leftPos <= 0)
                        break;
                }
                if (leftPos <= 0)
                    break;
            }
        }

        List<Vector3> relativeUsedPositions = new List<Vector3>();
        for (int i = 0; i < usedPositions.Count; ++i)
        {
            relativeUsedPositions.Add(usedPositions[i] - otherSquad.CenterOfMass);
        }

        // The last three creation options are left at their defaults.
        return CreateASquadOfVer2(unitId:unitId, factionsId:factionsId, team:team, position:otherSquad.CenterOfMass, formation:relativeUsedPositions, alternativeIndex:1, addLeader:true, nameLeader:string.Empty);
    }

    /// <summary>
    /// Returns the first squad in list order that belongs to the faction and is player-controlled,
    /// or null.
    /// </summary>
    public Squad GetPlayerSquadByFactionsId(int factionsId)
    {
        foreach (var m_squad in m_squads)
        {
            if (m_squad.FactionsId == factionsId && m_squad.TeamType == UnitTeamType.Player)
            {
                return m_squad;
            }
        }
        return null;
    }

    /// <summary>
    /// Collects every computer-controlled squad of the faction, in list order; the list is empty
    /// when none match.
    /// </summary>
    public List<Squad> GetAISquadByFactionId(int factionId)
    {
        var m_squad = m_squads.GetEnumerator();
        List<Squad> result = new List<Squad>();
        while(m_squad.MoveNext())
        {
            if(m_squad.Current.FactionsId == factionId && m_squad.Current.TeamType == UnitTeamType.Computer)
            {
                result.Add(m_squad.Current);
            }
        }
        return result;
    }

    /// <summary>
    /// Keeps squads with a first unit, the given faction and team, and a first unit whose sub type
    /// is one of corptype. Each squad is added at most once. If no corp types are passed, the
    /// result is empty.
    /// </summary>
    public List<Squad> GetPlayerSquadByFactionsId(int factionsId, UnitTeamType teamtype, params cs.EnmCorpsType[] corptype)
    {
        List<Squad> resultArray = new List<Squad>();
        foreach (var m_squad in m_squads)
        {
            if (m_squad != null && m_squad.FirstUnit != null)
            {

                if (m_squad.FactionsId != factionsId)
                    continue;
                if (m_squad.TeamType != teamtype)
                    continue;

                for (int i = 0; i < corptype.Length; i++)
                {
                    if (m_squad.FirstUnit.PartBattleUnitInfo.UnitSubType == corptype[i])
                    {
                        resultArray.Add(m_squad);
                        break;
                    }
                }
            }

        }
        return resultArray;
    }
    /// <summary>
    /// Same filter as the player variant, except the faction must be an enemy of factionsId
    /// according to BattleDataCenter.
    /// </summary>
    public List<Squad> GetEnemySquadByFactionsId(int factionsId, UnitTeamType teamtype, params cs.EnmCorpsType[] corptype)
    {
        List<Squad> resultArray = new List<Squad>();
        foreach (var m_squad in m_squads)
        {
            if (m_squad != null && m_squad.FirstUnit != null)
            {
                if (!BattleDataCenter.Instance.IsEnemey(factionsId, m_squad.FactionsId))
                    continue;
                if (m_squad.TeamType != teamtype)
                    continue;

                for (int i = 0; i < corptype.Length; i++)
                {
                    if (m_squad.FirstUnit.PartBattleUnitInfo.UnitSubType == corptype[i])
                    {
                        resultArray.Add(m_squad);
                        break;
                    }
                }
            }

        }
        return resultArray;
    }

    /// <summary>
    /// Nearest squad of the faction by squared distance to its centre of mass, with no range limit.
    /// Squads whose first unit is missing or cannot be attacked are skipped. The result is null if
    /// none qualify.
    /// </summary>
    public Squad GetPlayerSquadByFactionsId(int factionsId, Vector3 pos)
    {
        float minRangeSq = float.MaxValue;
        Squad resultSquad = null;
        for (int i = 0; i < m_squads.Count; ++i)
        {
            Squad _squad = m_squads[i];
            if (_squad.FactionsId == factionsId)
            {
                Unit firstUnit = _squad.FirstUnit;
                if(firstUnit == null || !firstUnit.CanBeAttacked())
                {
                    continue;
                }
                float distanceSq = (pos - _squad.CenterOfMass).sqrMagnitude;
                if(distanceSq < minRangeSq)
                {
                    minRangeSq = distanceSq;
                    resultSquad = _squad;
                }
            }
        }
        return resultSquad;
    }

    /// <summary>
    /// Like the unbounded search, but starts the best distance at range squared and compares with a
    /// strict less-than. So with range 10, a squad 9 away (81 &lt; 100) qualifies and one exactly
    /// 10 away does not. Distances are converted to FInt before comparing.
    /// </summary>
    public Squad GetPlayerSquadByFactionsId(int factionsId, Vector3 pos, FInt range)
    {
        FInt rangeSq = range * range;
        FInt minRangeSq = rangeSq;
        Squad resultSquad = null;
        for (int i = 0; i < m_squads.Count; ++i)
        {
            Squad _squad = m_squads[i];
            if (_squad.FactionsId == factionsId)
            {
                Unit firstUnit = _squad.FirstUnit;
                if (firstUnit == null || !firstUnit.CanBeAttacked())
                {
                    continue;
                }
                FInt distanceSq = FInt.Create((pos - _squad.CenterOfMass).sqrMagnitude);
                if (distanceSq < minRangeSq)
                {
                    minRangeSq = distanceSq;
                    resultSquad = _squad;
                }
            }
        }
        return resultSquad;
    }

    /// <summary>
    /// Nearest attackable enemy squad of factionsId within range, using the same strict
    /// squared-range rule as the player search.
    /// </summary>
    public Squad GetEnemySquadByFactionsId(int factionsId, Vector3 pos, FInt range)
    {
        FInt rangeSq = range * range;
        FInt minRangeSq = rangeSq;
        Squad resultSquad = null;
        for (int i = 0; i < m_squads.Count; ++i)
        {
            Squad _squad = m_squads[i];
            if (BattleDataCenter.Instance.IsEnemey(_squad.FactionsId, factionsId))
            {
                Unit firstUnit = _squad.FirstUnit;
                if (firstUnit == null || !firstUnit.CanBeAttacked())
                {
                    continue;
                }
                FInt distanceSq = FInt.Create((pos - _squad.CenterOfMass).sqrMagnitude);
                if (distanceSq < minRangeSq)
                {
                    minRangeSq = distanceSq;
                    resultSquad = _squad;
                }
            }
        }
        return resultSquad;
    }

    /// <summary>
    /// Creates a squad made of one unit id, repeated for each formation offset. A null formation
    /// means a single unit at position.
    /// </summary>
    public Squad CreateASquadOfVer2(int unitId, int factionsId, UnitTeamType team, Vector3 position = default(Vector3), List<Vector3> formation = null, int alternativeIndex = 0, bool addLeader = true, string nameLeader = "", bool latePresenceBuild = false, bool noSquadCollider = false, bool displayCross = true)
    {
        if (formation == null)
            formation = new List<Vector3>() { Vector3.zero };

        List<int> unitIdArr = new List<int>();
        int i;
        for (i = 0; i < formation.Count;++i )
        {
            unitIdArr.Add(unitId);
        }

        // The last three arguments are fixed: the presence grid is built right away, the squad
        // collider is kept and crosses are shown.
        return CreateASquadOfVer3(unitIdArr, factionsId, team, position, formation, alternativeIndex, addLeader, nameLeader, false, false, true);
    }


    /// <summary>
    /// Builds one squad with a unit at position + formation[i] for each offset. unitIdArr needs at
    /// least formation.Count entries. Each unit is linked to the squad before it is initialised.
    /// The squad is registered through AddSquad, and its presence grid is built unless
    /// latePresenceBuild is set.
    /// </summary>
    public Squad CreateASquadOfVer3(List<int> unitIdArr, int factionsId, UnitTeamType team, Vector3 position, List<Vector3> formation, int alternativeIndex = 0, bool addLeader = true, string nameLeader = "", bool latePresenceBuild = false, bool noSquadCollider = false, bool displayCross = true)
    {
        Squad squad = new Squad(factionsId, team, formation.Count, noSquadCollider);

        // Visibility is checked once for the squad position, not for each unit.
        bool onScreen = IsOnScreen(position);


        for (int i = 0; i < formation.Count; ++i)
        {
            Vector3 pos = position + formation[i];

            // The controlled player's faction always gets a Cross marker. Other factions get a
            // CrossRed marker only when on screen and displayCross is true.
            if (factionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            {
                GameObject go = PoolManager.Spawn(m_crossPrefab, pos + new Vector3(0, 0.1f, 0), Quaternion.Euler(90, 0, 0));
                go.GetComponent<exSpriteAnimation>().PlayDefault();
            }
            else if (onScreen)
            {
                if (displayCross)
                {
                    GameObject go = PoolManager.Spawn(m_crossRedPrefab, pos + new Vector3(0, 0.1f, 0), Quaternion.Euler(90, 0, 0));
                    go.GetComponent<exSpriteAnimation>().PlayDefault();
                    go.GetComponent<exSpriteAnimation>().playAutomatically = true;
                }
            }

            Unit _unit = CorePlayManager.Instance.CreateOneUnit(unitIdArr[i]);

            // Only the first unit can become leader, and only if it is a Mercenary on a non-player
            // team and addLeader is set.
            if (_unit is Mercenary && i == 0  && team != UnitTeamType.Player)
            {
                if (addLeader)
                {
                    _unit.IsLeader = true;
                    squad.Leader = _unit;
                }
            }

            cs.EnmCorpsType unitSubType = (cs.EnmCorpsType)ResBinData.Instance.GetBattleUnit(unitIdArr[i]).subType;
            _unit.OriginalOffset = formation[i];
            _unit.InitializePosition(pos);
            _unit.Squad = squad;
            _unit.Initialize(unitIdArr[i]);
            _unit.Initialize();

            squad.Add(_unit);
        }

        AddSquad(squad);

        if (!latePresenceBuild)
        {
            squad.BuildPresenceGrid();
        }

        return squad;
    }

    /// <summary>
    /// Like CreateASquadOfVer2, but each offset becomes its own one-unit squad.
    /// </summary>
    public List<Squad> CreateGroupIndependentSquad(int unitId, int factionsId, UnitTeamType team, Vector3 position, List<Vector3> formation, int alternativeIndex = 0, bool addLeader = true, string nameLeader = "", bool latePresenceBuild = false, bool noSquadCollider = false, bool displayCross = true)
    {
        if (formation == null)
            formation = new List<Vector3>() { Vector3.zero };

        List<int> unitIdArr = new List<int>();
        int i;
        for (i = 0; i < formation.Count; ++i)
        {
            unitIdArr.Add(unitId);
        }

        return CreateASquadOfVer4(unitIdArr, factionsId, team, position, formation, alternativeIndex, addLeader, nameLeader, false, false, true);
    }

    /// <summary>
    /// Creates and registers a separate one-unit squad for each offset. Markers depend on the team
    /// here rather than the faction. OriginalOffset is zero because each unit is the centre of its
    /// own squad.
    /// </summary>
    public List<Squad> CreateASquadOfVer4(List<int> unitIdArr, int factionsId, UnitTeamType team, Vector3 position, List<Vector3> formation, int alternativeIndex = 0, bool addLeader = true, string nameLeader = "", bool latePresenceBuild = false, bool noSquadCollider = false, bool displayCross = true)
    {
        List<Squad> squadArr = new List<Squad>();
        bool onScreen = IsOnScreen(position);

        for (int i = 0; i < formation.Count; ++i)
        {
            Squad squad = new Squad(factionsId, team, 1, noSquadCollider);

            squadArr.Add(squad);

            Vector3 pos = position + formation[i];

            if (team == UnitTeamType.Player)
            {
                GameObject go = PoolManager.Spawn(m_crossPrefab, pos + new Vector3(0, 0.1f, 0), Quaternion.Euler(90, 0, 0));
                go.GetComponent<exSpriteAnimation>().PlayDefault();
            }
            else if (onScreen)
            {
                if (displayCross)
                {
                    GameObject go = PoolManager.Spawn(m_crossRedPrefab, pos + new Vector3(0, 0.1f, 0), Quaternion.Euler(90, 0, 0));
                    go.GetComponent<exSpriteAnimation>().PlayDefault();
                    go.GetComponent<exSpriteAnimation>().playAutomatically = true;
                }
            }

            Unit _unit = CorePlayManager.Instance.CreateOneUnit(unitIdArr[i]);

            cs.EnmCorpsType unitSubType = (cs.EnmCorpsType)ResBinData.Instance.GetBattleUnit(unitIdArr[i]).subType;

            if (_unit is Mercenary && i == 0 && team != UnitTeamType.Player)
            {
                if (addLeader)
                {
                    _unit.IsLeader = true;
                    squad.Leader = _unit;
                }
            }
            _unit.OriginalOffset = Vector3.zero;
            _unit.InitializePosition(pos);
            _unit.Squad = squad;
            _unit.Initialize(unitIdArr[i]);
            _unit.Initialize();

            squad.Add(_unit);

            AddSquad(squad);

            if (!latePresenceBuild)
            {
                squad.BuildPresenceGrid();
            }
        }
        return squadArr;
    }

    /// <summary>
    /// Returns offsets relative to position that spread the given formation slots onto reachable
    /// ground. Up to five passes try each slot pushed 0, 1, 2, 3, then 4 units along eight
    /// directions, 45 degrees apart around Y, starting at +X.
    /// </summary>
    public List<Vector3> CreateInitFormation(List<Vector3> initFormation,Vector3 position)
    {
        int limitCount = initFormation.Count;
        Vector3 dir = new Vector3(1, 0, 0);
        Vector3[] dirArr = new Vector3[8];
        int i;
        for (i = 0; i < dirArr.Length; i++)
        {
            dirArr[i] = Quaternion.Euler(0, 45 * i, 0) * dir;
        }

        List<Vector3> usedPositions = new List<Vector3>();

        int Faroffset = 0;
        bool done = false;

        NavMeshHit hitNavmesh;

        for (int repeat = 0, maximumLoop = 5; repeat < maximumLoop; repeat++)
        {
            for (int j = 0; j < dirArr.Length; j++)
            {
                Vector3 _dirTmpArr = dirArr[j];
                for (int i2 = 0; i2 < initFormation.Count; ++i2)
                {
                    Vector3 from = initFormation[i2] + position;
                    // On the first pass Faroffset is 0, so every direction tests the slot itself.
                    // Slots that are already at least 1.5 apart are all accepted unchanged in that
                    // pass.
                    Vector3 pos = from + _dirTmpArr * Faroffset * 1f;

                    // NavMesh.Raycast returns true when the passable area ends between the slot
                    // and the candidate, and such candidates are rejected.
                    bool hasCollider = NavMesh.Raycast(from, pos, out hitNavmesh, NavmeshPassableMask);
                    // The minimum spacing is 0.75 × 2 = 1.5 from earlier picks, and the presence
                    // grid is not checked. Slots 1 apart therefore keep only the first slot until
                    // a later pass pushes the others away.
                    if (IsPositionAvailable(pos, usedPositions, 2.0f, false) && !hasCollider)
                    {
                        usedPositions.Add(pos);

                        if (usedPositions.Count >= limitCount)
                        {
                            done = true;
                            break;
                        }
                    }
                    if (done)
                        break;
                }
                if (done)
                    break;
            }

            if (done)
                break;
            Faroffset++;
        }


        // Slots still unplaced after five passes fall back to position itself, which is a zero
        // offset, and a warning is logged.
        int leftPos = limitCount - usedPositions.Count;
        if (leftPos > 0)
        {
            Logger.LogWarning("Can't set all positions in regular process. There still " + leftPos + " left");
            for (i = 0; i < leftPos; ++i)
            {
                usedPositions.Add(position);
            }
        }

        List<Vector3> relativeUsedPositions = new List<Vector3>();
        for (int i2 = 0; i2 < usedPositions.Count; ++i2)
        {
            relativeUsedPositions.Add(usedPositions[i2] - position);
        }

        return relativeUsedPositions;
    }

    /// <summary>
    /// Compares horizontal distance from the camera target with twice the orthographic size. With
    /// size 10, points within 20 units on the XZ plane count as on screen.
    /// </summary>
    private bool IsOnScreen(Vector3 position)
    {
        if (m_cameraTarget == null)
            m_cameraTarget = GameObject.Find("TargetCamera");

        Vector3 vectorZoom = position - m_cameraTarget.transform.position;
        vectorZoom.y = 0;
        return vectorZoom.magnitude < Camera.main.orthographicSize * 2.0f;
    }

    /// <summary>
    /// Moves up to half of the squad into a new squad, chosen by which side of the line's first
    /// normal each unit lies on. Each candidate pairs a unit index with the dot product of its
    /// offset from the centre of mass and that normal. otherSquad stays null if the squad is null
    /// or no unit qualifies.
    /// </summary>
    public void SplitSquadHalf(Squad squad, LineNormal line, out Squad otherSquad)
    {
        otherSquad = null;
        if (squad == null)
            return;
        Squad newSquad = new Squad(squad.FactionsId, squad.TeamType);
        

        int numberToSplit = squad.Count / 2;
        List<SplitCandidate> candidates = new List<SplitCandidate>();
        {
            int i = squad.Count;
            while(--i >= 0)
            {
                Vector3 position = squad[i].Position - squad.CenterOfMass;
                Vector3 normal = line.GetPoint(0).Normal;
                candidates.Add(new SplitCandidate(i, Vector3.Dot(position, normal)));
            }
        }
        candidates.Sort();
        List<int> indiciesToRemove = new List<int>();
        {
            int i = candidates.Count;
            while (--i >= 0 )
            {
                // Only units on the positive side of the line's first normal move to the new
                // squad, and at least one unit always stays behind. Because the loop breaks once
                // numberToSplit reaches zero, at most Count / 2 units can move, for
                // example 3 from a squad of 6.
                if (squad.Count > 1 && candidates[i].m_matchingFactor > 0.0f)
                {
                    Unit unit = squad[candidates[i].m_id];
                    newSquad.Add(unit);
                    indiciesToRemove.Add(candidates[i].m_id);
                    numberToSplit--;
                    if (numberToSplit <= 0)
                        break;
                }
            }
        }
        // Indices are sorted and then removed from highest to lowest, so each removal leaves the
        // indices still to remove valid.
        indiciesToRemove.Sort();

        {
            int i = indiciesToRemove.Count;
            while (--i >= 0)
            {
                squad.RemoveAt(indiciesToRemove[i]);
            }
        }

        // When nothing moved, the empty new squad is destroyed without ever being registered.
        if (newSquad.Count == 0)
        {
            newSquad.OnDestroy();
            return;
        }
        FinaliseSplitSquad(newSquad, squad, out otherSquad);
    }

    /// <summary>
    /// Registers the split-off squad at the front of the list, broadcasts it and builds its
    /// presence grid. An emptied original is removed and the new squad selected. Otherwise the
    /// smaller new squad is selected and otherSquad is the original. When the new squad is at least
    /// as large, as in a 3/3 split of 6, otherSquad is the new squad and the selection is
    /// unchanged.
    /// </summary>
    public void FinaliseSplitSquad(Squad newList, Squad squad, out Squad otherSquad)
    {
        otherSquad = null;
        m_squads.Insert(0, newList);
        Messenger.Broadcast<Squad>("MSG_BATTLE_SQUAD_ADD", newList);

        newList.BuildPresenceGrid();
        if (squad.Count == 0)
        {
            CleanSquad(squad);
            CurrentSquad = newList;
        }
        else
        {
            squad.BuildPresenceGrid();
            if (newList.Count < squad.Count)
            {
                otherSquad = squad;
                CurrentSquad = newList;
            }
            else
            {
                otherSquad = newList;
            }
        }
    }

    /// <summary>
    /// Moves every unit of squadToAdd into mergeInto and removes squadToAdd. The call is refused
    /// when both are the same squad or either one has selection disabled.
    /// </summary>
    internal void MergeSquads(Squad squadToAdd, Squad mergeInto, bool move = true)
    {
        if (squadToAdd == mergeInto || squadToAdd.DisableSelection || mergeInto.DisableSelection)
        {
            Logger.LogError("Same squad !!!");
            return;
        }

        // A single-point line at mergeInto's centre, captured before the new units are added, is
        // the regroup target for the fallback movement.
        LineNormal mergeIntoNormal = new LineNormal();
        LineNormal.LinePointNormal linePoint = new LineNormal.LinePointNormal();
        linePoint.Position = mergeInto.CenterOfMass;
        mergeIntoNormal.AddPoint(linePoint);

        mergeInto.AddRange(squadToAdd.Units);
        CleanSquad(squadToAdd);

        // Merge won't call movement Behavior
        if (move)
        {
            m_fallbackMovement.MoveGroup(mergeInto, mergeIntoNormal);
        }
        else
        {
            // We need to build the presence grid if we didn't move
            mergeInto.BuildPresenceGrid();
        }
        // Select is called on the squad directly, not through CurrentSquad, so m_currentSquad is
        // not changed here.
        if (mergeInto.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            mergeInto.Select();
        }
    }

    /// <summary>
    /// A squad that is not in the list clears the selection instead of being selected.
    /// </summary>
    internal void SelectSquad(Squad squad)
    {
        if (!m_squads.Contains(squad))
        {
            CurrentSquad = null;
            Logger.Log("Unknow group !");
            return;
        }
        CurrentSquad = squad;
    }

    /// <summary>
    /// Picks the selectable squad with the smallest ClosestDistanceAroundSq to pos. If none is
    /// found it returns null and bestDistanceSq stays at float.MaxValue.
    /// </summary>
    public Squad ClosestSquadAtPosition(Vector3 pos, UnitTeamType team, out float bestDistanceSq)
    {
        bestDistanceSq = float.MaxValue;
        Squad resultSquad = null;
        for (int i = 0; i < m_squads.Count; ++i)
        {
            Squad _squad = m_squads[i];
            if (_squad.DisableSelection)
                continue;
            float distanceSq = _squad.ClosestDistanceAroundSq(pos);
            if (distanceSq < bestDistanceSq)
            {
                resultSquad = _squad;
                bestDistanceSq = distanceSq;
            }
        }

        return resultSquad;
    }

    public void StopCurrentSquad()
    {
        if (m_currentSquad != null)
            m_currentSquad.Stop();
    }

    /// <summary>
    /// Unthrottled version: it always clears the presence grid, resets the move timer and reissues
    /// the move.
    /// </summary>
    public bool MoveNonOptimisedSquadCurrentFormation(Squad squad, Vector3 destination)
    {
        if (squad == null)
            return false;
        squad.ClearPresenceGrid();
        squad.MoveTimer = 0.0f;
        m_movement.MoveGroupCurrentFormation(squad, destination);
        squad.LastDestination = destination;
        return true;
    }

    /// <summary>
    /// Throttled: a new order goes out only if the destination moved more than 5 units or MoveTimer
    /// reached 0.5. For example, last (0,0,0), new (3,0,0) and timer 0.2 returns false without
    /// moving.
    /// </summary>
    public bool MoveSquadCurrentFormation(Squad squad, Vector3 destination)
    {
        if (squad == null)
            return false;
        if (Vector3.Distance(squad.LastDestination, destination) > 5 || squad.MoveTimer >= 0.5f)
        {
            squad.ClearPresenceGrid();
            squad.MoveTimer = 0.0f;
            m_movement.MoveGroupCurrentFormation(squad, destination);
            squad.LastDestination = destination;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Same throttle with a shorter window: the timer must exceed 0.25, or the destination must
    /// move more than 5 units.
    /// </summary>
    public bool MoveSquadLastFormation(Squad squad, Vector3 destination)
    {
        if (squad == null)
            return false;

        if (Vector3.Distance(squad.LastDestination, destination) > 5 || squad.MoveTimer > 0.25f)
        {
            squad.ClearPresenceGrid();
            squad.MoveTimer = 0.0f;
            m_movement.MoveGroupLastFormation(squad, destination);
            squad.LastDestination = destination;
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Wraps one point in the shared scratch line, replacing what it held before.
    /// </summary>
    public void MoveSquad(Squad squad, Vector3 pos)
    {
        line.Clear();
        linePositoion.Position = pos;
        line.AddPoint(linePositoion);
        MoveSquad(squad, line);
    }

    /// <summary>
    /// Returns without effect for a null or empty squad, or for a missing or empty line. The
    /// presence grid is cleared first, because the movement strategies are expected to rebuild it.
    /// </summary>
    public void MoveSquad(Squad squad, LineNormal line, bool checkLinked = false) 
    {
        if (squad == null  || squad.Count <= 0 || line == null || line.PointCount < 1)
            return;

        squad.ClearPresenceGrid();
        if (m_movement.MoveGroup(squad, line))
            return;

        // The primary strategy refused, so the squad stops and the fallback gets a line with a
        // facing normal set on its first point.
        squad.Stop();
         
        LineNormal.LinePointNormal ep = line.GetPoint(0);

        // With one point, the normal runs from the centre of mass to it, so centre (0,0,0) and
        // target (10,0,0) give (1,0,0) once normalised. With more points, it runs from the first
        // point to the last.
        if (line.PointCount == 1)
            ep.Normal = ep.Position - squad.CenterOfMass;
        else
            ep.Normal = line.GetPoint(line.PointCount - 1).Position - ep.Position;


        ep.Normal.Normalize();
        // If the fallback also fails, the current selection is stopped and this squad's grid,
        // cleared above, is rebuilt in place.
        if (!m_fallbackMovement.MoveGroup(squad, line))
        {
            StopCurrentSquad();
            squad.BuildPresenceGrid();
        }
    }

    /// <summary>
    /// Asks the primary strategy whether the line works for the current selection.
    /// </summary>
    internal bool CouldUse(LineNormal line)
    {
        return Movement.CouldUse(CurrentSquad, line);
    }

    /// <summary>
    /// A position counts as free only if every squad reports it free.
    /// </summary>
    internal bool IsPositionFree(Vector3 pos)
    {
        for (int i = 0; i < m_squads.Count; ++i)
        {
            if (!m_squads[i].IsPositionFree(pos))
                return false;
        }
        return true;
    }

    /// <summary>
    /// Also rejects points closer than 0.75 × radius to any unit of squadToTest before applying the
    /// used-position and presence checks.
    /// </summary>
    protected bool IsPositionAvailable(Vector3 position, List<Vector3> usedPositions, Squad squadToTest, float radius, bool checkPresence = true)
    {
        for (int i = 0; i < squadToTest.Units.Count; ++i)
        {
            if (Vector3.SqrMagnitude(position - squadToTest.Units[i].Position) < ((radius * 0.75f) * (radius * 0.75f)))
                return false;
        }

        return IsPositionAvailable(position, usedPositions, radius, checkPresence);
    }

    /// <summary>
    /// Uses squared distances against (0.75 × radius)². With radius 2 the limit is 2.25, so a point
    /// 1.4 from a used one (1.96) is rejected. A null list skips that check, and checkPresence
    /// false skips IsPositionFree.
    /// </summary>
    protected bool IsPositionAvailable(Vector3 position, List<Vector3> usedPositions, float radius, bool checkPresence = true)
    {
        if (usedPositions != null)
        {
            for (int i = 0; i < usedPositions.Count; ++i)
            {
                if (Vector3.SqrMagnitude(usedPositions[i] - position) < ((radius * 0.75f) * (radius * 0.75f)))
                    return false;
            }
        }

        return !checkPresence || IsPositionFree(position);
    }

    /// <summary>
    /// Null-safe wrapper over CleanSquad.
    /// </summary>
    internal void RemoveSquad(Squad squad)
    {
        if (squad != null)
        {
            CleanSquad(squad);
        }
    }

    /// <summary>
    /// Removes by reference, then broadcasts MSG_BATTLE_SQUAD_REMOVE and destroys the squad. The
    /// broadcast and the destroy happen even if the squad was not in the list.
    /// </summary>
    public void CleanSquad(Squad squad)
    {
        m_squads.Remove(squad);
        Messenger.Broadcast<Squad>("MSG_BATTLE_SQUAD_REMOVE", squad);
        squad.OnDestroy();
    }

    /// <summary>
    /// Index form used by LogicUpdate's reverse loop, which avoids searching the list.
    /// </summary>
    void CleanSquad(int index)
    {
        Squad squad = m_squads[index];
        m_squads.RemoveAt(index);
        Messenger.Broadcast<Squad>("MSG_BATTLE_SQUAD_REMOVE", squad);
        squad.OnDestroy();
    }

    #region resources

    #region load/unload

    public void LoadPrefabs()
    {
    }

    #endregion


    #endregion

    /// <summary>
    /// Forwards to the feedbacks manager created in Awake.
    /// </summary>
    public void AddDeadMark(Vector3 position, float size, bool lead, Color color, float splashTimer)
    {
        m_feedbacksManager.AddDeadMark(position, size, lead, color, splashTimer);
    }


    /////////////////////////////////////////////////////NetWork

    public int GetStateHash()
    {
        // XOR is order-independent, so the result does not depend on squad or unit order. An empty
        // battle returns the starting constant.
        int hash = 2058005162;
        foreach (Squad _squad in m_squads)
        {
            foreach (Unit unit in _squad.Units)
            {
                hash ^= unit.GetStateHash();
            }
        }
        return hash;
    }

    /// <summary>
    /// Logs each unit's type, index and hash, but only when determinism logging is on. Plain
    /// soldier types are left out.
    /// </summary>
    public void PrintDetailedHash()
    {
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            foreach (Squad _squad in m_squads)
            {
                foreach (Unit unit in _squad.Units)
                {
                    cs.EnmCorpsType corpstype = unit.PartBattleUnitInfo.UnitSubType;
                    if (corpstype == cs.EnmCorpsType.SOLDIER || corpstype == cs.EnmCorpsType.MERCENARY_VERSION1_SOLDIER)
                    {
                        continue;
                    }
                    LSDeterminismTester.LogLogicBehaviour("Type:" + corpstype + " Index:" + unit.Index + " Hash:" + unit.GetStateHash(), 0);
                }
            }
        }
    }

}
