/*
 * Serializable settings block for one mercenary behaviour: draw offset, skill trigger value, two
 * skill toggles, cooldown, and default bullet speed 30 and size 0.5.
 */
using System;
using UnityEngine;

[Serializable]
public class MercenaryBehaviourInfos
{
	[Header("Rendering Config")]
	public Vector3 DrawingOffset;

	[Header("技能触发时机（计数或概率）")]
	public int SkillStartPercent;

	[Header("是否启用以下技能")]
	public bool SkillTreeOne;

	public bool SkillTreeTwo;

	[Header("技能CD")]
	public float CdTime;

	[Header("基本子弹属性")]
	public BulletParameter baseBullet = new BulletParameter
	{
		speed = 30f,
		size = 0.5f
	};
}
