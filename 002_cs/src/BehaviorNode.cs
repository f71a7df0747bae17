/*
 * Defines the abstract base every behavior-tree node derives from. It registers the concrete node
 * types with XmlSerializer through XmlInclude, so lists typed as BehaviorNode can be written and
 * read back as their real subclasses. Update hands the tick to the subclass's UpdateInternal and
 * stores the result in CurrentState, where parents and actions can read it. Copy builds a
 * duplicate through CopyInternal, initializes it and carries over the editor position and Guid.
 * The static CurrentOwner is shared by all nodes and is assigned by BehaviorTree.Update before
 * each tick; GetRootOwner and the out-object helpers rely on that per-tick state and on
 * BehaviorTree.CurrentTree.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Base class for all node types in a behavior tree.
/// </summary>
[Serializable]
[XmlInclude(typeof(SquadTruckDrift))]
[XmlInclude(typeof(SquadTruckManeuver))]
[XmlInclude(typeof(CheckTargetOrientation))]
[XmlInclude(typeof(SquadTruckFollowRotate))]
[XmlInclude(typeof(SquadPrepareShoot))]
[XmlInclude(typeof(WaitAllUnitInState))]
[XmlInclude(typeof(SquadSetAIAction))]
[XmlInclude(typeof(CrazySquadAction))]
[XmlInclude(typeof(DisplayWarningAction))]
[XmlInclude(typeof(RemoveDecors))]
[XmlInclude(typeof(RandomCondition))]
[XmlInclude(typeof(SetPlayerPositionLine))]
[XmlInclude(typeof(DestroySquad))]
[XmlInclude(typeof(ModifyAnimationSpeed))]
[XmlInclude(typeof(TutoLoginAction))]
[XmlInclude(typeof(TutoSkip))]
[XmlInclude(typeof(TutoVictoryAction))]
[XmlInclude(typeof(TutoPanic))]
[XmlInclude(typeof(TutoEvent))]
[XmlInclude(typeof(EndCapture))]
[XmlInclude(typeof(StopHandAnimation))]
[XmlInclude(typeof(SquadPlaySound))]
[XmlInclude(typeof(WaitSoldierAround))]
[XmlInclude(typeof(WaitForClic))]
[XmlInclude(typeof(WaitForComboAction))]
[XmlInclude(typeof(EnableReserve))]
[XmlInclude(typeof(SetInputState))]
[XmlInclude(typeof(SetLabelText_higher))]
[XmlInclude(typeof(SetLabelText))]
[XmlInclude(typeof(SquadIsTargetCloseToLine))]
[XmlInclude(typeof(SquadIsTargetCloseToWarning))]
[XmlInclude(typeof(ZoomAction))]
[XmlInclude(typeof(WaitAttackerCapturePoint))]
[XmlInclude(typeof(WaitSquadPercentAlive))]
[XmlInclude(typeof(WaitShootTime))]
[XmlInclude(typeof(WaitUnitLostTargetAction))]
[XmlInclude(typeof(WaitAction))]
[XmlInclude(typeof(UseReserveAction))]
[XmlInclude(typeof(TutoWaitRightClic))]
[XmlInclude(typeof(TutoWaitRightCircle))]
[XmlInclude(typeof(TutoWaitRightLine))]
[XmlInclude(typeof(TriggerEnableAction))]
[XmlInclude(typeof(TempRoot))]
[XmlInclude(typeof(VictoryAction))]
[XmlInclude(typeof(PauseGame))]
[XmlInclude(typeof(StopBehaviorTree))]
[XmlInclude(typeof(SpawnBoss))]
[XmlInclude(typeof(SpawnAction))]
[XmlInclude(typeof(SquadSpecialAction))]
[XmlInclude(typeof(SquadTurtleCheckLifeLine))]
[XmlInclude(typeof(SquadTurtleShootTarget))]
[XmlInclude(typeof(SquadShootTarget))]
[XmlInclude(typeof(SquadShootTarget))]
[XmlInclude(typeof(SquadShowWarning))]
[XmlInclude(typeof(SquadPlayAnimation))]
[XmlInclude(typeof(SquadMoveToPlayer))]
[XmlInclude(typeof(SquadFollowRotate))]
[XmlInclude(typeof(SquadMoveCurrentFormationToTarget))]
[XmlInclude(typeof(SquadMoveTotarget))]
[XmlInclude(typeof(SquadSearchTargetsAction))]
[XmlInclude(typeof(SquadMoveToAreaAction))]
[XmlInclude(typeof(SquadMoveAction))]
[XmlInclude(typeof(SquadLookForTarget))]
[XmlInclude(typeof(SquadIsTargetInArea))]
[XmlInclude(typeof(SquadIsTargetInDistanceRange))]
[XmlInclude(typeof(SquadIsTargetInRange))]
[XmlInclude(typeof(SquadHasTarget))]
[XmlInclude(typeof(SquadTurtleFollowPlayerAction))]
[XmlInclude(typeof(SquadTurtleFollowShootAction))]
[XmlInclude(typeof(SquadRunawayAction))]
[XmlInclude(typeof(SquadOnMapSoldierPatrolAction))]
[XmlInclude(typeof(SquadIsLessLevel))]
[XmlInclude(typeof(SquadPatrolAction))]
[XmlInclude(typeof(SquadGuardAction))]
[XmlInclude(typeof(SquadFollowPlayerAction))]
[XmlInclude(typeof(SetVariableAction))]
[XmlInclude(typeof(SetMaxReserveValue))]
[XmlInclude(typeof(SetTexture))]
[XmlInclude(typeof(SetPlayerVulnerability))]
[XmlInclude(typeof(SetTeamAction))]
[XmlInclude(typeof(SetGameState))]
[XmlInclude(typeof(SetPlayerInfosAction))]
[XmlInclude(typeof(SetCameraTarget))]
[XmlInclude(typeof(SetCameraOffset))]
[XmlInclude(typeof(SetHandToWorld))]
[XmlInclude(typeof(RemoveGameobject))]
[XmlInclude(typeof(ResetTreeAction))]
[XmlInclude(typeof(PlayHandAnimation))]
[XmlInclude(typeof(PlayAnimation))]
[XmlInclude(typeof(PlayParalleleBehaviorNode))]
[XmlInclude(typeof(PointPrisonnerEnable))]
[XmlInclude(typeof(PrioritySelector))]
[XmlInclude(typeof(MoveUIHandToOtherCameraUI))]
[XmlInclude(typeof(MoveUIHandToUIElement))]
[XmlInclude(typeof(MoveUIHand))]
[XmlInclude(typeof(GoAction))]
[XmlInclude(typeof(GeyserWaitAction))]
[XmlInclude(typeof(KillScriptAction))]
[XmlInclude(typeof(InstantiateAction))]
[XmlInclude(typeof(SquadMoveToAttackAreaAction))]
[XmlInclude(typeof(SkillUIJumpIn))]
[XmlInclude(typeof(MovePoint))]
[XmlInclude(typeof(WaitPlayerLife))]
[XmlInclude(typeof(SpawnEnemy))]
[XmlInclude(typeof(SpawnInitialSoldier))]
[XmlInclude(typeof(DrawAttackRange))]
[XmlInclude(typeof(WaitCanonAimingAction))]
[XmlInclude(typeof(SquadIsInGuardRange))]
[XmlInclude(typeof(TutoIsAllDestoried))]
[XmlInclude(typeof(GunBarrelIndexesRandom))]
[XmlInclude(typeof(CheckSkillCast))]
[XmlInclude(typeof(WaitTurretAimingAction))]
[XmlInclude(typeof(GeyserEarlyWarnningAction))]
[XmlInclude(typeof(DisposeHandAnimation))]
[XmlInclude(typeof(SquadResetTarget))]
[XmlInclude(typeof(LoadEnemyTech))]
[XmlInclude(typeof(PointMedalEnable))]
[XmlInclude(typeof(WaitMedalClick))]
[XmlInclude(typeof(PlayBumpAnimation))]
[XmlInclude(typeof(StopBumpAnimation))]
[XmlInclude(typeof(WaitVariableAction))]
[XmlInclude(typeof(SquadTurtleIsTargetInDistanceRange))]
[XmlInclude(typeof(SquadTurtleReposition))]
[XmlInclude(typeof(SquadComputeDistanceToTarget))]
[XmlInclude(typeof(ActiveCinematicModeAction))]
[XmlInclude(typeof(SquadDisableShootAction))]
[XmlInclude(typeof(SquadUnitMoveToSavedPosition))]
[XmlInclude(typeof(SquadSaveUnitPosition))]
[XmlInclude(typeof(CheckTech))]
[XmlInclude(typeof(CleanTech))]
[XmlInclude(typeof(BatchSpawnEnemy))]
[XmlInclude(typeof(ForbiddenSkillButtons))]
[XmlInclude(typeof(ShowMessageTips))]
[XmlInclude(typeof(GuidePveBackToCreation))]
[XmlInclude(typeof(SetCurrentEnergyValue))]
[XmlInclude(typeof(TutoStartFireworks))]
[XmlInclude(typeof(TutoIsEnemyCapture))]
[XmlInclude(typeof(WaitSummonOver))]
[XmlInclude(typeof(TutoStartBattle))]
[XmlInclude(typeof(WaitStartBattleAnimationEnd))]
[XmlInclude(typeof(PlayEnergyPercentBump))]
[XmlInclude(typeof(SpawnUnit))]
[XmlInclude(typeof(MergeSquad))]
[XmlInclude(typeof(SquadMove))]
[XmlInclude(typeof(SetSkillAvailableIcon))]
[XmlInclude(typeof(ActiveAction))]
[XmlInclude(typeof(SquadIsCurrentTargetsDead))]
[XmlInclude(typeof(SquadPVPAttackTowardsTowerAction))]
[XmlInclude(typeof(SquadBarrackSpawnAIAction))]
[XmlInclude(typeof(SquadIsTargetCloseToTowerAoeWarning))]
[XmlInclude(typeof(WaitTowerAoeAimingAction))]
[XmlInclude(typeof(AISummonAction))]
[XmlInclude(typeof(CheckAISelection))]
[XmlInclude(typeof(CheckAITroopsEnergyValue))]
[XmlInclude(typeof(AIPursuitProcess))]
[XmlInclude(typeof(AISetMainTarget))]
[XmlInclude(typeof(AIAttackMainTarget))]
[XmlInclude(typeof(AIIsTargetInPursuitRange))]
[XmlInclude(typeof(AIIsTargetInWarningRange))]
[XmlInclude(typeof(AIRetreatToPoint))]
[XmlInclude(typeof(AIISEnermyFirstTowerDown))]
[XmlInclude(typeof(SquadTVTAttackTowardsTowerAction))]
[XmlInclude(typeof(RepetitiveIndexesRandom))]
[XmlInclude(typeof(PlayEventRepetitive))]
[XmlInclude(typeof(CheckEvent))]
[XmlInclude(typeof(ActiveOverlayCamera))]
[XmlInclude(typeof(ThrowBulletFromCannons))]
[XmlInclude(typeof(CheckDestinationDistance))]
[XmlInclude(typeof(StopEvent))]
[XmlInclude(typeof(SpawnTank))]
[XmlInclude(typeof(SpawnPrefabs))]
[XmlInclude(typeof(CheckSquadPercentAlive))]
[XmlInclude(typeof(SquadJump))]
[XmlInclude(typeof(TankMoveAndShoot))]
[XmlInclude(typeof(SquadTankMoveToTarget))]
[XmlInclude(typeof(CheckState))]
[XmlInclude(typeof(SetState))]
[XmlInclude(typeof(ThrowBullet))]
[XmlInclude(typeof(LoadTech))]
[XmlInclude(typeof(PlayEvent))]
[XmlInclude(typeof(SpawnShoot))]
[XmlInclude(typeof(PrepareMoveToDestination))]
[XmlInclude(typeof(RotateToDestination))]
[XmlInclude(typeof(SquadTruckWarn))]
[XmlInclude(typeof(PrepareTruckCanon))]
[XmlInclude(typeof(IsTargetMyDestination))]
[XmlInclude(typeof(ShootRafale))]
[XmlInclude(typeof(GetUnitTimer))]
[XmlInclude(typeof(SetUnitTimer))]
[XmlInclude(typeof(StartSubSequence))]
[XmlInclude(typeof(SetTargetPoint))]
[XmlInclude(typeof(CheckWalkableForward))]
[XmlInclude(typeof(ex2dAnimationAction))]
[XmlInclude(typeof(DestroyOwner))]
[XmlInclude(typeof(SetPlayerPosition))]
[XmlInclude(typeof(EnableGameObjectChildren))]
[XmlInclude(typeof(ExecuteScriptAction))]
[XmlInclude(typeof(CameraShake))]
[XmlInclude(typeof(CameraColliderEnableAction))]
[XmlInclude(typeof(CheckVariableCondition))]
[XmlInclude(typeof(PVPBurstAction))]
[XmlInclude(typeof(BurstAction))]
[XmlInclude(typeof(CreateUnitAction))]
public abstract class BehaviorNode : EntityChild
{
    #region Internal variables

    // Where the node is drawn in the graph editor. It is serialized with the node because it has
    // no XmlIgnore, but Browsable(false) hides it from property grids; Copy carries it over to the
    // duplicate.
    [BrowsableAttribute(false)]
    public Vector2 EditorPosition;

    // Current state. Needs to be accessible from actions.
    [XmlIgnore]
    [BrowsableAttribute(false)]
    public NodeState CurrentState;

    // This is now set before every update to avoid constant referencing changes
    [BrowsableAttribute(false)]
    public static object CurrentOwner;

    #endregion

    #region Properties

    /// <summary>
    /// Size class used by GUI system.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute]
    virtual public Vector2 EditorSize
    {
        // Default node box size in the editor, 270 by 60. Subclasses override it, for example
        // PrioritySelector with 175 by 60 and RootSequence with 260 by 80, and a new Vector2 is
        // built on each read.
        get { return new Vector2(270, 60); }
    }

    /// <summary>
    /// Color used by GUI system. Used for header fill.
    /// </summary>
    [System.Xml.Serialization.XmlIgnoreAttribute]
    virtual public Color Color
    {
        // White unless a subclass overrides it, as PrioritySelector does with its own RGB value;
        // XmlIgnore keeps it out of the serialized data.
        get { return Color.white; }
    }

    #endregion

    /// <summary>
    /// Constructor.
    /// </summary>
    protected
    BehaviorNode()
    {
    }

    /// <summary>
    /// Update this node. Returns whether this node is NodeState.Running,
    /// NodeState.Success or NodeState.Failed after update.
    /// Used internally to update nodes in behavior tree.
    /// </summary>
    public NodeState Update(float dt)
    {
        // Update this node and get next state.
        CurrentState = UpdateInternal( dt );

        // Return the new state for the parent.
        return CurrentState;
    }

    /// <summary>
    /// Resets the state of the node.
    /// Used internally while parsing the behavior tree.
    /// </summary>
    virtual public void Reset()
    {
        
    }

    /// <summary>
    /// Initialize the node with default parameters.
    /// </summary>
    /// <remarks>
    /// Initializes connection slots and default arrays.
    /// </remarks>
    virtual public void Initialize()
    {
    }

    /// <summary>
    /// Update implementation. Overridden by behaviors for specific behaviors.
    /// </summary>
    protected abstract NodeState UpdateInternal(float dt);

    /// <summary>
    /// Copies the behavior node. Overridden by behaviors.
    /// </summary>
    protected abstract BehaviorNode CopyInternal();

    /// <summary>
    /// Copies the BehaviorNode and its properties.
    /// </summary>
    public BehaviorNode Copy()
    {
        // Create new instance and initialize it.
        BehaviorNode node = CopyInternal();
        // Initialize runs before EditorPosition and Guid are assigned, so even if an override of
        // Initialize touches them, the values copied from the source win. Children are copied
        // inside CopyInternal, so in composite nodes each child has already gone through this same
        // Copy by this point.
        node.Initialize();

        // Set properties.
        node.EditorPosition = EditorPosition;
        // The duplicate keeps the source's Guid rather than getting a new one, so anything keyed
        // by Guid, such as out-object lists or BehaviorTree.m_rootSequences, treats the original
        // and the copy as the same node.
        node.Guid = Guid;

        // Return it.
        return node;
    }

    // Finds the object that ultimately owns the running tree. Example: tree B has a unit U as
    // Owner, and a tree created by PlayRootSequence on B runs with CurrentOwner = B. B is a
    // BehaviorTree with a non-null Owner, so the loop steps to U, which is not a tree, and U is
    // returned.
    protected object GetRootOwner()
    {
        object current = CurrentOwner;
        // Climbing stops at the first non-tree object, or at a tree whose Owner is null, in which
        // case that tree itself is returned; a null CurrentOwner returns null.
        while (current is BehaviorTree && (current as BehaviorTree).Owner != null)
            current = (current as BehaviorTree).Owner;
        return current;
    }

    // Empties the list that this node's output destination holds in the current tree. Nodes that
    // do not implement IOutableBehavior, or whose NodeDestinationGuid is null or empty, do
    // nothing.
    protected void ClearOutObject()
    {
        IOutableBehavior self = this as IOutableBehavior;
        if (self == null)
            return;

        // Goes through the static BehaviorTree.CurrentTree, which is the tree whose Update is
        // running. That tree forwards the call up its owner chain, and a missing list is created
        // empty, so later readers get an empty list rather than null.
        if (!string.IsNullOrEmpty(self.NodeDestinationGuid))
            BehaviorTree.CurrentTree.ClearOutObject(self.NodeDestinationGuid);
    }

    // Appends obj to the list kept for this node's destination Guid, under the same
    // IOutableBehavior and non-empty Guid conditions as ClearOutObject.
    protected void AddOutObject(object obj)
    {
        IOutableBehavior self = this as IOutableBehavior;
        if (self == null)
            return;

        // The list is created on the first add and grows with every call until it is cleared, so
        // the same object added twice appears twice. Called outside a tree update, it writes to
        // whichever tree updated last.
        if (!string.IsNullOrEmpty(self.NodeDestinationGuid))
            BehaviorTree.CurrentTree.AddOutObject(self.NodeDestinationGuid, obj);
    }
}
