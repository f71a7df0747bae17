/*
 * Points the last spawned squad toward a named scene object. It takes the unit vector from the
 * squad's center of mass to that object, attaches a DirectionFollowSquadAction carrying that
 * vector with 0.2f as a further argument, then succeeds.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Unused")]
public class DirectionFollower : BehaviorNode
{
    // ReSharper disable once InconsistentNaming
    private readonly string m_worldtagName;
    public DirectionFollower(string worldtagName)
    {
        m_worldtagName = worldtagName;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(260, 60); }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        Vector3 squadPosition = SpawnAction.LastCreatedSquad.CenterOfMass;
        Vector3 targetPosition = GameObject.Find(m_worldtagName).transform.position;
        Vector3 dir = targetPosition - squadPosition;
        // E.g. a squad centered at (0,0,0) and a target at (3,0,4) give (0.6,0,0.8).
        dir.Normalize();

        DirectionFollowSquadAction act = new DirectionFollowSquadAction(dir);
        SpawnAction.LastCreatedSquad.AddBehaviorNode(act, 0.2f);
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new DirectionFollower(m_worldtagName);
    }
}
