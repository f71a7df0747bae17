/*
 * Moves an artillery shell along a cubic Bezier curve described by PathInfos and explodes it when
 * its life runs out. Awake adds a PartBullet and subscribes LogicUpdate to the logic tick.
 * Initialize binds the bullet to its source and sets the blast radius, scale and sprite. Each
 * tick, LogicUpdate advances the normalized progress m_timer, stores it in m_logicTimer and sets
 * Bullet.Position on the curve. Update blends the previous and current progress for smooth
 * rendering. When LifeTime reaches zero, Explode damages enemies around Bullet.Position, spawns an
 * explosion prefab and destroys the shell, which also removes the tick listener.
 */
using UnityEngine;
using System;
using LockStep;
using Vectrosity;

public class Shell : MonoBehaviour, IBullet, IPartsContainerHolder
{
    #region Attributes

    public enum ShellBombType
    {
        Normal,
        Big,
        Shockwave,
    }

    /// <summary>
    /// What a shot is aimed at; the value is the attack index it uses.
    /// </summary>
    public enum ShellHitType
    {
        Ground,
        GroundMecha,
        Plane,
    }

    public ShellBombType ShellType;

    private bool m_isWorking;

    public int factionId;

    private float m_timer;

    /// <summary>
    /// Copied into Bullet.DamageRange at Initialize; the source's DamageRange stat then scales it
    /// during the range attack.
    /// </summary>
    public float DamagingAreaRadius = 7;

    /// <summary>
    /// Decremented every logic tick; the shell explodes once it reaches zero or below.
    /// </summary>
    public float LifeTime = 1;

    /// <summary>
    /// Captures LifeTime at Initialize so progress runs from 0 to 1 over the original lifetime
    /// while LifeTime itself counts down.
    /// </summary>
    public float StaticLifeTime = 1;

    public string ExplosionType = "TankExplosion";

    public string VisualSpriteName = "Munition";

    private GameObject m_shadow;

    private GameObject m_visual;

    private exSprite m_visualSprite;

    public Vector3 TargetPos;

    public ShellPathInfos PathInfos;

    [Serializable]
    public struct ShellPathInfos
    {
        public Vector3 PositionStart;
        public Vector3 PositionEnd;
        public Vector3 AnchorStart;
        public Vector3 AnchorEnd;
    }

    /// <summary>
    /// Keeps the previous and current logic progress so Update can interpolate between ticks.
    /// </summary>
    MemoryValue<float> m_logicTimer = new MemoryValue<float>();

