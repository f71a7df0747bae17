/*
 * Unity component that holds the tank's tuning values, creates an Apocalypse unit and lays mines
 * while the tank moves. Each MovingAction call advances a timer. When the timer passes
 * BombInterval, a mine squad is created at the tank position with an enemy id of a controlled
 * player. Its MineFieldBehavior, if present, receives this component's scale, hiding range, AI
 * script and lifetime.
 */
using UnityEngine;

public class ApocalypseMonoBehavior : UnitMonoBehaviour
{
    public int TankLevel = 1;
    public GameObject Turret;
    public GameObject Turret_Tube;
    public GameObject TankModel;
    public GameObject Tracks;
    public Transform Smoke1Offset;
    public Transform Smoke2Offset;
    public Transform CanonPosition;
    public float HeightShoot = 1.1f;
    public float TankMoveRotation = 30f;
    public float TankLoadScale = 1f;
    [Header("炮塔/车身旋转速度")]
    public float RotationSpeed = 300f;
    [Header("炮塔伤害")]
    public float DeadDamage;
    [Header("炮弹飞行速度")]
    public float BulletSpeedMax = 65f;
    [Header("炮弹伤害范围")]
    public float BulletDamageArea = 7f;
    [Header("丢地雷的时间间隔")]
    public float BombInterval = 0.5f;
    [Header("地雷的战斗ID")]
    public int unitId = 2501;
    [Header("隐身范围")]
    public float hidingRange;
    [Header("坦克移动最后一段距离减速速度")]
    public float SpeedSlow = 50f;
    [Header("生存时间，0位为无生存时间")]
    public float lifeTime;
    [Header("地雷AI")]
    public TextAsset scriptAsset;
    [Header("触发狂轰滥炸的生命值百分比,注：由大到小,0-1之间的小数")]
    [Range(0f, 1f)]
    public float[] lifePersents;
    [Header("预警持续时间")]
    public float warningTime;
    float m_bombTimer;

    protected override Unit CreateUnit()
    {
        return new Apocalypse();
    }

    /// <summary>
    /// Adds dt to the timer and resets it to zero instead of carrying the remainder over. With
    /// BombInterval 0.5 and dt 0.2, a mine drops on every third call (0.6 &gt; 0.5).
    /// </summary>
    public void MovingAction(float dt)
    {
        m_bombTimer += dt;
        if (m_bombTimer > BombInterval)
        {
            m_bombTimer = 0;
            CreateBomb();
        }
    }

    void CreateBomb()
    {
        int enemyId = BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId();
        Squad s = Mine.Create(unitId, enemyId, this.transform.position);
        MineFieldBehavior mfb = s.FirstUnit.GameObject.GetComponent<MineFieldBehavior>();
        // If the mine prefab has no MineFieldBehavior, the mine is left as created.
        if (mfb != null)
        {
            mfb.transform.localScale = transform.localScale;
            mfb.HidingRange = hidingRange;
            mfb.script.ScriptAsset = scriptAsset;
            mfb.trigger.unit = s.FirstUnit;
            mfb.trigger.lifeTime = FInt.Create(lifeTime);
        }
    }
}
