/*
 * Editable settings: a range and two cooldowns defaulting to 50, 10 and 5, plus an AOE shot with
 * speed 35, lifetime 10 and radius 2.
 */
using UnityEngine;
using cs;

[System.Serializable]
public class MercenaryVersion1CircleAoeInfos : MercenaryBehaviourInfos
{
	[Header("攻击加农炮范围")]
	public float AttackTurretRange = 50;
	[Header("攻击加农炮冷却")]
	public float ShootCoolDown = 10;
	[Header("加农炮被克制冷却")]
	public float CorkCooldown = 5;
	[Header("普攻AOE")]
	public AOEBulletParameter aoeNormalBullet = new AOEBulletParameter
	{
		speed = 35, lifeTime = 10, radius = 2
	};
}
