using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using UnityEngine;

// Script nodes named by BehaviorNode's [XmlInclude] list that had no class of their own: mostly
// tutorial and scene-setup steps. Each does its step once and returns Success, except the waits.

/// <summary>
/// Spawns a squad of UnitId at the spawn point PositionTag, hands it to the linked node and keeps it
/// as LastCreatedSquad for the nodes that act on "the last spawned squad". A Computer squad belongs
/// to the controlled player's enemy, any other to the controlled player.
/// </summary>
[Serializable]
[CategorizeClass("PVE/Spawn")]
public class SpawnAction : BehaviorNode, IOutableBehavior
{
    [XmlIgnore, Browsable(false)]
    public static Squad LastCreatedSquad;

    public int UnitId;
    public int Quantity = 1;
    public string PositionTag;
    public UnitTeamType Team = UnitTeamType.Computer;
    public string AIName;

    private string m_nodeDestinationGuid;

    [Browsable(false)]
    public string NodeDestinationGuid
    {
        get { return m_nodeDestinationGuid; }
        set { m_nodeDestinationGuid = value; }
    }

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(260, 140); } }
    [XmlIgnore]
    public override Color Color { get { return Color.red; } }

    protected override NodeState UpdateInternal(float dt)
    {
        Vector3 position = GameplayHelper.GetSpawnPoint(PositionTag).position;
        int factionsId = Team == UnitTeamType.Computer
            ? BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId()
            : BattleDataCenter.Instance.CtrledPlayerFactionId;
        List<Vector3> formation = SoldiersManager.Instance.CreateInitFormation(FormationsManager.QuadFormation(Quantity, 2f), position);
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(UnitId, factionsId, Team, position, formation, 1, true);
        if (!string.IsNullOrEmpty(AIName))
            squad.AddAI(AIName);

        LastCreatedSquad = squad;
        AddOutObject(squad);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SpawnAction
        {
            UnitId = UnitId, Quantity = Quantity, PositionTag = PositionTag, Team = Team, AIName = AIName,
            NodeDestinationGuid = NodeDestinationGuid
        };
    }
}

/// <summary>
/// Gives the last spawned squad to another team (e.g. a prisoner squad joining the player).
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetTeamAction : BehaviorNode
{
    public UnitTeamType Team;

    protected override NodeState UpdateInternal(float dt)
    {
        SpawnAction.LastCreatedSquad.TeamType = Team;
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetTeamAction { Team = Team };
    }
}

/// <summary>
/// Moves the player's squad, formation kept, so its centre stands on the spawn point PositionTag.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetPlayerPosition : BehaviorNode
{
    public string PositionTag;

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = SoldiersManager.Instance.CurrentSquad;
        Vector3 delta = GameplayHelper.GetSpawnPoint(PositionTag).position - squad.CenterOfMass;
        foreach (Unit unit in squad.Units)
            unit.InitializePosition(unit.Position + delta);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetPlayerPosition { PositionTag = PositionTag };
    }
}

/// <summary>
/// Lines the player's units up evenly from the spawn point StartTag to EndTag.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetPlayerPositionLine : BehaviorNode
{
    public string StartTag;
    public string EndTag;

    protected override NodeState UpdateInternal(float dt)
    {
        List<Unit> units = SoldiersManager.Instance.CurrentSquad.Units;
        Vector3 start = GameplayHelper.GetSpawnPoint(StartTag).position;
        Vector3 end = GameplayHelper.GetSpawnPoint(EndTag).position;
        for (int i = 0; i < units.Count; i++)
            units[i].InitializePosition(Vector3.Lerp(start, end, units.Count > 1 ? i / (float)(units.Count - 1) : 0.5f));
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetPlayerPositionLine { StartTag = StartTag, EndTag = EndTag };
    }
}

/// <summary>
/// Makes the player's squad mortal again or keeps it alive at 1 life (tutorial invulnerability).
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetPlayerVulnerability : BehaviorNode
{
    public bool Vulnerable = true;

    protected override NodeState UpdateInternal(float dt)
    {
        SoldiersManager.Instance.CurrentSquad.InvulnerableTuto = !Vulnerable;
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetPlayerVulnerability { Vulnerable = Vulnerable };
    }
}

/// <summary>
/// Runs until the player's squad is down to Percent (0 to 1) of its full life.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class WaitPlayerLife : BehaviorNode
{
    public float Percent = 0.5f;

    protected override NodeState UpdateInternal(float dt)
    {
        FInt life = FInt.Zero;
        FInt initialLife = FInt.Zero;
        foreach (Unit unit in SoldiersManager.Instance.CurrentSquad.Units)
        {
            life += FInt.Max(unit.Life, FInt.Zero);
            initialLife += unit.InitialLife;
        }
        return life <= initialLife * Percent ? NodeState.Success : NodeState.Running;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new WaitPlayerLife { Percent = Percent };
    }
}

