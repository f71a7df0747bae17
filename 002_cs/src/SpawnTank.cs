/*
 * Action node that creates a tank squad on its first update, at the scene object named
 * WorldTagName, and records it as the last created squad and as an out object. Without
 * WithFallAnimation it succeeds at once. With it, the units are raised by 100, the squad's AI is
 * stopped and removed, and a fall animation plays. Later updates report Running until no unit
 * still has that animation. Then the squad is unpaused, gets the "TankAI" plus Index tree, and the
 * node succeeds.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.ComponentModel;//this two line is needed for Browsable

[CategorizeClass("Micro/Gameplay")]
[System.Serializable()]//This command is needed to serialize this class
public class SpawnTank : BehaviorNode, IOutableBehavior
{
    [Order(1)]
    public int Index;
    [Order(2)]
    public string WorldTagName;
    [Order(3)]
    public bool WithFallAnimation;

    /// <summary>
    /// m_isSpawnInitilized guards the one-time creation; m_spawnFinished says whether later updates
    /// must still wait for the landing.
    /// </summary>
    private bool m_isSpawnInitilized;
    private bool m_spawnFinished;
    private string m_nodeDestinationGuid;
    private Squad m_squadCreated;

    public SpawnTank()
    {
    }

    public SpawnTank(int index, string worldTagName, bool withFallAnimation)
    {
        Index = index;
        WorldTagName = worldTagName;        
        WithFallAnimation = withFallAnimation;
    }

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(250, 80); } }
    [XmlIgnore]
    public override Color Color { get { return Color.red; } }

    [Browsable(false)]
    public string NodeDestinationGuid
    {
        get
        {
            return m_nodeDestinationGuid;
        }
        set
        {
            m_nodeDestinationGuid = value;
        }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!m_isSpawnInitilized)
        {
            var destination = GameObject.Find(WorldTagName);
            // The creation flag stays false on failure, so each later update searches for the
            // object again.
            if (destination == null)
            {
                Debug.LogError("can't find" + WorldTagName);
                return NodeState.Fail;
            }
            m_squadCreated = Tank.Create(0, destination.transform.position, Index, string.Empty);

            foreach (Unit unit in m_squadCreated.Units)
            {
                float mult = 0;
                unit.Life += (int)(unit.Life * mult);
            }
            SpawnAction.LastCreatedSquad = m_squadCreated;
            AddOutObject(m_squadCreated);

            if (WithFallAnimation)
            {
                foreach (Unit unit in m_squadCreated.Units)
                {
                    unit.Position += new Vector3(0, 100, 0);
                }

                // AI is specific to a squad, and must be added after positioning.
                // I know this is ugly, but everything is better than carrying a false (or null) information
                m_squadCreated.AITree.Stop();
                m_squadCreated.AITree = null;

                // One animation instance is shared by every unit in the squad.
                UnitAnimation m_animation = new SpawnFallAnimation(1, 250, 1);
                foreach (Unit unit in m_squadCreated.Units)
                {
                    unit.Animations.Clear();
                    unit.Animations.Add(m_animation);
                }
                m_spawnFinished = false;
            }
            else
                m_spawnFinished = true; // Disables the synchrone control

            m_isSpawnInitilized = true;
        }

        // Spawn synchrone control
        if (!m_spawnFinished && m_squadCreated != null)
        {
            // Readiness is counted fresh on each update, so a unit can be counted as ready only
            // once its fall animation is gone.
            int ready = 0;
            foreach (Unit unit in m_squadCreated.Units)
            {
                if (unit.GetAnimation("SpawnFallAnimation") == null)
                    ready++;
            }

            // Example: in a squad of three where two units have landed, ready is 2, so the node
            // stays Running; once all three lack the animation, ready is 3 and the spawn finishes.
            if (ready >= m_squadCreated.Units.Count)
            {
                m_spawnFinished = true;
                m_squadCreated.Paused = false;
                // The AI is attached only after every unit has landed, which replaces the tree
                // removed before the fall.
                m_squadCreated.AddAI("TankAI" + Index, 0.2f);
            }
            else
                return NodeState.Running;
        }
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        // The copy starts with both flags false, so it creates its own squad when it runs.
        return new SpawnTank(Index, WorldTagName, WithFallAnimation);
    }
}
