/*
 * Creates a new manually controlled squad for the controlled player's faction, holding one soldier
 * at a scene position, and registers it with the soldier manager. The position object is either
 * passed in directly or looked up by PositionName in Initialize. Each update adds another squad
 * and succeeds at once.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Unused")]
public class CreateUnitAction : BehaviorNode
{
    // ReSharper disable once InconsistentNaming
    public string PositionName;
    private GameObject m_position;

    public CreateUnitAction()
    {
    }

    public CreateUnitAction(GameObject position)
    {
        m_position = position;
    }

    public override Color Color {get { return new Color(1, 0.25f, 0.7f); } }
    /// <summary>
    /// The editor title shows the target position name.
    /// </summary>
    public override string TypeName
    {
        get { return "Create Unit " + PositionName; }
    }

    public override void Initialize()
    {
        // An empty PositionName keeps the object passed to the constructor.
        if (!string.IsNullOrEmpty(PositionName))
        {
            m_position = GameObject.Find(PositionName);
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = new Squad(BattleDataCenter.Instance.CtrledPlayerFactionId, UnitTeamType.Manual);
        Soldier soldier = new Soldier();
        soldier.InitializePosition(m_position.transform.position);
        // The squad is assigned before soldier.Initialize is called.
        soldier.Squad = squad;
        soldier.Initialize();

        // Add offset because if the unit is exactly at the same position as the other, they will always try to go away in the same direction
        Vector3 toAdd = m_position.transform.position + new Vector3(-0.01f, 0, -0.01f);
        soldier.SetDestination(toAdd);
        squad.Add(soldier);
        
        SoldiersManager.Instance.AddSquad(squad);
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        // The copy shares the same position object and also keeps the name, so its Initialize
        // looks the object up again.
        CreateUnitAction action = new CreateUnitAction(m_position);
        action.PositionName = PositionName;
        return action;
    }
}
