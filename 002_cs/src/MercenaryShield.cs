/*
 * A shield mercenary whose targeting is changed by two tech-tree entries read at Initialize. One
 * lets it hunt Tesla units; the other stores a damage percentage for shield explosions. On its
 * first LogicUpdate it caches every Tesla unit in every squad. FindTarget then prefers the closest
 * cached Tesla in attack range, and a Tesla found dead shortens the shield skill's cooldown and
 * leaves the cache. Shoot fires a fast special beam at a live Tesla target and otherwise falls
 * back to the base shot; UpdateShootTeslaSound keeps a looping beam sound in step. Each update
 * also advances any held EnergyShield and moves a ground shadow with the unit. Hits from Tesla
 * attackers are ignored.
 */
using System.Collections.Generic;
using cs;
using UnityEngine;

[System.Serializable]
public class MercenaryShieldInfos :  MercenaryBehaviourInfos
{
    [Header("AI Design")]
    public float ShieldRadius;
    public int ShieldLife;
    public float ShieldSustainTime;
    public float ShidldExplodeDamageRaiusFactor;
}
public class MercenaryShield : Mercenary
{    
    private const int SHILED_EXPLPDE_DAMAGE_TECH_ID = 12120303;
    private const int TESLA_ATTACK_TECH_ID = 12120305;
    
    /// <summary>
    /// Any shield held here is advanced, re-centred and released in LogicUpdate, and removed in
    /// DisappearAndDestroy.
    /// </summary>
    private EnergyShield m_shield;
    private bool m_isShieldExplodeCreateDamage;
    private float m_shiledDamagePercentage;

    private bool m_findTesla;
    private List<Unit> m_teslaList = new List<Unit>();
    private Unit m_targetTesla;
    private bool m_isPlayingShootTesla;
    private bool m_isAttackTesla;
    /// <summary>
    /// The beam travels at 50, so a Tesla 25 units away gives a lifetime of 0.5.
    /// </summary>
    private float m_specialShootSpeed = 50;
    /// <summary>
    /// Divisor for the ShootTimer increment after a beam shot. With an AttackRate of 2, each beam
    /// adds 0.08.
    /// </summary>
    private float m_specialShootSpeedTimes = 25;
    private float m_shieldCdRecoverTime;


    private GameObject m_shadow;

    private BulletParameter bullet;

    public MercenaryShield()
    {

    }
    public override void Initialize()
    {
        base.Initialize();
        // The shadow is moved to the unit's ground position on each LogicUpdate and hidden in
        // DisappearAndDestroy.
        m_shadow = GameObjectExtension.Instantiate("ShadowCircle", Position, Quaternion.Euler(30.0f, 45.0f, 0.0f));

        CheckAttackTeslaTech();
        CheckShieldExplodeTech();
    }
    void CheckAttackTeslaTech()
    {
        // A level of 0 disables Tesla hunting and leaves the cooldown reduction at its default 0.
        // At a higher level, attri_realnum for that level becomes the amount the cooldown is cut
        // per dead Tesla. The result is logged either way.
        int level = BattleDataCenter.Instance.GetTechLevel(TESLA_ATTACK_TECH_ID, GetPlayerTag());
        if(level > 0)
        {
            m_isAttackTesla = true;
            dataconfig.BaseTechTree tb = ResBinData.Instance.GetBaseTTByIdAndLv(TESLA_ATTACK_TECH_ID, level);
            m_shieldCdRecoverTime = tb.attri_realnum;
        }
        else
        {
            m_isAttackTesla = false;
        }
        BattleInfoLogger.LogCustomBattleTechStatsInfo(this.PartBattleUnitInfo.UnitSubType, 
            CorePlayStatsAttributeType.SkillUnlock, UnitState, m_isAttackTesla, m_shieldCdRecoverTime,
            TESLA_ATTACK_TECH_ID, "电塔克星");
    }

    void CheckShieldExplodeTech()
    {
        // Same pattern: a positive level enables the explosion damage and reads its percentage
        // from the tech table, otherwise both are reset.
        int level = BattleDataCenter.Instance.GetTechLevel(SHILED_EXPLPDE_DAMAGE_TECH_ID, GetPlayerTag());
        if (level > 0)
        {
            m_isShieldExplodeCreateDamage = true;
            dataconfig.BaseTechTree tb = ResBinData.Instance.GetBaseTTByIdAndLv(SHILED_EXPLPDE_DAMAGE_TECH_ID, level);
            m_shiledDamagePercentage = tb.attri_realnum;
        }
        else
        {
            m_isShieldExplodeCreateDamage = false;
            m_shiledDamagePercentage = 0f;
            
        }
        BattleInfoLogger.LogCustomBattleTechStatsInfo(this.PartBattleUnitInfo.UnitSubType,
            CorePlayStatsAttributeType.SkillUnlock, UnitState, m_isShieldExplodeCreateDamage, m_shiledDamagePercentage,
            SHILED_EXPLPDE_DAMAGE_TECH_ID, "护罩爆破");
    }

