/*
 * Runs a timed tactical skill in a PVP battle and supplies the shared machinery that concrete
 * skills drive from their Cast and LOGIC_UPDATE overrides. Initialize loads the level data, builds
 * the damage tick schedule and sets the ranges, and the subclasses then move phase along and call
 * the helpers here. A drop point comes from the hand-release direction, the own squad centre, or a
 * target clamped to the available range. Warning and effect objects are spawned around
 * SkillCenterPos, which SetFireZone sets. Damage flows from DoRangeAttack through DoDamageToTarget
 * and ApplyDamage to DoSingelAttack and CaculateFinalDamage, and Clean tears the visuals down.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class InitiativeSkillItem
{
    protected float WarningTimeCnt;
    /// <summary>
    /// Set by SetFireZone; the warning objects and the bullet range effect are placed here, so it
    /// must be set before they are shown.
    /// </summary>
    protected Vector3 SkillCenterPos;

    // 投放点类型
    public enum SkillDropPointType
    {
        // 己方部队中心
        PlayerSquadCenter = 0,
        // 自动狙击
        FindTarget = 1,
    }

    public int m_factionId;

    // 技能各阶段的状态
    public enum SkillPhase
    {
        WAITING = 0,

        // 警示
        WARNING = 1,

        // 预施法
        PRECAST = 2,

        // 释放
        CASTING = 3,

        // 结束
        FINISH = 4,
    }

    // 施法耗时
    protected float castingTimer = 0;

    // 技能Id
    protected int m_skillId;
    protected int m_skillLevel;

    // 伤害频次
    protected class damageFrequence
    {
        /// <summary>
        /// Milliseconds, in the same unit as attackTime and attackFrequency from the level data.
        /// </summary>
        public int damageTime;
        /// <summary>
        /// Starts false, so every tick is pending right after Initialize.
        /// </summary>
        public bool isDone;

        public damageFrequence(int time)
        {
            damageTime = time;
            isDone = false;
        }
    }

    // 技能阶段
    public SkillPhase phase = SkillPhase.WAITING;

    /// <summary>
    /// Filled only by Initialize, and never cleared there, so initializing the same instance again
    /// appends a second schedule.
    /// </summary>
    protected List<damageFrequence> damageTime = new List<damageFrequence>();

    public abstract void Cast();
    public abstract void LOGIC_UPDATE(float time);

    // 技能特效
    public GameObject m_damageEffects;
    GameObject m_warningObject;

    GameObject m_rangeObject;

    // 狂暴特效
    GameObject m_rampageEffect;

    // 火箭特效
    GameObject m_fireRocketEffect;

    /// <summary>
    /// Default of one second; Initialize replaces it with the skill's warningTime converted from
    /// milliseconds.
    /// </summary>
    protected float WarningTime = 1f;
    protected Vector3 m_direction;
    /// <summary>
    /// Replaced by AvailableRange; it is the radius FindTarget clamps to and the size of the range
    /// ring.
    /// </summary>
    protected float range = 100;

    /// <summary>
    /// Used as the enemy search radius and as the base for every effect and warning scale.
    /// </summary>
    float damageRange=5;
    int dropAreaType =1;
    int skillType =1;

    /// <summary>
    /// Skill duration in seconds, taken from lastTime in milliseconds.
    /// </summary>
    protected float overTime = 3;

    public int SkillId
    {
        get { return m_skillId; }
    }

    /// <summary>
    /// 战术卡的初始化信息
    /// </summary>
    /// <param name="skillId"> 技能Id </param>
    /// <param name="factionid"> 阵营Id </param>
    /// <param name="level"> 技能等级 </param>
    public void Initialize(int skillId, int factionid , int level , Vector3 direction)
    {
        m_skillId = skillId;
        m_skillLevel = level;
        m_factionId = factionid;
        m_direction = direction;
        phase = SkillPhase.WAITING;
        // 获取战术卡等级的Skillinfo
        m_skilldata = ResBinData.Instance.GetPvpSkillDataByIdLv(m_skillId, m_skillLevel);

        // A schedule is built only for exactly one attackTime entry. For example, attackTime
        // [500], frequency 1000 and lastTime 3000 give 3000/1000+1 = 4 ticks at 500, 1500, 2500
        // and 3500; integer division means a lastTime of 2500 gives 3 ticks.
        if (m_skilldata.attackTime != null && m_skilldata.attackTime.Count == 1)
        {
            int firstime = m_skilldata.attackTime[0];
            int frequence = m_skilldata.attackFrequency;
            int damageTimes = m_skilldata.lastTime / m_skilldata.attackFrequency + 1;
            for (int j = 0; j < damageTimes; ++j)
            {
                damageTime.Add(new damageFrequence(firstime + frequence * j));
            }
        }

        // The float divisor keeps fractions, so 2500 becomes 2.5 seconds.
        overTime = m_skilldata.lastTime / 1000f;
        range = m_skilldata.AvailableRange;
        damageRange = m_skilldata.effectRange;
        dropAreaType = m_skilldata.dropArea;
        skillType = m_skilldata.skillType;

        dataconfig.PvpSkillInfo tempskilldata = ResBinData.Instance.GetPvpSkillInfoById(m_skillId);
        // The warning time comes from the per-skill info, not the per-level data.
        WarningTime = (float)tempskilldata.warningTime/1000f;
    }

    /// <summary>
    /// The own controlled faction gets its own colour; any other faction gets the controlled
    /// player's enemy colour.
    /// </summary>
    Color GetColorByFactionId(int factionId)
    {
        if(factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
            return BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);

        return BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId);
    }

    public void drawDamageEffects()
    {
        // Needs m_warningObject to exist already, because the effect is parented to it and centred
        // there.
        m_damageEffects = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_huojianyu" , Vector3.zero , Quaternion.Euler(Vector3.zero));
        m_damageEffects.transform.SetParent(m_warningObject.transform);
        m_damageEffects.transform.localPosition = Vector3.zero;
        // damageRange 5 gives a scale of 0.3.
        SetFireRainEffectSize(m_damageEffects, damageRange / 10f * 0.6f);
    }

    public void drawRampageEffects(Vector3 position)
    {
        // Created once and reused; later calls only move it.
        if(m_rampageEffect == null)
            m_rampageEffect = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_kuangbao", Vector3.zero, Quaternion.Euler(Vector3.zero));
        m_rampageEffect.transform.localPosition = position;
    }
    public void drawFireRocketEffects()
    {
        // Created once and reused, then reattached to the current warning object.
        if (m_fireRocketEffect == null)
            m_fireRocketEffect = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_huojian", Vector3.zero, Quaternion.Euler(Vector3.zero));
        m_fireRocketEffect.transform.SetParent(m_warningObject.transform);
        m_fireRocketEffect.transform.localPosition = Vector3.zero;
        // The colours always come from the controlled player's own and enemy colours, whatever
        // m_factionId is.
        GenericTool.SetParticleSystemColor(m_fireRocketEffect, BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId), BattleDataCenter.Instance.GetEnemyColor(BattleDataCenter.Instance.CtrledPlayerFactionId));
    }

    void SetFireRainEffectSize(GameObject obj , float scale)
    {
        // The FireStart offset is multiplied, not set, so calling this twice on one object would
        // compound the scale.
        obj.transform.Find("FireStart").transform.localPosition *= scale;
        GenericTool.ScaleParticleSystem(obj, scale);
    }

    protected void ShowWarningArea()
    {
        phase = SkillPhase.WARNING;

        // A new warning object is made on every call, unlike ShowFireRocketWarningArea, which
        // reuses one.
        m_warningObject = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_yujing", SkillCenterPos, Quaternion.identity);
        m_warningObject.transform.position = SkillCenterPos;

        // damageRange 5 gives a start size of 15.
        SetWarningSize(damageRange / 10f * 30);
    }
    void SetWarningSize(float size)
    {
        m_warningObject.GetComponent<ParticleSystem>().startSize = size;
        m_warningObject.transform.Find("biggerRing").GetComponent<ParticleSystem>().startSize = size;
        // The inner ring is drawn at 80% of the outer size.
        m_warningObject.transform.Find("smallerRing").GetComponent<ParticleSystem>().startSize = size * 0.8f;
    }

    protected void ShowFireRocketWarningArea()
    {
        phase = SkillPhase.WARNING;
        float scale = damageRange / 10f * 0.6f;
        if (m_warningObject == null)
        {
            m_warningObject = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_huojian_yujing", SkillCenterPos, Quaternion.identity);
        }
        m_warningObject.transform.position = SkillCenterPos;
        // damageRange 10 gives a uniform scale of 0.6.
        m_warningObject.transform.localScale = new Vector3(scale, scale, scale);
    }

    public void SetFireZone(Vector3 pos)
    {
        SkillCenterPos = pos;
    }

    public void PlayBulletFireRangeAnimation()
    {
        m_damageEffects = GameObjectExtension.Instantiate("PVPInitiativeSkill/ef_zibaobing", SkillCenterPos, Quaternion.Euler(new Vector3(270, 0, 0)));
        m_damageEffects.transform.position = SkillCenterPos;
    }

    protected void FlashAvailableRange()
    {
        // The ring is centred on the own squad with radius range and tinted by faction.
        m_rangeObject = GameObjectExtension.Instantiate("PVPInitiativeSkill/SkillRangeRender" , GetPlayerSquadCenter(), Quaternion.identity);
        m_rangeObject.GetComponent<InitiativeSkillRangeRender>().SetSize(range);

        m_rangeObject.GetComponent<InitiativeSkillRangeRender>().SetColor(GetColorByFactionId( m_factionId));
        m_rangeObject.GetComponent<InitiativeSkillRangeRender>().Show();
    }

    /// <summary>
    /// The range, damage and rampage objects are destroyed, while the rocket and warning objects
    /// are only deactivated and their references dropped, so later calls create new ones.
    /// </summary>
    public virtual void Clean()
    {
        GameObject.Destroy(m_rangeObject);
        GameObject.Destroy(m_damageEffects);
        GameObject.Destroy(m_rampageEffect);
        if (m_fireRocketEffect != null)
        {
            m_fireRocketEffect.SetActive(false);
            m_fireRocketEffect = null;
        }
        if (m_warningObject != null)
        {
            m_warningObject.SetActive(false);
            m_warningObject = null;
        }
    }

    protected Vector3 GetSkillDropPoint(SkillDropPointType type)
    {
        // A hand-released skill ignores type and uses m_direction as the drop position.
        if (ResBinData.Instance.GetPvpSkillInfoById( m_skillId).isHandRelease)
        {
            return m_direction;
        }
        switch (type)
        {
            case SkillDropPointType.PlayerSquadCenter:
                return GetPlayerSquadCenter();
            case SkillDropPointType.FindTarget:
                return FindTarget();
        }
        // Reached only for values outside the two enum cases.
        return Vector3.zero;
    }

    protected Vector3 FindTarget()
    {
        Vector3 pos = Vector3.zero;
        Vector3 squadCenter = GetPlayerSquadCenter();
        Vector3 target = m_direction;
        // Comparing squared lengths avoids a square root. For example, a squad centre of (0,0,0),
        // range 100 and target (300,0,0) give (100,0,0).
        if ((squadCenter - target).sqrMagnitude <= range * range)
        {
            pos = target;
        }
        else
        {
            Vector3 dir = target - squadCenter;
            dir.Normalize();
            pos = squadCenter + dir * range;
        }
        return pos;
    }

    protected Vector3 GetPlayerSquadCenter()
    {
        return CorePlayManager.Instance.GetManulSquadCenter(m_factionId);
    }

    /// <summary>
    /// Relative to the controlled player: for its faction this returns an enemy squad centre, and
    /// for any other faction it returns the controlled player's squad centre.
    /// </summary>
    Vector3 GetOppoSquadCenter()
    {
        if (m_factionId == BattleDataCenter.Instance.CtrledPlayerFactionId)
        {
            return CorePlayManager.Instance.GetManulSquadCenter(BattleDataCenter.Instance.GetOneCtrledPlayersEnemyId());
        }
        else
        {
            return CorePlayManager.Instance.GetManulSquadCenter(BattleDataCenter.Instance.CtrledPlayerFactionId);
        }
    }

    /// <summary>
    /// Static, so it is shared by every skill instance and replaced by each search result.
    /// </summary>
    static List<Unit> s_comUsedList = new List<Unit>();
    // 在中心点位置投放攻击区域
    public bool DoRangeAttack(Vector3 pos)
    {
        // Each unit found is pushed away from pos.
        s_comUsedList = CorePlayManager.Instance.SearchForEnemy(pos, damageRange, m_factionId);
        bool hitAny = s_comUsedList.Count > 0;
        for (int i = 0; i < s_comUsedList.Count; ++i)
        {
            Unit unit = s_comUsedList[i];

            DoDamageToTarget(unit, pos);
        }
        return hitAny;
    }
    public bool DoRangeAttack(Vector3 center , float radius)
    {
        // Passes both radius and damageRange to the search, and pushes from center.
        s_comUsedList = CorePlayManager.Instance.SearchForEnemy(center , radius,  damageRange, m_factionId);
        bool hitAny = s_comUsedList.Count > 0;
        for (int i = 0; i < s_comUsedList.Count; ++i)
        {
            Unit unit = s_comUsedList[i];

            DoDamageToTarget(unit, center);
        }
        return hitAny;
    }

    // 对附近的单位进行伤害结算
    public void DoDamageToTarget(Unit targetUnit)
    {
        if (targetUnit == null)
            return;

        if (targetUnit.IsDead)
            return;

        // A zero vector stays zero after Normalize, so the unit is damaged and its push is reset
        // without any displacement.
        var directionProjectile = Vector3.zero;
        directionProjectile.y = 0;
        directionProjectile.Normalize();

        ApplyDamage(targetUnit, directionProjectile);
    }

    // Range hits push the unit away from the attack's centre.
    void DoDamageToTarget(Unit targetUnit, Vector3 center)
    {
        if (targetUnit == null || targetUnit.IsDead)
            return;

        var directionProjectile = targetUnit.Position - center;
        // Zeroing y keeps the push horizontal; a unit exactly at the centre gets a zero direction.
        directionProjectile.y = 0;
        directionProjectile.Normalize();

        ApplyDamage(targetUnit, directionProjectile);
    }


    protected void ApplyDamage(Unit targetUnit , Vector3 directionProjectile)
    {
        // Damage applies to any Unit; only a Mercenary is pushed.
        DoSingelAttack(targetUnit);

        var soldier = targetUnit as Mercenary;
        if (soldier == null)
        {
            return;
        }
        var fromPos = soldier.Position;

        // A push already underway keeps its original start position, so chained pushes are
        // measured from that first point.
        if (soldier.PushForce != null)
        {
            fromPos = soldier.PushForce.InitialPosition;
        }
        soldier.PushForce = new PushUnit();

        var pushForceMagnitude = soldier.TeamInformation.PushBaseForce;
        if (soldier.IsLeader)
        {
            // Leaders are pushed with a tenth of the base force.
            pushForceMagnitude /= 10;
        }
        soldier.PushForce.InitialPosition = fromPos;
        soldier.PushForce.Direction = directionProjectile * pushForceMagnitude;
        soldier.PushForce.Timer = soldier.TeamInformation.PushDuration;
    }

    public void DoSingelAttack(Unit targetUnit)
    {
        var finalDamage = CaculateFinalDamage(targetUnit);
        BattleCalculator.DoDamage((float)finalDamage, m_skillId ,targetUnit, m_factionId, AttackerStamp.Normal, true);
    }

    /// <summary>
    /// Filled by Initialize; CaculateFinalDamage fetches the same id and level again rather than
    /// reading it.
    /// </summary>
    public dataconfig.PvpSkillData m_skilldata;
    float CaculateFinalDamage(Unit target)
    {
        dataconfig.PvpSkillData skillInfo = ResBinData.Instance.GetPvpSkillDataByIdLv(m_skillId, m_skillLevel);
        float percentDamage = skillInfo.PercentDamage;
        float finalDamage = skillInfo.RealDamage;
        // Only the first matching case scales the damage: towers, then siege engines, then bosses,
        // then team type. A target matching none takes unscaled damage.
        if ((int)target.PartBattleUnitInfo.UnitSubType == EnvironmentController.Instance.BackTowerType || (int)target.PartBattleUnitInfo.UnitSubType == EnvironmentController.Instance.FrontTowerType)
        {
            percentDamage *= skillInfo.ToTowerDamage / 100f;
            finalDamage *= skillInfo.ToTowerDamage / 100f;
        }
        else if (target.PartBattleUnitInfo.UnitSubType == cs.EnmCorpsType.SIEGE_ENGINE)
        {
            percentDamage *= skillInfo.ToSummonDamage / 100f;
            finalDamage *= skillInfo.ToSummonDamage / 100f;
        }
        else if (target.PartBattleUnitInfo.UnitSubType == cs.EnmCorpsType.PVPBOSS)
        {
            percentDamage *= skillInfo.ToWildsDamage / 100f;
            finalDamage *= skillInfo.ToWildsDamage / 100f;
        }
        else if (target.Squad.TeamType == UnitTeamType.Player)
        {
            percentDamage *= skillInfo.ToSoldierDamage/100f;
            finalDamage *= skillInfo.ToSoldierDamage / 100f;
        }
        else if (target.Squad.TeamType == UnitTeamType.Computer)
        {
            percentDamage *= skillInfo.ToAiDamage / 100f;
            finalDamage *= skillInfo.ToAiDamage / 100f;
        }
        // For example, RealDamage 200, PercentDamage 10, ToSoldierDamage 50 and InitialLife 1000
        // give 100 + 1000*0.05 = 150.
        finalDamage += target.InitialLife.FloatValue * (percentDamage / 100f);
        return finalDamage;
    }
}
