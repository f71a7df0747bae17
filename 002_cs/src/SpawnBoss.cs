/*
 * Action node that creates the boss squad on its first update, at the scene object named
 * BossSpawnPoint. It raises each unit by FallingHeight, turns it 180 degrees and gives it a single
 * fall animation. It records the squad as the last created squad and as an out object, and makes
 * the first unit the life-gauge unit and the battle boss with the configured starting life. A
 * coroutine then unpauses the squad once every unit has landed. Every update returns Success, and
 * updates after the first do nothing.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Serialization;
using System.ComponentModel;
using Random = UnityEngine.Random;

[CategorizeClass("Micro/Gameplay")]
[System.Serializable]
public class SpawnBoss : BehaviorNode, IOutableBehavior
{
    [XmlIgnore, Browsable(false)]
    public static Squad LastCreatedSquad;
    private bool m_isSpawnInitilized;
    private Squad m_squadCreated;
    private float time;
    private UnitAnimation m_animation;

    [Order(2)]
    public string DestinationStr;
    [Order(3)]
    public string Script;   //새로 추가
    [Order(1)]
    public string WorldTagName; //새로 추가
    [Order(4)]
    public float FallingTime;
    [Order(5)]
    public float LandingSmokeScale;
    [Order(6)]
    public float FallingHeight;
    [Order(7)]
    public bool DisplayTarget;

    private GameObject BossSpawnPoint;

    private readonly BehaviorNode m_node;
    private readonly int m_quantity;
    private string m_nodeDestinationGuid;

    public SpawnBoss()
    {
    }

    public SpawnBoss(int quantity, string worldtagName, string destination, BehaviorNode node = null)
    {
        m_quantity = quantity;
        WorldTagName = worldtagName;
        DestinationStr = destination;
        // An empty destination falls back to the world tag; the spawn point lookup result is
        // discarded.
        if (string.IsNullOrEmpty(DestinationStr))
        {
            DestinationStr = WorldTagName;
        }
        GameplayHelper.GetSpawnPoint(DestinationStr);
        m_node = node;
    }

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(200, 160); } }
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

    public override void Initialize()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // The flag is set later in this block, so the spawn runs once for each node instance.
        if (!m_isSpawnInitilized)
        {
            BossSpawnPoint = GameObject.Find("BossSpawnPoint");
            // The spawn position comes from the object found by name here, not from WorldTagName
            // or DestinationStr.
            m_squadCreated = Boss.Create(0, BossSpawnPoint);
            foreach (Unit unit in m_squadCreated.Units)
            {
                unit.Position += new Vector3(0, FallingHeight, 0);
                unit.GameObject.transform.Rotate(Vector3.up, 180f);
            }
            SpawnAction.LastCreatedSquad = m_squadCreated;
            AddOutObject(m_squadCreated);

            // Falling animation
            m_animation = new SpawnFallAnimation(LandingSmokeScale, FallingHeight, FallingTime);            
            foreach (Unit unit in m_squadCreated.Units)
            {
                // Clearing first leaves the fall animation as the only entry, and FallAnimation
                // watches for its removal by name.
                unit.Animations.Clear();
                unit.Animations.Add(m_animation);
            }

            // These lines read Units[0], so the created squad is expected to hold at least one
            // unit.
            LifeGauge.Instance.UnitToLifeDisplay = m_squadCreated.Units[0];
            BattleDataCenter.Instance.BossUnit = m_squadCreated.Units[0];
            m_squadCreated.Units[0].Life = BattleDataCenter.Instance.BossInitLife;
            m_isSpawnInitilized = true;
            Framework.GameKernel.StartMonoCoroutine(FallAnimation(m_squadCreated));

            //Boss이미지추가  
            if (DisplayTarget)
            {

                // The target marker sits 0.1 above the spawn point at double scale. It is removed
                // after the combined durations of its first and third sprite animations.
                GameObject Target = GameObjectExtension.Instantiate("TargetTank", BossSpawnPoint.transform.position + new Vector3(0, 0.1f, 0), Quaternion.identity);
                Target.AddComponent<DestroyDelay>();
                Target.GetComponent<DestroyDelay>().TimeToLive_s = Target.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration + Target.GetComponentInChildren<SpriteAnimable>().Animations[2].AnimDuration;
                Target.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "TankShoot";
                Target.GetComponentInChildren<SpriteAnimable>().enabled = true;
                Target.transform.localScale = new Vector3(2, 2, 2);
            }
        }
        return NodeState.Success;
    }

    private IEnumerator FallAnimation(Squad squadCreated)
    {        
        int ready = 0;
        // The count restarts every frame and the loop yields until every unit has lost
        // SpawnFallAnimation. Only then is the squad unpaused.
        while (ready < squadCreated.Units.Count)
        {
            ready = 0;
            foreach (Unit unit in squadCreated.Units)
            {
                if (unit.GetAnimation("SpawnFallAnimation") == null)
                    ready++; 
            }
            yield return null;            
        }
        squadCreated.Paused = false;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        BehaviorNode node = null;
        if (m_node != null)
        {
            // The attached node is copied with Copy, so the two SpawnBoss nodes do not share it.
            node = m_node.Copy();
        }

        // The copy is built through the constructor, so the destination fallback and spawn point
        // lookup run again for it.
        var copy = new SpawnBoss(m_quantity, WorldTagName, DestinationStr, node) { Script =Script, NodeDestinationGuid = NodeDestinationGuid };
        copy.FallingTime = FallingTime;
        copy.LandingSmokeScale = LandingSmokeScale;
        copy.FallingHeight = FallingHeight;
        copy.DisplayTarget = DisplayTarget;

        return copy;
    }
}
