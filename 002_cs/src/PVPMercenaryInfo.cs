/*
 * Lists a card's stat rows inside an NGUI grid. ShowList reuses a pool of row objects by index,
 * creates more when it needs them and hides the surplus. SetItemView fills each row from config,
 * mapping a property code to an icon and a text label. Soldier and skill cards use separate code
 * tables. Awake publishes the component through the static Instance and creates the pool.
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
			GameObject gameObject;
			// The pool grows only when needed. For example, 7 properties with 5 pooled rows
			// creates 2 more, while 3 properties reuses rows 0 to 2 and hides rows 3 and 4 below.
			if (itemList.Count < i + 1)
			{
				gameObject = UnityEngine.Object.Instantiate(itemPrefab) as GameObject;
				itemList.Add(gameObject);
			}
			else
			{
				gameObject = itemList[i];
			}
			gameObject.SetActive(true);
			GenericTool.SetParentNGUI(gameObject, base.gameObject);
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.name = "item" + i;
			SetItemView(gameObject, _type, properties[i], cardId);
		}
		if (itemList.Count > properties.Count)
		{
			for (int j = properties.Count; j < itemList.Count; j++)
			{
				itemList[j].SetActive(false);
			}
		}
		// The grid is repositioned and the scroll reset only when a UIDraggablePanel is an
		// ancestor; otherwise the method returns here.
		UIDraggablePanel componentInParent = base.gameObject.GetComponentInParent<UIDraggablePanel>();
		if (componentInParent == null)
		{
			return;
		}
		GetComponent<UIGrid>().repositionNow = true;
		componentInParent.ResetPosition();
	}

	/// <summary>
	/// type_id picks the stat, codes 1 to 6 for soldiers and 1 to 8 for skills. A code outside
	/// these leaves the icon and label as they were, which on a reused row is the previous text.
	/// The data label is always cleared.
	/// </summary>
	private void SetItemView(GameObject item, cs.BattleCardType _type, int type_id, int _id)
	{
		UISprite component = item.transform.FindChild("icon").GetComponent<UISprite>();
		UILabel component2 = item.transform.FindChild("Label").GetComponent<UILabel>();
		UILabel component3 = item.transform.FindChild("data").GetComponent<UILabel>();
		component3.text = string.Empty;
		if (_type == cs.BattleCardType.CARD_SOLDIER)
		{
			dataconfig.corpsConfig corpsConfig = ResBinData.Instance.GetCorpsConfig(_id, 1);
			// The battle unit id is derived from the card id. For example, card 150 reads unit
			// 150001.
			dataconfig.BattleUnit battleUnit = ResBinData.Instance.GetBattleUnit(_id * 1000 + 1);
			switch (type_id)
			{
			case 1:
				component.spriteName = "energy";
				if (battleUnit.attack != null && battleUnit.attack.Count > 0)
				{
					component2.text = "攻击力：" + battleUnit.attack[0];
				}
				else
				{
					component2.text = "攻击力：0";
				}
				break;
			case 2:
				component.spriteName = "blood";
				component2.text = "生命值：" + battleUnit.life;
				break;
			case 3:
				component.spriteName = "defend";
				component2.text = "防御力：" + battleUnit.defence;
				break;
			case 4:
				component.spriteName = "damageScope";
				component2.text = "攻击范围：" + battleUnit.attackRange;
				break;
			case 5:
				component.spriteName = "addspeed";
				component2.text = "移动速度：" + battleUnit.moveSpeed;
				break;
			case 6:
				component.spriteName = "secondhit";
				component2.text = "秒伤：" + battleUnit.attackRate;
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
				component.spriteName = "energy";
				component2.text = "能量：" + pvpSkillInfoById.energyCost;
				break;
			case 2:
				component.spriteName = "CD";
				// Divided by 1000, so a cooldown of 2500 shows as 2.5. Deployment time at code 3
				// is scaled the same way.
				component2.text = "CD：" + (float)pvpSkillInfoById.cooldown / 1000.0;
				break;
			case 3:
				component.spriteName = "deploytime";
				if (pvpSkillDataById.attackTime != null && pvpSkillDataById.attackTime.Count > 0)
				{
					component2.text = "部署时间：" + (float)pvpSkillDataById.attackTime[0] / 1000.0;
				}
				else
				{
					component2.text = "部署时间：0";
				}
				break;
			case 4:
				component.spriteName = "hitrange";
				if (pvpSkillInfoById.effectRange_Des.Length > 0)
				{
					component2.text = "射程：" + GameTools.GetText(pvpSkillInfoById.AvailableRange_Des);
				}
				else
				{
					component2.text = "射程：" + pvpSkillDataById.AvailableRange;
				}
				break;
			case 5:
				component.spriteName = "type";
				component2.text = "类型：" + GameTools.GetText(pvpSkillInfoById.skillType);
				break;
			case 6:
				component.spriteName = "damageScope";
				// Descriptive text is used when the config has one; otherwise the raw numeric
				// range is shown.
				if (pvpSkillInfoById.effectRange_Des.Length > 0)
				{
					component2.text = "伤害范围：" + GameTools.GetText(pvpSkillInfoById.effectRange_Des);
				}
				else
				{
					component2.text = "伤害范围：" + pvpSkillDataById.effectRange;
				}
				break;
			case 7:
				component.spriteName = "Towerhit";
				// The percentage and a flat part scaled by the tower factor are shown together.
				// For example, PercentDamage 20, RealDamage 300 and ToTowerDamage 50 show
				// "20%+150". Code 8 does the same with the soldier factor.
				component2.text = "对塔伤害：" + pvpSkillDataById.PercentDamage + "%+" + (float)pvpSkillDataById.RealDamage * (float)pvpSkillDataById.ToTowerDamage / 100.0;
				break;
			case 8:
				component.spriteName = "hitpower";
				component2.text = "对兵伤害：" + pvpSkillDataById.PercentDamage + "%+" + (float)pvpSkillDataById.RealDamage * (float)pvpSkillDataById.ToSoldierDamage / 100.0;
				break;
			}
		}
		component.MakePixelPerfect();
	}
}