/// <summary>
/// Sets the PVE energy gauge to Value.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetCurrentEnergyValue : BehaviorNode
{
    public int Value;

    protected override NodeState UpdateInternal(float dt)
    {
        EnegryDataManager.Instance.SetCurEnergyNum(Value);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetCurrentEnergyValue { Value = Value };
    }
}

/// <summary>
/// Kept for old scripts: the reserve it sized is gone (see EnableReserve), so it only succeeds.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetMaxReserveValue : BehaviorNode
{
    public int Value;

    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetMaxReserveValue { Value = Value };
    }
}

/// <summary>
/// Kept for old scripts: the player infos come from BattleDataCenter, so it only succeeds.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class SetPlayerInfosAction : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetPlayerInfosAction();
    }
}

[Serializable]
[CategorizeClass("Common")]
public class SetGameState : BehaviorNode
{
    public ClassicGameplay.GameState State;

    protected override NodeState UpdateInternal(float dt)
    {
        ClassicGameplay.Instance.State = State;
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetGameState { State = State };
    }
}

/// <summary>
/// Allows or forbids the player's orders: tap to move, line drawing, squad division.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Tuto")]
public class SetInputState : BehaviorNode
{
    public bool CanMove = true;
    public bool CanDrawLines = true;
    public bool CanDivide;

    protected override NodeState UpdateInternal(float dt)
    {
        UI.Instance.InputsGameplay.CanMove = CanMove;
        UI.Instance.InputsGameplay.CanDrawLines = CanDrawLines;
        UI.Instance.InputsGameplay.CanDivide = CanDivide;
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetInputState { CanMove = CanMove, CanDrawLines = CanDrawLines, CanDivide = CanDivide };
    }
}

/// <summary>
/// Puts the localised text TextKey on the UILabel of the object named LabelName.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Tuto")]
public class SetLabelText : BehaviorNode
{
    public string LabelName;
    public string TextKey;

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject.Find(LabelName).GetComponent<UILabel>().text = GameTools.GetText(TextKey);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        SetLabelText node = (SetLabelText)Activator.CreateInstance(GetType());
        node.LabelName = LabelName;
        node.TextKey = TextKey;
        return node;
    }
}

/// <summary>
/// SetLabelText for the label of the upper tutorial box.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Tuto")]
public class SetLabelText_higher : SetLabelText
{
}

[Serializable]
[CategorizeClass("Micro/Tuto")]
public class ShowMessageTips : BehaviorNode
{
    public string TextKey;

    protected override NodeState UpdateInternal(float dt)
    {
        MessageTips.CreateNormalTips(GameTools.GetText(TextKey));
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new ShowMessageTips { TextKey = TextKey };
    }
}

/// <summary>
/// Kept for old scripts: the skill bar shows itself, so it only succeeds.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Tuto")]
public class SkillUIJumpIn : BehaviorNode
{
    protected override NodeState UpdateInternal(float dt)
    {
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SkillUIJumpIn();
    }
}

/// <summary>
/// Makes the object named TargetName the one the battle camera follows.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Camera")]
public class SetCameraTarget : BehaviorNode
{
    public string TargetName;

    protected override NodeState UpdateInternal(float dt)
    {
        UI.Instance.CameraTarget = GameObject.Find(TargetName);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetCameraTarget { TargetName = TargetName };
    }
}

[Serializable]
[CategorizeClass("Micro/Camera")]
public class SetCameraOffset : BehaviorNode
{
    public Vector3 Offset = new Vector3(1, 0.0f, -1) * 10.0f;

    protected override NodeState UpdateInternal(float dt)
    {
        UI.Instance.CameraOffset = Offset;
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new SetCameraOffset { Offset = Offset };
    }
}

/// <summary>
/// Plays the legacy animation AnimationName on the object named ObjectName.
/// </summary>
[Serializable]
[CategorizeClass("Micro/Generic")]
public class PlayAnimation : BehaviorNode
{
    public string ObjectName;
    public string AnimationName;

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject.Find(ObjectName).GetComponent<Animation>().Play(AnimationName);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new PlayAnimation { ObjectName = ObjectName, AnimationName = AnimationName };
    }
}

[Serializable]
[CategorizeClass("Micro/Generic")]
public class RemoveGameobject : BehaviorNode
{
    public string ObjectName;

    protected override NodeState UpdateInternal(float dt)
    {
        UnityEngine.Object.Destroy(GameObject.Find(ObjectName));
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new RemoveGameobject { ObjectName = ObjectName };
    }
}

/// <summary>
/// Hides the scene's decor object (named DecorsName).
/// </summary>
[Serializable]
[CategorizeClass("Micro/Generic")]
public class RemoveDecors : BehaviorNode
{
    public string DecorsName = "Decors";

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject decors = GameObject.Find(DecorsName);
        if (decors != null)
            decors.SetActive(false);
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new RemoveDecors { DecorsName = DecorsName };
    }
}