    public override SoldierRender LoadRender()
    {
        return new MerceShieldRender(this.Squad.FactionsId, TeamType, IsLeader);
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        // The scan runs once. Tesla units added to squads after the first update are not in the
        // cache.
        if(!m_findTesla)
        {
            FindTesla();
        }
        base.LogicUpdate(stopMove, dt);
        if(m_shield != null)
        {
            m_shield.LogicUpdate(dt);

            // A finished shield is dropped and the skill is stopped; a live one is kept centred on
            // the unit.
            if(m_shield.State == EnergyShield.ShieldState.Over)
            {
                m_shield = null;
                StopReleaseSkill();
            }
            else
            {
                m_shield.SetPosition(Position);
            }
        }
        ((MerceShieldRender) m_render).m_isNeedSpecialOffset = IsNeedSpecialOffset();
        UpdateShootTeslaSound();
        m_shadow.transform.position = new Vector3(Position.x, 0, Position.z);
    }
    
    /// <summary>
    /// 获取雇佣兵属性信息
    /// </summary>
    /// <returns>The behaviour infos.</returns>
    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return MercenariesManager.Instance.ShieldInfos;
    }

    public override  void DisappearAndDestroy()
    {
        // The shield, beam sound and shadow are cleaned up before the base teardown.
        if(m_shield != null)
        {
            m_shield.Disappear();
            m_shield = null;
        }
        if(m_isPlayingShootTesla)
        {
            AudioController.Stop("Fight_Merc_UFO_X_Beam_Lp");
            m_isPlayingShootTesla = false;
        }
        m_shadow.SetActive(false);
        base.DisappearAndDestroy();
    }

    private void FindTesla()
    {
        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int i = 0; i < squads.Count; i++)
        {
            Squad squad = squads[i];
            for (int u = 0; u < squad.Units.Count; u++)
            {
                Unit soldier = squad.Units[u];
                // Squads are not filtered by side here, so every Tesla in SoldiersManager is
                // cached.
                if (soldier.PartBattleUnitInfo.UnitSubType == EnmCorpsType.TESLA)
                {
                    m_teslaList.Add(soldier);
                }
            }
        }
        m_findTesla = true;
    }

    public override void FindTarget(List<Squad> squadsInRange)
    {
        Unit targetUnit = null;
        if(m_isAttackTesla)
        {
            targetUnit = FindClosestUnit(Position, m_teslaList,
                   GetBattleStats(CorePlayStatsAttributeType.AttackRange));            
        }
        // With no Tesla in range, or Tesla hunting off, normal targeting runs and the Tesla target
        // is cleared.
        if(targetUnit == null)
        {
            base.FindTarget(squadsInRange);
            m_targetTesla = null;
        }
        else
        {
            // The dead Tesla is removed from the cache, so each one reduces the cooldown only
            // once. This branch does not clear m_targetTesla; Shoot and the sound update check
            // IsDead themselves.
            if (targetUnit.IsDead)
            {
                SkillManager.Instance.QuickSkillCdTime(EnmCorpsType.MERCENARY_SHIELD, m_shieldCdRecoverTime);

                m_teslaList.Remove(targetUnit);
            }
            else
            {
                m_targetTesla = targetUnit;
            }            
        }
    }

    public override void Shoot()
    {
        if(m_targetTesla != null && !m_targetTesla.IsDead)
        {
            // The beam starts at the render's drawing offset plus 1.5 up. The vector passed as
            // direction runs from the target to this start point.
            Vector3 startPos = Position + m_render.DrawingOffset + Vector3.up * 1.5f;
            Vector3 deltaPos = (startPos - m_targetTesla.Position);
            float lifetime = deltaPos.magnitude / m_specialShootSpeed;
            bullet.speed = m_specialShootSpeed;
            bullet.lifeTime = lifetime;
            bullet.size = 3f;
			ShootSpecial shoot = CorePlayManager.Instance.ShootMgr .AddSpecialShoot(
			bullet, m_targetTesla.Position, 
			this, m_targetTesla, 0, deltaPos.magnitude, deltaPos, "Shoot_0006_0002");
            shoot.IsMercShieldShoot = true;
            ShootTimer += GetBattleStats(CorePlayStatsAttributeType.AttackRate) / m_specialShootSpeedTimes;
        }
        else
        {
            base.Shoot();
        }
    }

    void UpdateShootTeslaSound()
    {
        // The loop starts once when a live Tesla target appears. It stops once when the target is
        // cleared or dies, and m_isPlayingShootTesla stops repeated play or stop calls.
        if(m_targetTesla != null && !m_targetTesla.IsDead && ! m_isPlayingShootTesla)
        {
            AudioController.Play("Fight_Merc_UFO_X_Beam_Lp");
            m_isPlayingShootTesla = true;
        }
        if(m_targetTesla == null || m_targetTesla.IsDead)
        {
            if(m_isPlayingShootTesla) 
            {
                AudioController.Stop("Fight_Merc_UFO_X_Beam_Lp");
                m_isPlayingShootTesla = false;
            }
        }
    }
    private bool IsNeedSpecialOffset()
    {
        return m_shield != null || m_isPlayingShootTesla;
    }
    public override void Hit(FInt damage, Unit attacker, AttackerStamp attackerStamp, int factionId = int.MinValue,bool isSkill = false)
    {
        // Tesla attackers do no damage at all. Every other hit is forwarded with factionId reset
        // to int.MinValue and isSkill forced to false, whatever the caller passed.
        if (attacker != null && attacker.PartBattleUnitInfo.UnitSubType == EnmCorpsType.TESLA)
            return;

        base.Hit(damage, attacker, attackerStamp, int.MinValue, false);
    }

}
