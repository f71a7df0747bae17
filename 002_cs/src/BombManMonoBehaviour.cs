/*
 * Drives a bomb unit through a sequence of states on each MSG_COREPLAY_LOGIC_UPDATE message.
 * Initial creates the BombMan squad, the bullet part used for the blast, a hidden directional move
 * sprite and the listener. The bomb then flies its Bezier path (Shooted), scans for targets
 * (Hide), plays a jump-out animation, chases a target (Trace) and goes back through a jump-in
 * animation to Hide when no target is left. After every tick the logic unit's position sets the
 * bullet part and the transform. Explode deals range damage, spawns an effect and tears everything
 * down through DestroySelf.
 */
using System.Text;
using LockStep;
using UnityEngine;
using Vectrosity;

public class BombManMonoBehaviour : MonoBehaviour, IBullet, IPartsContainerHolder
{
    public enum BombState
    {
        Shooted,            //射击后状态
        Hide,               //隐藏状态
        Trace,              //追击状态
        Explode,            //引爆状态
        JumpOut,            //跳出状态
        JumpIn,             //跳入状态
    }

    /// <summary>
    /// Seconds between target scans while hidden.
    /// </summary>
    private const float SCAN_INTERVAL = 0.2f;
    [SerializeField]
    private exSpriteAnimation m_animation;
    [SerializeField]
    private GameObject m_shadow;
    [SerializeField]
    private exSprite m_BombSprite;
    private float m_runTime;       // 已运行时间
    private Sprite m_moveSprite;
    private SpriteBatchInfos m_moveSpriteBatchInfo;
    private Vector2 m_moveSpriteOriginSize;

    /// <summary>
    /// Given to the bullet part as its damage range, and compared in UpdateTrace to decide when to
    /// detonate.
    /// </summary>
    private float m_detonateRange;          // 检测引爆范围
    private BombManMonoBehaviour.BombState m_state;
    /// <summary>
    /// Timer shared by the states and zeroed by every SetState. It is the 0-to-1 path parameter in
    /// Shooted, the scan timer in Hide and the elapsed chase time in Trace.
    /// </summary>
    private float m_timer;
    private Unit m_target;
    public Shell.ShellPathInfos PathInfos;
    [HideInInspector]
    public float ShootLifeTime;


    /// <summary>
    /// Overwritten by Initial. It limits total running time and also chase time in Trace.
    /// </summary>
    private float m_lifeTime = 5f;                      // 出场持续时间

    private bool m_isWorking;
    private bool m_isMemoryValue;
    private BombMan m_unit;
    /// <summary>
    /// Counts down the length of the current jump animation.
    /// </summary>
    private float m_animTimer;

    private IPartsContainer m_partsContainer = new PartsContainer();
    private MemoryValue<Vector3> m_renderPosition = new MemoryValue<Vector3>();

    private float m_scale = 1f;

