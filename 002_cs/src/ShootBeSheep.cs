/*
 * Drives a projectile that flies along a cubic Bezier path on the lockstep logic tick. When its
 * lifetime runs out, it calls TransformSheep on up to MaxSelectNum nearby enemy Mercenary units
 * and spawns an explosion effect. Initialize sets source, target, colors and facing, and PathInfos
 * must hold the curve before ticks move the shell. LogicUpdate advances a normalized timer and the
 * logic Position, which decides who is hit, while Update only blends the drawn transform between
 * the last two logic timer values. Explode runs the transformation, places the effect and by
 * default calls DestroySelf, which stops further ticks.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;
using LockStep;

public class ShootBeSheep : MonoBehaviour {
    /// <summary>
    /// Copied onto a spawned TankExplosion in Explode; Initialize does not set it.
    /// </summary>
    public int factionId;
    public Vector3 TargetPos;
    /// <summary>
    /// Control points of the cubic Bezier flight path; Initialize does not fill them, so they must
    /// be set before logic ticks sample the curve.
    /// </summary>
    public ShootBeSheepPathInfos PathInfos;
    public struct ShootBeSheepPathInfos
    {
        public Vector3 PositionStart;
        public Vector3 PositionEnd;
        public Vector3 AnchorStart;
        public Vector3 AnchorEnd;
    }
    /// <summary>
    /// Basic radius passed through the source's DamageRange stat in DoBeSheepAttack; OnDrawGizmos
    /// draws it unmodified.
    /// </summary>
    public float DamagingAreaRadius = 7f;
    /// <summary>
    /// Counts down on each logic tick, and at zero or below the shell explodes; Initialize copies
    /// it to StaticLifeTime.
    /// </summary>
    public float LifeTime = 1f;
    /// <summary>
    /// Full flight duration used to normalize the path timer; LogicUpdate divides by it, so it must
    /// not be zero.
    /// </summary>
    public float StaticLifeTime = 1f;
    public float TransformTime = 10f;
    /// <summary>
    /// Cap on how many units one explosion transforms; candidates past this count are dropped.
    /// </summary>
    public int MaxSelectNum = 2;

    private bool m_isWorking = false;
    private float m_timer = 0;
    private GameObject m_shadow;
    private Color m_myColor;
    private Color m_theirColor;

    /// <summary>
    /// Logic-side point on the curve, written only in LogicUpdate; the explosion and the hit test
    /// use it, not transform.position.
    /// </summary>
    private Vector3 Position;
    private Unit Source;
    private Unit Target;

    /// <summary>
    /// Keeps the previous and current logic timer so Update can blend between ticks.
    /// </summary>
    private MemoryValue<float> m_logicTimer = new MemoryValue<float>();

    public string ExplosionType = "TankExplosion";
    /// <summary>
    /// A child named Shadow must exist, and the logic tick subscription starts here, before
    /// Initialize runs.
    /// </summary>
    void Awake()
    {
        m_shadow = transform.FindChild("Shadow").gameObject;
        Messenger.AddListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);

    }

    /// <summary>
    /// Editor aid: draws eight spokes of length DamagingAreaRadius from PositionEnd, each rotated a
    /// further 45 degrees about Y from the direction of PositionEnd from the origin.
    /// </summary>
    void OnDrawGizmos()
    {
        if (m_isWorking)
        {
            Gizmos.color = Color.black;
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 0, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 45, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 90, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 135, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));

            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 180, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 225, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 270, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 315, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
        }
    }

    /// <summary>
    /// Assumes source has a Squad. Resets StaticLifeTime from the current LifeTime, faces the shell
    /// opposite to direction, plays the cast sound and tints every descendant.
    /// </summary>
    public void Initialize(Unit source, Unit target, Vector3 direction)
    {
        Source = source;
        Target = target;

        m_isWorking = true;
        StaticLifeTime = LifeTime;
        transform.localScale = new Vector3(1, 1, 1);
        transform.rotation = Quaternion.LookRotation(-direction);

        AudioController.Play("mage_attack1");

        // Colors follow the controlled player's view: a shell from that player's faction takes the
        // player color as its own and the enemy color as the other, and any other faction gets
        // them swapped.
        if (source.Squad.FactionsId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            m_myColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        else
        {
            m_myColor = BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
            m_theirColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
        SetColor(transform);
    }

    /// <summary>
    /// Walks all descendants depth-first, but not parent itself, and hands both colors to each
    /// MeshRendererColor it finds.
    /// </summary>
    private void SetColor(Transform parent)
    {
        int childCount = parent.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = parent.GetChild(i);
            MeshRendererColor meshColor = child.GetComponent<MeshRendererColor>();
            if (meshColor != null)
            {
                meshColor.SetColor(m_myColor, m_theirColor);
            }
            SetColor(child);
        }
    }

    /// <summary>
    /// Called here only from LogicUpdate with all defaults: effect on the ground, no enemy tint,
    /// and self-destruction after the burst.
    /// </summary>
    void Explode(bool destroyAfterBurst = true, bool ground = true, bool enemy = false, int macroInfoIndex = -1)
    {
        DoBeSheepAttack();

        // Default visual offset; the Explosion type replaces it and also gets a tilted rotation
        // and a 0.25 scale.
        Vector3 offset = new Vector3(-0.34f, -0.21f, -0.9f);
        Vector3 position = Position;
        if (ground)
        {           
            // Setting y to 0 puts the effect on the ground instead of at the shell's height on the
            // arc.
            position.y = 0;
        }

        Quaternion rotation = Quaternion.identity;
        if (ExplosionType == "Explosion")
        {
            offset = new Vector3(1.3f, 0.8f, 1.45f);
            rotation = Quaternion.Euler(30, 45, 0);
        }

        position += offset;

        // The prefab is loaded by name under Feedbacks, so ExplosionType must match an existing
        // resource.
        GameObject burstPrefab = GameObjectExtension.Instantiate("Feedbacks/" + ExplosionType, position, rotation);
        if (ExplosionType == "TankExplosion")
        {
            burstPrefab.GetComponent<TankExplosion>().factionId = factionId;
        }
        if (enemy)
        {
            burstPrefab.GetComponent<SpriteColorSwitcher>().enabled = true;
        }

        if (ExplosionType == "Explosion")
        {
            burstPrefab.transform.localScale = Vector3.one * 0.25f;
        }
        if (destroyAfterBurst)
        {
            DestroySelf();
        }
    }

    /// <summary>
    /// Gathers candidates in squad and unit order, not by distance, then keeps the first
    /// MaxSelectNum. Example: with a stat radius of 7 the squared threshold is 49, so a unit 5 away
    /// (25) qualifies and one 8 away (64) does not.
    /// </summary>
    private void DoBeSheepAttack()
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        List<Unit> units = new List<Unit>();
        FInt Damage = Source.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.DamageRange, DamagingAreaRadius);
        // Squaring the radius lets the loop compare squared distances without a square root per
        // unit.
        float damageArea = (Damage * Damage).FloatValue;

        for (int i = 0; i < squads.Count; i++)
        {
            var squad = squads[i];
            // Skips squads that the data center does not count as enemies of the source's faction.
            if (!BattleDataCenter.Instance.IsEnemey(squad.FactionsId, Source.Squad.FactionsId))
            {
                continue;
            }
            for (int j = 0; j < squad.Units.Count; j++)
            {
                var unit = squad.Units[j];
                if (!unit.CanBeAttacked())
                {
                    continue;
                }
                if (!Source.IsInAttackGroup(unit))
                {
                    continue;
                }

                // Only Mercenary units that are not already transformed are candidates.
                if (unit is Mercenary && !(unit as Mercenary).IsTransForm)
                {
                    // The shell's height is flattened to 0 so its altitude on the arc does not cut
                    // the reach; the unit position is used as it is.
                    Vector3 tempPos = Position;
                    tempPos.y = 0;
                    var sqrMagnitude = (unit.Position - tempPos).sqrMagnitude;
                    if (sqrMagnitude < damageArea)
                    {
                        units.Add(unit);
                    }
                }
            }
        }

        // Example: three candidates with MaxSelectNum 2 leaves the first two found.
        if (units.Count > MaxSelectNum)
        {
            units = units.GetRange(0, MaxSelectNum);
        }

        for (int i = 0; i < units.Count; i++)
        {
            // Every kept unit passed the Mercenary check above, so the cast below cannot yield
            // null.
            var unit = units[i];
            (unit as Mercenary).TransformSheep(TransformTime);
        }
    }

    /// <summary>
    /// Keeps the shadow just above the ground under the rendered shell, after Update has moved it.
    /// </summary>
    void LateUpdate()
    {
        m_shadow.transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
    }

    /// <summary>
    /// m_timer is flight progress from 0 to 1. Example: LifeTime 1 and dt 0.25 give timers 0.25,
    /// 0.5, 0.75 and 1, and on the fourth tick LifeTime reaches 0 and the shell explodes at
    /// PositionEnd.
    /// </summary>
    void LogicUpdate(float dt)
    {
        LifeTime -= dt;
        m_timer += dt / StaticLifeTime;
        // Clamping keeps the Bezier sample at the end point if ticks overshoot.
        m_timer = Mathf.Min(1, m_timer);

        m_logicTimer.Value = m_timer;
        Position = VectorLine.GetBezierPoint3D(ref PathInfos.PositionStart, ref PathInfos.AnchorStart, ref PathInfos.PositionEnd, ref PathInfos.AnchorEnd, m_timer);
        // Logs the logic position so lockstep determinism checks can compare runs.
        if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("Shell Position x:{0:F3} y:{1:F3} z:{2:F3}", Position.x, Position.y, Position.z));
        }
        if (LifeTime <= 0)
        {
            Explode();
        }       
    }

    /// <summary>
    /// Blends the previous and current logic timer by the render interpolation factor, then samples
    /// the curve there. Example: 0.5 and 0.75 with alpha 0.4 give 0.6.
    /// </summary>
    void Update()
    {
        float m_topTimer = m_logicTimer.PreValue * (1 - BattleRenderManager.InterpolationAlpha) + m_logicTimer.CurValue * BattleRenderManager.InterpolationAlpha;
        transform.position = VectorLine.GetBezierPoint3D(ref PathInfos.PositionStart, ref PathInfos.AnchorStart, ref PathInfos.PositionEnd, ref PathInfos.AnchorEnd, m_topTimer);
    }

    /// <summary>
    /// Destroy completes later in the frame, so the listener is removed here to stop further logic
    /// ticks; OnDestroy removes it again when destruction bypasses this method.
    /// </summary>
    public void DestroySelf()
    {
        m_isWorking = false;

        Destroy(gameObject);
        Messenger.RemoveListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
    }
    /// <summary>
    /// False once DestroySelf has run.
    /// </summary>
    public bool IsWorking()
    {
        return m_isWorking;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>(MSG_DEFINE.MSG_COREPLAY_LOGIC_UPDATE, LogicUpdate);
    }
}
