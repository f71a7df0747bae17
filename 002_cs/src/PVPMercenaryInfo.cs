/*
 * Fills a grid with one row per attribute id of a soldier or skill card. ShowList keeps a pool of
 * rows in itemList: it reuses existing ones, instantiates more when the list is longer and
 * deactivates any beyond the current count. SetItemView maps each attribute id to an icon and a
 * labelled value read from config. When the grid sits inside a UIDraggablePanel it is repositioned
 * and the panel reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class PVPMercenaryInfo : MonoBehaviour
{
	public static PVPMercenaryInfo Instance;

	public GameObject itemPrefab;

	private List<GameObject> itemList;

	private void Awake()
	{
		// The most recently awakened instance becomes the static Instance.
		Instance = this;
		itemList = new List<GameObject>();
	}

	private void Start()
	{
	}

	private void Destroy()
	{
		itemList.Clear();
		Instance = null;
	}

	public void ShowList(List<int> properties, cs.BattleCardType _type, int cardId)
	{
		for (int i = 0; i < properties.Count; i++)
		{
			GameObject row;
			// Row i is created only when the pool has fewer than i + 1 rows; e.g. with 4 pooled
			// rows and 6 properties, rows 4 and 5 are new.
			if (itemList.Count < i + 1)
			{
				row = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
				itemList.Add(row);
			}
			else
			{
				row = itemList[i];
			}
			row.SetActive(true);
			GenericTool.SetParentNGUI(row, base.gameObject);
			row.transform.localPosition = Vector3.zero;
			row.name = "item" + i;
			SetItemView(row, _type, properties[i], cardId);
		}
		// Extra pooled rows are hidden rather than destroyed so a later, longer list can reuse
		// them.
		if (itemList.Count > properties.Count)
		{
			for (int j = properties.Count; j < itemList.Count; j++)
			{
				itemList[j].SetActive(false);
			}
		}
		UIDraggablePanel componentInParent = base.gameObject.GetComponentInParent<UIDraggablePanel>();
		// Without a draggable panel the method returns before repositioning, so rows keep the zero
		// local position set above.
		if (componentInParent == null)
		{
			return;
		}
		GetComponent<UIGrid>().repositionNow = true;
		componentInParent.ResetPosition();
	}

	private void SetItemView(GameObject item, cs.BattleCardType _type, int type_id, int _id)
	{
		UISprite iconSprite = item.transform.FindChild("icon").GetComponent<UISprite>();
		UILabel statLabel = item.transform.FindChild("Label").GetComponent<UILabel>();
		UILabel dataLabel = item.transform.FindChild("data").GetComponent<UILabel>();
		// The data label is always blanked; only the icon and the main label carry the value.
		dataLabel.text = string.Empty;
		if (_type == cs.BattleCardType.CARD_SOLDIER)
		{
			dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(_id, 1);
			// The battle unit id is the card id times 1000 plus 1, e.g. card 205 reads unit
			// 205001.
			dataconfig.BattleUnit battleUnit = ResBinData.Instance.GetBattleUnit(_id * 1000 + 1);
			// Attribute ids outside 1 to 6 match no case, so a reused row keeps the icon and label
			// from its previous use.
			switch (type_id)
			{
			case 1:
				iconSprite.spriteName = "energy";
				if (battleUnit.attack != null && battleUnit.attack.Count > 0)
				{
					statLabel.text = "攻击力：" + battleUnit.attack[0];
				}
				else
				{
					statLabel.text = "攻击力：0";
				}
				break;
			case 2:
				iconSprite.spriteName = "blood";
				statLabel.text = "生命值：" + battleUnit.life;
				break;
			case 3:
				iconSprite.spriteName = "defend";
				statLabel.text = "防御力：" + battleUnit.defence;
				break;
			case 4:
				iconSprite.spriteName = "damageScope";
				statLabel.text = "攻击范围：" + battleUnit.attackRange;
				break;
			case 5:
				iconSprite.spriteName = "addspeed";
				statLabel.text = "移动速度：" + battleUnit.moveSpeed;
				break;
			case 6:
				iconSprite.spriteName = "secondhit";
				statLabel.text = "秒伤：" + battleUnit.attackRate;
				break;
			}
		}
		else
		{
			dataconfig.PvpSkillInfo pvpSkillInfoById = ResBinData.Instance.GetPvpSkillInfoById(_id);
			dataconfig.PvpSkillData pvpSkillDataById = ResBinData.Instance.GetPvpSkillDataById(_id);
			switch (type_id)
			{
			case 1:
				iconSprite.spriteName = "energy";
				statLabel.text = "能量：" + pvpSkillInfoById.energyCost;
				break;
			case 2:
				iconSprite.spriteName = "CD";
				// Cooldown is divided by 1000, e.g. 2500 shows as 2.5.
				statLabel.text = "CD：" + (float)pvpSkillInfoById.cooldown / 1000.0;
				break;
			case 3:
				iconSprite.spriteName = "deploytime";
				if (pvpSkillDataById.attackTime != null && pvpSkillDataById.attackTime.Count > 0)
				{
					statLabel.text = "部署时间：" + (float)pvpSkillDataById.attackTime[0] / 1000.0;
				}
				else
				{
					statLabel.text = "部署时间：0";
				}
				break;
			case 4:
				iconSprite.spriteName = "hitrange";
				if (pvpSkillInfoById.effectRange_Des.Length > 0)
				{
					statLabel.text = "射程：" + GameTools.GetText(pvpSkillInfoById.AvailableRange_Des);
				}
				else
				{
					statLabel.text = "射程：" + pvpSkillDataById.AvailableRange;
				}
				break;
			case 5:
				iconSprite.spriteName = "type";
				statLabel.text = "类型：" + GameTools.GetText(pvpSkillInfoById.skillType);
				break;
			case 6:
				iconSprite.spriteName = "damageScope";
				// With a non-empty range description its localised text is shown; otherwise the
				// raw effectRange value.
				if (pvpSkillInfoById.effectRange_Des.Length > 0)
				{
					statLabel.text = "伤害范围：" + GameTools.GetText(pvpSkillInfoById.effectRange_Des);
				}
				else
				{
					statLabel.text = "伤害范围：" + pvpSkillDataById.effectRange;
				}
				break;
			case 7:
				iconSprite.spriteName = "Towerhit";
				// Shows the percent part, then the flat part scaled by the tower factor as a
				// percentage: PercentDamage 10, RealDamage 200 and ToTowerDamage 50 give
				// "10%+100".
				statLabel.text = "对塔伤害：" + pvpSkillDataById.PercentDamage + "%+" + (float)pvpSkillDataById.RealDamage * (float)pvpSkillDataById.ToTowerDamage / 100.0;
				break;
			case 8:
				iconSprite.spriteName = "hitpower";
				statLabel.text = "对兵伤害：" + pvpSkillDataById.PercentDamage + "%+" + (float)pvpSkillDataById.RealDamage * (float)pvpSkillDataById.ToSoldierDamage / 100.0;
				break;
			}
		}
		// Resizes the sprite to match the sprite name chosen above.
		iconSprite.MakePixelPerfect();
	}
}