    /// <summary>
    /// 部件容器Id为Bullet的组件
    /// </summary>
    public PartBullet Bullet
    {
        // Awake adds this part once, so it exists before Initial runs.
        get { return this.PartsContainer.GetPart<PartBullet>(); }
    }
    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }

    private void Awake()
    {
        m_partsContainer.AddPart<PartBullet>();
        Log("Awake >>> Bombman Create");
    }

    /// <summary>
    /// Must run once after Awake. It creates the unit at pos, which the bullet and transform then
    /// follow, and subscribes LogicUpdate so the state machine starts in Shooted.
    /// </summary>
    public void Initial(int factionsId, int soldierId, float detonateRange, int level, float lifeTime, Vector3 pos)
    {
        //初始化Unit
        Squad lSquad = SoldiersManager.Instance.CreateASquadOfVer2(
                        soldierId,
                        factionsId,
                        UnitTeamType.Computer,
                        pos);

        m_unit = (BombMan)lSquad.FirstUnit;
        // The bomb's squad never shoots and cannot be selected; its damage comes only from Explode
        // through the bullet part.
        lSquad.DisableShoot = true;
        lSquad.DisableSelection = true;
        //子弹组件
        this.Bullet.Initial(m_unit.Position, m_unit, null, 0, this);
        m_detonateRange = detonateRange;
        this.Bullet.DamageRange = (FInt)this.m_detonateRange;
        m_isWorking = true;
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);

        this.m_lifeTime = lifeTime;
        this.m_runTime = 0.0f;
        this.SetState(BombManMonoBehaviour.BombState.Shooted);

        m_moveSpriteBatchInfo = SpriteManager.Instance.GetSpriteBatchInfos("Soldiers");
        SpriteElement spriteElement = m_moveSpriteBatchInfo.GetElement("BombPigments_0001");
        // Keeps the source sprite's aspect ratio: a 100x150 element gives ratio 1.5 and a 3 by 4.5
        // sprite at scale 1.
        float ratio = (float)spriteElement.OriginalHeight / (float)spriteElement.OriginalWidth;
        m_moveSpriteOriginSize = new Vector2(3f * m_scale, 3f * ratio * m_scale);
        m_moveSprite = m_moveSpriteBatchInfo.AddSprite(m_moveSpriteOriginSize.x, m_moveSpriteOriginSize.y, transform.position);
        m_moveSprite.Anchor = Sprite.EnumAnchor.Bottom;
        m_moveSprite.SetColor(new Color(0,0,0,1f));
        m_moveSpriteBatchInfo.SpriteBatch.UpdateBounds();
        // The move sprite stays hidden until the jump-out animation ends.
        m_moveSprite.hidden = true;
        m_moveSprite.SetUV(spriteElement);
        transform.position = m_unit.Position;
        transform.localScale *= m_scale;
        SetColor(factionsId);

        Log("Initial >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}", m_unit.Position, Bullet.Position, transform.position);
    }

	/// <summary>
	/// Only bombs of the controlled player's faction get the alternative material on every child
	/// renderer; all others keep their prefab materials.
	/// </summary>
	private void SetColor(int factionId)
	{
		Material material = Resources.Load( "RuntimeModification/Materials/BombsAtlasSelf" ) as Material;
		if (factionId == BattleDataCenter.Instance.CtrledPlayerFactionId) {
			foreach(var skinRender in this.GetComponentsInChildren<Renderer>())
			{
				skinRender.material = material;
			}
		}
		
	}

    /// <summary>
    /// UNIT逻辑突变表现同步
    /// </summary>
    /// <param name="dt"></param>
    private void LogicUpdate(float dt)
    {
        if (!m_isWorking)
        {
            return;
        }

        //用MSG_COREPLAY_LOGIC_UPDATE管理自身动画的播放
        //1.炸弹兵在MSG_COREPLAY_LOGIC_UPDATE里通过状态管理自身状态的播放
        Log("LogicUpdate >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}, m_state:{3}", m_unit.Position, Bullet.Position, transform.position, m_state);
        // Lifetime is checked before the state update. Once running time passes m_lifeTime, the
        // bomb explodes in any state, even mid-flight.
        m_runTime += dt;
        if (this.m_runTime > this.m_lifeTime)
        {
            this.Explode();
            return;
        }

        switch (m_state)
        {
            case BombManMonoBehaviour.BombState.Shooted:
                this.UpdateShooted(dt);
                break;
            case BombManMonoBehaviour.BombState.Hide:
                this.UpdateHide(dt);
                break;
            case BombManMonoBehaviour.BombState.Explode:
                this.UpdateExplode(dt);
                break;
            case BombManMonoBehaviour.BombState.Trace:
                this.UpdateTrace(dt);
                break;
            case BombManMonoBehaviour.BombState.JumpIn:
                this.UpdateJumpIn(dt);
                break;
            case BombManMonoBehaviour.BombState.JumpOut:
                this.UpdateJumpOut(dt);
                break;
        }
        // The states move only m_unit; the bullet part and the transform are synced to it here
        // after each step.
        this.Bullet.Position = m_unit.Position;
        transform.position = m_unit.Position;
    }


    public void DestroySelf()
    {
        Log("DestroySelf >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}, m_state:{3}", m_unit.Position, Bullet.Position, transform.position, m_state);
        //先移除逻辑
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
        m_unit.Destroy();

        m_isWorking = false;

        // The move sprite was added to the shared "Soldiers" batch, so it is removed from that
        // batch's manager explicitly.
        m_moveSprite.manager.RemoveSprite(m_moveSprite);
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        // Also unsubscribes when the object is destroyed without going through DestroySelf.
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void Explode()
    {
        Log("Explode >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}", m_unit.Position, Bullet.Position, transform.position);
        // Deals the range damage whose radius Initial set to m_detonateRange, before the effect is
        // spawned.
        Bullet.DoRangeAttack(false);
        Vector3 center = new Vector3(-0.34f, -0.21f, -0.9f);
        Vector3 pos = m_unit.Position;
        pos.y = 0;
        Quaternion rot = Quaternion.identity;
        // The effect is placed at ground height under the unit, moved by a fixed offset and tilted
        // by 30 and 45 degrees.
        center = new Vector3(1.3f, 0.8f, 1.45f);
        rot = Quaternion.Euler(30, 45, 0);
        pos = pos + center;
        GameObject explosion = GameObjectExtension.Instantiate("Feedbacks/Explosion", pos, rot);
        explosion.transform.localScale = Vector3.one * 0.4f * this.m_scale;
        this.DestroySelf();

    }

    public bool IsWorking()
    {
        return this.m_isWorking;
    }

    private void UpdateShooted(float dt)
    {
        // Progress along the path. With ShootLifeTime 0.5 and dt 0.1, the parameter grows by 0.2
        // per tick and reaches 1 after five ticks.
        this.m_timer += dt / this.ShootLifeTime;

        // 调用shell更新数据
        this.m_renderPosition.Value = VectorLine.GetBezierPoint3D(ref this.PathInfos.PositionStart, ref this.PathInfos.AnchorStart, ref this.PathInfos.PositionEnd, ref this.PathInfos.AnchorEnd, this.m_timer);
        this.m_isMemoryValue = true;

        // The logic unit is moved only when the flight ends, straight to the path end, before the
        // hidden sprite is shown.
        if (this.m_timer >= 1f)
        {
            this.m_isMemoryValue = false;
            m_unit.Position = this.PathInfos.PositionEnd;
            this.SetState(BombManMonoBehaviour.BombState.Hide);

            exAtlas atlas = this.m_BombSprite.atlas;
            int index = atlas.GetIndexByName("BombManHide");
            m_BombSprite.SetSprite(atlas, index);
            m_BombSprite.scale = new Vector2(0.03f, 0.03f);
        }
    }

    private void UpdateHide(float dt)
    {
        m_timer += dt;
        // Scans only every SCAN_INTERVAL seconds; finding a target starts the jump-out.
        if (this.m_timer < BombManMonoBehaviour.SCAN_INTERVAL)
        {
            return;
        }
        this.m_timer = 0f;
        Unit tget = Unit.GetTopPriorTargetInRange(this.m_unit);
        // 如果找到敌人就从跳出隐藏状态
        if (tget != null)
        {
            this.m_target = tget;
            this.JumpOut();
        }
    }

    private void UpdateJumpIn(float dt)
    {
        // When the jump-in animation has run out, the bomb returns to Hide and shows its hidden
        // sprite and shadow again.
        this.m_animTimer -= dt;
        if (this.m_animTimer < 0)
        {
            Log("UpdateJumpIn >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}", m_unit.Position, Bullet.Position, transform.position);
            this.SetState(BombManMonoBehaviour.BombState.Hide);
            m_animation.gameObject.SetActive(false);
            m_BombSprite.gameObject.SetActive(true);
            m_shadow.SetActive(true);
        }
    }
    private void UpdateJumpOut(float dt)
    {
        // When the jump-out animation has run out, the chase starts with the animated object off
        // and the move sprite shown.
        this.m_animTimer -= dt;
        if (this.m_animTimer < 0)
        {
            Log("UpdateJumpOut >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}", m_unit.Position, Bullet.Position, transform.position);
            this.SetState(BombManMonoBehaviour.BombState.Trace);
            m_animation.gameObject.SetActive(false);
            m_shadow.SetActive(true);
            m_moveSprite.hidden = false;
        }
    }

    /// <summary>
    /// 更新自爆兵状态
    /// </summary>
    /// <param name="state"></param>
    private void SetState(BombManMonoBehaviour.BombState state)
    {
        // Every state change zeroes m_timer, so each state's timing starts fresh. JumpOut and
        // JumpIn set m_animTimer separately.
        this.m_timer = 0f;
        this.m_state = state;
    }

    private void UpdateTrace(float dt)
    {
        m_timer += dt;
        // A missing or dead target is replaced by a new priority search; if none is found, the
        // bomb hides again.
        if (this.m_target == null || this.m_target.Life <= 0)
        {
            this.m_target = Unit.GetTopPriorTargetInRange(this.m_unit);
            if (this.m_target == null)
            {
                this.JumpIn();
                return;
            }
        }
        Vector3 disVec = this.m_target.Position - this.m_unit.Position;
        float disSqu = disVec.sqrMagnitude;
        UpdateMoveSprite(disVec);
        Log("UpdateTrace1 >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}", m_unit.Position, Bullet.Position, transform.position);
        // Explodes when within detonation range or when chase time exceeds m_lifeTime. Otherwise
        // it steps toward the target by the MoveSpeed stat times dt.
        if (disSqu <= this.m_detonateRange || m_timer > m_lifeTime)
        {
            this.Explode();
        }
        else
        {            
            Vector3 dirNoramlized = disVec.normalized;
            this.m_unit.Position += dirNoramlized * (this.m_unit.GetBattleStats(CorePlayStatsAttributeType.MoveSpeed, 0) * dt);
        }
        Log("UpdateTrace2 >>> UnitPosition:{0}, BulletPosition:{1}, transform.position:{2}", m_unit.Position, Bullet.Position, transform.position);
    }

    private void UpdateExplode(float dt)
    {
    }

    private void JumpOut()
    {
        m_animation.gameObject.SetActive(true);
        m_animation.Play("BombMan_JumpOut");
        // The jump state lasts exactly the length of the clip just started.
        m_animTimer = m_animation.GetCurrentAnimation().length;
        Log("JumpOut >>> m_animTimer:{0}", m_animTimer);
        m_BombSprite.gameObject.SetActive(false);
		m_shadow.SetActive(false);
        SetState(BombManMonoBehaviour.BombState.JumpOut);
        m_BombSprite.gameObject.SetActive(false);
    }

    private void JumpIn()
    {
        m_animation.gameObject.SetActive(true);
        m_animation.Play("BombMan_JumpIn");
        m_animTimer = m_animation.GetCurrentAnimation().length;
        Log("JumpIn >>> m_animTimer:{0}", m_animTimer);
        m_shadow.SetActive(false);
        SetState(BombManMonoBehaviour.BombState.JumpIn);
        m_moveSprite.hidden = true;
    }

    private void UpdateMoveSprite(Vector3 direction)
    {
        // Keeps the move sprite under the bomb at a fixed height and sorts it by x+z, so a larger
        // x+z gives a lower draw layer.
        m_moveSprite.SetPosition(new Vector3(transform.position.x, -0.5f, transform.position.z), false);
        m_moveSprite.SetDrawLayer(-(int)((transform.position.x + transform.position.z) *1000));
        // Subtracts pi/4 from the heading, wraps values below -pi and splits the result into eight
        // pi/4 sectors. Direction (1,0,1) gives angle 0 and index 0, while (0,0,1) gives -pi/4 and
        // index 7.
        float angle = Mathf.Atan2(direction.x, direction.z) - Mathf.PI / 4f;
        if (angle < -Mathf.PI)
        {
            angle += Mathf.PI * 2f;
        }
        int dirIndex;
        if (angle >= 0f)
        {
            if (angle < (Mathf.PI / 8f))
            {
                dirIndex = 0;
            }
            else if (angle < (3f * Mathf.PI / 8f))
            {
                dirIndex = 1;
            }
            else if (angle < (5f * Mathf.PI / 8f))
            {
                dirIndex = 2;
            }
            else if (angle < (7f * Mathf.PI / 8f))
            {
                dirIndex = 3;
            }
            else
            {
                dirIndex = 4;
            }
        }
        else if (angle > (-Mathf.PI / 8f))
        {
            dirIndex = 0;
        }
        else
        {
            if (angle > (-3f * Mathf.PI / 8f))
            {
                dirIndex = 7;
            }
            else if (angle > (-5f * Mathf.PI / 8f))
            {
                dirIndex = 6;
            }
            else if (angle > (-7f * Mathf.PI / 8f))
            {
                dirIndex = 5;
            }
            else
            {
                dirIndex = 4;
            }
        }
        // Indices 1, 6 and 5 reuse the images of 7, 2 and 3 with the UVs swapped horizontally, so
        // only five direction images are used.
        bool flipX = false;
        if (dirIndex == 1)
        {
            dirIndex = 7;
            flipX = true;
        }
        else if (dirIndex == 6)
        {
            dirIndex = 2;
            flipX = true;
        }
        if (dirIndex == 5)
        {
            dirIndex = 3;
            flipX = true;
        }
        string spriteName = "BombPigments_000" + SoldierRender.s_textureDirections[dirIndex];
        var element = m_moveSpriteBatchInfo.GetElement(spriteName);
        // If the element is missing from the batch, the previous image stays in place.
        if (element != null)
        {
            var uv = element.UVs;
            if (flipX)
            {
                float temp = uv.xMin;
                uv.xMin = uv.xMax;
                uv.xMax = temp;
            }
            m_moveSprite.SetUV(element, uv);
        }

        float spriteX = m_moveSpriteOriginSize.x;
        float spriteY = m_moveSpriteOriginSize.y;
        // The sprite's height bobs by up to 0.5 around its original height as m_timer runs.
        m_moveSprite.SetSizeXY(spriteX, spriteY + Mathf.Sin(m_timer * 30) * 0.5f);
    }

    public void Log(string str, params object[] args)
    {
        // The message is formatted only when determinism logging is on.
        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            StringBuilder builder = Utility.GetLogBuilder();
            builder.AppendFormat(str, args);
            LSDeterminismTester.LogLogicBehaviour(builder.ToString());
        }
    }
}
