/*
 * Fills a card badge from a CSBattleCard. A soldier card takes the thumbnail from its level-1
 * corps config and a skill card takes its PvP skill icon; then the icon is sized, the level label
 * set and the background tinted.
 */
using UnityEngine;
using cs;
using dataconfig;
using Logger = UnityEngine.Logger;

public class BattleCardIndicator : MonoBehaviour {
	
	public UILabel LevelLable;
	public UISprite Icon;

	public UISprite Background;


	public void Initialize(CSBattleCard card, Color color)
	{
		string iconName;

		if (card.CardType == BattleCardType.CARD_SOLDIER)
		{
			dataconfig.corpsConfig soldier = ResBinData.Instance.GetCorpsConfig(card.Id, 1);

			if (soldier == null)
			{
				Logger.LogError("Can't find soldier by id :" + card.Id);
				return;
			}
			iconName = soldier.thumbName;
		}
		else if (card.CardType == BattleCardType.CARD_SKILL)
		{
			PvpSkillInfo skill = ResBinData.Instance.GetPvpSkillInfoById(card.Id);

			if (skill == null)
			{
				Logger.LogError("Can't find skill by id :" + card.Id);
				return;
			}

			iconName = skill.skillIcon;
		}
		else
		{
			// Any other card type, or a missing config, returns before the icon, label or
			// background are touched, so they keep their previous values.
			return;
		}

		Icon.spriteName = iconName;
		Icon.MakePixelPerfect();

		// The scale is set after MakePixelPerfect, so the icon shows at 0.78 of its pixel-perfect
		// size.
		Icon.transform.localScale = new Vector3(0.78f, 0.78f, 1);

		LevelLable.text = string.Format("Lv{0}", card.Level);

		Background.color = color;
	}
}
