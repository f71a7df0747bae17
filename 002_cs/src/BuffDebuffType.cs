using UnityEngine;

public enum BuffDebuffType
{
	LifeAura, // 生命光环
	Stimulate, // 刺激
	DefenceDbuff, // 防御DeBuff
	ShieldBuff, // 盾牌
	PVPEnhancement, // PVP 属性加成
	RampageBuff, // 狂暴BUFF
	PercentLifeAura, // 生命光环百分比
	MoveSpeedAura, // 移速光环

	/// <summary>
	/// The blank line does not reset numbering, so UnDamaged is 8 and AttackAura is 11.
	/// </summary>
	UnDamaged, // 无差别伤害
	PercentLifeToUnit, // 单位回血速度(百分比)
	ProtectAura, // 防护光环
	AttackAura, // 攻击光环
}
