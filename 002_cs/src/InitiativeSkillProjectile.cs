/*
 * Moves a skill shell in a straight line from the path start to the path end over its lifetime,
 * driven by logic-update messages. Each tick it looks for enemies within the skill's judge size
 * just below the shell; finding any drops LifeTime to zero, so it explodes that same tick.
 * Exploding deals no damage here. It hands the lowered position to the skill item, switches the
 * item to casting and destroys the shell. Update smooths rendering between logic ticks. Initialize
 * needs skillitem and pathInfos set first, because it reads the skill id.
 */
using System.Collections.Generic;
using UnityEngine;
using LockStep;

public class InitiativeSkillProjectile : MonoBehaviour
{
    public float DamagingAreaRadius = 7f;
    public float LifeTime = 1f;
    public float StaticLifeTime = 1f;
    public Vector3 TargetPos;
    public PathInfos pathInfos;
    public MercenaryBomb.BombType ShellType;

    public InitiativeSkillItem skillitem;

    private float m_timer;
    private GameObject m_shadow;
    private GameObject m_visual;
    public string ExplosionType = "TankExplosion";
    public string VisualSpriteName = "Munition";
    private exSprite m_visualSprite;

    private int m_factionId;

    private int judgeSize;

    private IPartsContainer m_partsContainer = new PartsContainer();

    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }

    public PartBullet Bullet
    {
        get { return PartsContainer.GetPart<PartBullet>(); }
    }

    private void Awake()
    {
        PartsContainer.AddPart<PartBullet>();
        m_shadow = transform.FindChild("Shadow").gameObject;
        m_visual = transform.FindChild("Visual").gameObject;
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public void Initialize(int factionId)
    {
        m_factionId = factionId;
        // LifeTime counts down while StaticLifeTime keeps the original total, which serves as the
        // divisor for path progress.
        StaticLifeTime = LifeTime;
        judgeSize = ResBinData.Instance.GetPvpSkillInfoById(skillitem.SkillId).judgeSize;
        Bullet.Initial(transform.position, null, null, 0, null);
        Bullet.DamageRange = (FInt)DamagingAreaRadius;

        transform.localScale = new Vector3(1f, 1f, 1f);

        // Big and shockwave bombs are drawn at twice the normal size.
        if (ShellType == MercenaryBomb.BombType.BigBomb)
        {
            transform.localScale = new Vector3(2f, 2f, 2f);
        }
        else if (ShellType == MercenaryBomb.BombType.ShockwaveBomb)
        {
            transform.localScale = new Vector3(2f, 2f, 2f);
        }

        AudioController.Play("Fight_Veh_Gen_Target_Rnd");

        m_visualSprite = m_visual.GetComponent<exSprite>();
        exAtlas atlas = m_visualSprite.atlas;
        int spriteIndex = atlas.GetIndexByName(VisualSpriteName);
        m_visualSprite.SetSprite(atlas, spriteIndex);

    }

    void Explode(bool destroyAfterBurst = true, bool ground = true, bool enemy = false, int macroInfoIndex = -1)
    {
        // Lowers the point by 3, the same offset used for the enemy search, before handing it to
        // the skill item.
        Bullet.Position -= new Vector3(0f, 3f, 0f);


        skillitem.SetFireZone(Bullet.Position);
        skillitem.PlayBulletFireRangeAnimation();

        skillitem.phase = InitiativeSkillItem.SkillPhase.CASTING;

        if (destroyAfterBurst)
        {
            DestroySelf();
        }

    }

    void LateUpdate()
    {
        // The shadow stays just above the ground under the shell after each frame's movement.
        m_shadow.transform.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
    }

    MemoryValue<float> m_logicTimer = new MemoryValue<float>();
    void LogicUpdate(float dt)
    {
        LifeTime -= dt;
        
        // Progress is the fraction of the total lifetime elapsed. With a lifetime of 2 s and dt
        // 0.1 it rises by 0.05 per tick, capped at 1.
        m_timer += dt / StaticLifeTime;
        m_timer = Mathf.Min(1f, m_timer);
        m_logicTimer.Value = m_timer;

        Bullet.Position = Vector3.Lerp(pathInfos.PositionStart, pathInfos.PositionEnd, m_timer);

        // A hit on any enemy inside judgeSize ends the flight early, at the shell's current point
        // on the path.
        List<Unit> listInjudgeRange = CorePlayManager.Instance.SearchForEnemy(Bullet.Position - new Vector3(0f, 3f, 0f), judgeSize, m_factionId);

        if (listInjudgeRange != null && listInjudgeRange.Count > 0)
        {
            LifeTime = 0;
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Initiative Shell Position x:{0:F3} y:{1:F3} z:{2:F3}", Bullet.Position.x, Bullet.Position.y, Bullet.Position.z), 0);
        }
        
        if (LifeTime <= 0f)
        {
            Explode();
        }
    }

    void Update()
    {
        // Blends the previous and current logic progress by the render alpha. With 0.4 and 0.5 at
        // alpha 0.5 the shell is drawn at 0.45 of the path.
        float alpha = m_logicTimer.PreValue * (1f - BattleRenderManager.InterpolationAlpha) + m_logicTimer.CurValue * BattleRenderManager.InterpolationAlpha;
        transform.position = Bullet.Position = Vector3.Lerp(pathInfos.PositionStart, pathInfos.PositionEnd, alpha);
        // Spin follows path progress, reaching 1000 degrees about z when the shell arrives.
        m_visual.transform.rotation = Quaternion.Euler(30f, 45f, alpha * 1000);
    }

    public void DestroySelf()
    {
        Destroy(gameObject);
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    public struct PathInfos
    {
        public Vector3 PositionStart;
        public Vector3 PositionEnd;
        public Vector3 AnchorStart;
        public Vector3 AnchorEnd;
    }
}
