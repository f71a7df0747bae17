/*
 * Defines drum tuning and a support mercenary that never picks a target or shoots. From Initialize
 * until DisappearAndDestroy, it gives its squad a life aura. On each successful skill release, it
 * also creates a timed stimulate aura and a faction-coloured particle effect. While the skill is
 * active, LogicUpdate keeps the effect on the mercenary and ends the skill once the aura reports
 * Over. Each boost is the designer value passed through GetBattleStatsByBasicValue for its stat
 * attribute.
 */
using Framework;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class MercenaryDrumInfos : MercenaryBehaviourInfos
{
	public int LifeAuraLifeBones;
	public float StimulateAuraMoveSpeedBones;
	public float StimulateAuraShootRateBones;
	/// <summary>
	/// This value is passed as the duration of the stimulate aura.
	/// </summary>
	public float StimulateAuraSuatainTime;
	public float StimulateAuraAttackBones;
}


public class MercenaryDrum : Mercenary
{
	//=============================================================================================
	//  Private attributes
	//=============================================================================================
	private LifeAura m_lifeAura;
	private StimulateAura m_stimulateAura;
	private ParticleSystem m_stimulateEffect;

	//=============================================================================================
	//  Public methods
	//=============================================================================================
	public override void FindTarget(List<Squad> squadsInRange)
	{
	}

	public override MercenaryBehaviourInfos GetBehaviourInfos()
	{
		return MercenariesManager.Instance.DrumInfos;
	}

	public override void Shoot()
	{
	}

	public override bool TryReleaseSkill()
	{
		bool released = base.TryReleaseSkill();
		// The stimulate aura is created only when the base class reports that the skill was
		// released.
		if (released)
		{
			CreateStimulateAura();
		}
		return released;
	}

	public override void Initialize()
	{
		base.Initialize();

		CreateLifeAura();
	}

	protected override void InternalKill()
	{
		base.InternalKill();
	}

	public override void DisappearAndDestroy()
	{
		DestroyLifeAura();
		// The particle object is destroyed only if a skill release has created it.
		if (m_stimulateEffect != null)
		{
			GameObject.Destroy(m_stimulateEffect.gameObject);
		}

		base.DisappearAndDestroy();
	}

	public override void LogicUpdate(bool stopMove, float dt)
	{
		if (IsReleasingSkill)
		{
			if (m_stimulateEffect != null)
			{
				m_stimulateEffect.transform.position = Position;
			}

			// When the aura's state reaches Over, the skill stops and the base update is skipped
			// for that frame.
			if (m_stimulateAura.State == BasicBuffDebuff.BuffDebuffState.Over)
			{
				StopReleaseSkill();
				return;
			}
		}
		base.LogicUpdate(stopMove, dt);
	}

	//=============================================================================================
	//  Life aura logic
	//=============================================================================================
	private void CreateLifeAura()
	{
		var infos = MercenariesManager.Instance.DrumInfos;

		FInt lifeBoost = GetBattleStatsByBasicValue(
			CorePlayStatsAttributeType.MercenaryDrum_LifeAura_Life,
			(FInt)infos.LifeAuraLifeBones);
		// The aura is attached to the whole squad, not just to this mercenary.
		m_lifeAura = CorePlayManager.Instance.BuffDebuffMgr.CreateLifeAura(Squad, lifeBoost);
	}

	private void DestroyLifeAura()
	{
		if (m_lifeAura != null)
		{
			m_lifeAura.Destroy();
			m_lifeAura = null;
		}
	}

	//=============================================================================================
	//  StimulateAura logic
	//=============================================================================================
	private void CreateStimulateAura()
	{
		var infos = MercenariesManager.Instance.DrumInfos;
		FInt shootRateBoost = GetBattleStatsByBasicValue(
			CorePlayStatsAttributeType.MercenaryDrum_StimulateAura_AttackRate,
			(FInt)infos.StimulateAuraShootRateBones);

		FInt speedBoost = GetBattleStatsByBasicValue(
			CorePlayStatsAttributeType.MercenaryDrum_StimulateAura_MoveSpeed,
			(FInt)infos.StimulateAuraMoveSpeedBones);

		// 攻守系统会有所改变 所以在这里写死
		FInt atkRateBoost = (FInt)infos.StimulateAuraAttackBones;

		// A new effect is spawned on every release and coloured with the controlled player's
		// faction colour.
		GameObject go = GameObject.Instantiate(Resources.Load("ef_zhangu")) as GameObject;
		m_stimulateEffect = go.GetComponent<ParticleSystem>();
		m_stimulateEffect.startColor = BattleDataCenter.Instance.GetColor(BattleDataCenter.Instance.CtrledPlayerFactionId);

		// The manager's creator also grants the squad invincibility for the aura duration.
		m_stimulateAura = CorePlayManager.Instance.BuffDebuffMgr.CreateStimulateAura(Squad, shootRateBoost, infos.StimulateAuraSuatainTime);
	}
}
