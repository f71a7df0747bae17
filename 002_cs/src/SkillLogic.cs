/*
 * Triggers a skill for the mercenaries of one corps type. In the unit-controlled mode, only
 * members whose unit id matches the highest-priority id cast; otherwise one random idle member
 * casts. In both modes a MSG_RELEASE_SKILL message carries the corps type.
 */
using BehaviorDesigner.Runtime.Tasks;
using System;
using UnityEngine;
using cs;
using System.Collections.Generic;


/// <summary>
/// 绑定在技能Object上的对象
/// </summary>
public class SkillLogic
{
	public static void ReleaseSkill (string skillMercenaryType, int releaseSkillType)
	{
		List<Mercenary> mecenaryArr = SkillManager.Instance.GetMercenaryCountByType (skillMercenaryType);
		if (releaseSkillType == (int)ReleaseSkillType.CONTROANTLINE) // 部队技能，控制部队释放
		{
			int mercenaryId = SkillManager.Instance.GetMercenartIdByType(skillMercenaryType);
			foreach (var mecenary in mecenaryArr)
			{
				if (mercenaryId == mecenary.PartBattleUnitInfo.UnitInfoId)
				{
					mecenary.TryReleaseSkill();
					// Broadcast once per matching member, so two members sharing the chosen id
					// send two messages.
					Messenger.Broadcast<EnmCorpsType>("MSG_RELEASE_SKILL", MercenariesManager.GetMercenaryType(skillMercenaryType));
				}
			}

		}
		else if (releaseSkillType == (int)ReleaseSkillType.NORMAL)  //细分兵
		{
			RandomReleaseSkill(mecenaryArr); // 随机一个释放技能

			// Sent even when every member was already casting and nobody cast.
			Messenger.Broadcast<EnmCorpsType>("MSG_RELEASE_SKILL", MercenariesManager.GetMercenaryType(skillMercenaryType));
		}
		else
		{
			Debug.LogError("策划表填错了");
		}
	}

	// 随机一个释放技能
	private static void RandomReleaseSkill(List<Mercenary> mecenaryArr)
	{
		if (mecenaryArr.Count > 0)
		{
			int index = LockStep.LSRandom.Range(0, mecenaryArr.Count);
			if (!mecenaryArr[index].IsReleasingSkill)
			{
				mecenaryArr[index].TryReleaseSkill();
			}
			else if (mecenaryArr.Exists(m => !m.IsReleasingSkill))
			{
				// The pick is retried on a busy member while some member is still free. If every
				// member is already casting, nobody casts.
				RandomReleaseSkill(mecenaryArr);
			}
		}
	}
}