    #endregion
    private IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }

    public PartBullet Bullet
    {
        get
        {
            return PartsContainer.GetPart<PartBullet>();
        }
    }

    void Awake()
    {
        PartsContainer.AddPart<PartBullet>();
        m_shadow = transform.FindChild("Shadow").gameObject;
        m_visual = transform.FindChild("Visual").gameObject;
        // Registered before Initialize runs; DestroySelf and OnDestroy both remove it.
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    #region Unity API
    void OnDrawGizmos()
    {
        if (m_isWorking)
        {
            Gizmos.color = Color.black;
            // Eight spokes at 45-degree steps around the impact point, each DamagingAreaRadius
            // long along the rotated direction of PositionEnd from the origin.
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 0, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 45, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 90, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 135, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 180, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 225, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 270, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));
            Gizmos.DrawLine(PathInfos.PositionEnd, PathInfos.PositionEnd + Quaternion.Euler(0, 315, 0) * (PathInfos.PositionEnd.normalized * DamagingAreaRadius));

            // Keeps the bullet's base radius matching the field while gizmos are drawn.
            Bullet.DamageRange = (FInt)DamagingAreaRadius;
        }
    }

    // 攻击时传入攻击点下标
    public void Initialize(Unit source, Unit target = null, int attackIndex = 0)
    {
        m_isWorking = true;
        // Must be set here; LogicUpdate divides by StaticLifeTime to turn elapsed time into curve
        // progress.
        StaticLifeTime = LifeTime;
        // setup bullet
        Bullet.Initial(transform.position, source, target, attackIndex, this);
        Bullet.DamageRange = (FInt)DamagingAreaRadius;
        transform.localScale = new Vector3(1f, 1f, 1f);
        // Scale is reset first, so a reused shell does not keep the doubled size of an earlier Big
        // or Shockwave shot.
        if (ShellType == ShellBombType.Big || ShellType == ShellBombType.Shockwave)
            transform.localScale = new Vector3(2f, 2f, 2f);

        AudioController.Play("Fight_Veh_Gen_Target_Rnd");

        // obtain visual sprite
        m_visualSprite = m_visual.GetComponent<exSprite>();

        // change visual to currect sprite
        var atlas = m_visualSprite.atlas;
        // The sprite is looked up by name in the atlas the visual already uses.
        int spriteIndex = atlas.GetIndexByName(VisualSpriteName);
        m_visualSprite.SetSprite(atlas, spriteIndex, false);
    }

    void Explode(bool destroyAfterBurst = true, bool ground = true, bool enemy = false, int macroInfoIndex = -1)
    {
        // The blast is centred on Bullet.Position, which the last LogicUpdate placed on the curve.
        Bullet.DoRangeAttack(false);

        // instantiate prefab
        Vector3 centeringOffset = new Vector3(-0.34f, -0.21f, -0.9f);
        Vector3 explosionPosition = Bullet.Position;
        if (ground)
            explosionPosition.y = 0;
        Quaternion explosionRotation = Quaternion.identity;

        // The "Explosion" prefab gets its own offset and a fixed 30/45-degree tilt.
        if (ExplosionType == "Explosion")
        {
            centeringOffset = new Vector3(1.3f, 0.8f, 1.45f);
            explosionRotation = Quaternion.Euler(30, 45, 0);
        }

        explosionPosition += centeringOffset;

        GameObject explosion;
        // Shockwave shells always use their own prefab, and the faction and color settings below
        // are skipped for them.
        if (ShellType == ShellBombType.Shockwave)
        {
            explosion = GameObjectExtension.Instantiate("Feedbacks/ef_zhendangdan", explosionPosition, explosionRotation);
        }
        else
        {
            explosion = GameObjectExtension.Instantiate("Feedbacks/" + ExplosionType, explosionPosition, explosionRotation);
            if (ExplosionType == "TankExplosion")
                explosion.GetComponent<TankExplosion>().factionId = factionId;
            // 敌方单位的爆炸效果切换颜色
            if (enemy)
                explosion.GetComponent<SpriteColorSwitcher>().enabled = true;
        }

        // Big shells get twice the scale of other shells for this prefab.
        if (ExplosionType == "Explosion")
        {
            if (ShellType == ShellBombType.Big)
            {
                explosion.transform.localScale = Vector3.one * 0.5f;
            }
            else
            {
                explosion.transform.localScale = Vector3.one * 0.25f;
            }
        }

        if (destroyAfterBurst)
            DestroySelf();
    }
    #endregion

    void LateUpdate()
    {
        // The shadow follows the shell's ground position at a fixed small height.
        m_shadow.transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
    }

    void LogicUpdate(float dt)
    {
        // E.g. with LifeTime 1 and dt 0.1, progress rises by 0.1 per tick and is clamped at 1, so
        // the shell reaches PositionEnd as it explodes.
        LifeTime -= dt;
        m_timer += dt / StaticLifeTime;
        m_timer = Mathf.Min(1, m_timer);
        m_logicTimer.Value = m_timer;

        Bullet.Position = VectorLine.GetBezierPoint3D(ref PathInfos.PositionStart, ref PathInfos.AnchorStart,  ref PathInfos.PositionEnd, ref PathInfos.AnchorEnd, m_timer);

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Shell Position x:{0:F3} y:{1:F3} z:{2:F3}", Bullet.Position.x, Bullet.Position.y, Bullet.Position.z));
        }

        if (LifeTime <= 0)
        {
            Explode();
        }
    }

    void Update()
    {
        // Linear blend: previous 0.4, current 0.5 and alpha 0.3 give 0.43.
        float timer = m_logicTimer.PreValue * (1f-BattleRenderManager.InterpolationAlpha) + m_logicTimer.CurValue * BattleRenderManager.InterpolationAlpha;

        transform.position = VectorLine.GetBezierPoint3D(ref PathInfos.PositionStart, ref PathInfos.AnchorStart, ref PathInfos.PositionEnd, ref PathInfos.AnchorEnd, timer);

        // during trajectory, we change the rotation of the shell
        m_visual.transform.rotation = Quaternion.Euler(30, 45, timer * 1000);
    }

    #region Utils.functions
    public void DestroySelf()
    {
        m_isWorking = false;
        Destroy(gameObject);
        // Removed here too, so no tick reaches LogicUpdate between this call and the deferred
        // Destroy.
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
    #endregion // Utils.functions

    public bool IsWorking()
    {
        return m_isWorking;
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }
}
