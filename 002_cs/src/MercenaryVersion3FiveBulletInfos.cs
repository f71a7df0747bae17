/*
 * Holds the tunable settings for a shield mercenary: a 12 unit shield range, a 2.5 visual shield
 * size, and surround bullet parameters with a roundRadius of 12.
 */
using UnityEngine;

[System.Serializable]
public class MercenaryVersion3FiveBulletInfos : MercenaryBehaviourInfos
{
	/// <summary>
	/// 护盾范围
	/// </summary>
	[Header("护盾范围")]
	public float ShieldRange = 12f;
	/// <summary>
	/// 护盾UI大小
	/// </summary>
	[Header("护盾UI大小")]
	public float VisualShieldRange = 2.5f;
	/// <summary>
	/// 环绕子弹属性
	/// </summary>
	[Header("环绕子弹属性")]
	public SurroundBulletParameter surroundBullet = new SurroundBulletParameter(){speed = 30f, lifeTime = 30f,size = 0.5f, radius = 2f, roundRadius = 12f};
}
