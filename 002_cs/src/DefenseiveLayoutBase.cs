/*
 * Holds the fields shared by an inventory slot: item, inventory, count labels and alpha state.
 * Clicking PlusSprite opens the shop at the unit-defense page for this slot's item index.
 */
using UnityEngine;



public class DefenseiveLayoutBase : MonoBehaviour
{
	public GameObject DraggableItem;
	//物品信息
	public ItemInfos ItemInfos;
	public UILabel LabelCount;
	public UILabel NewItemCount;
	public GameObject TweenScaleObj;
	//物品清单
	public Inventory MyInventory;
	public UISprite Sprite;
	public float m_curentAlpha = 0;
	public int m_itemAddCount = 0;
	public float m_maxAplha = 1f;
	public bool m_isInBox = false;
	public UISprite PlusSprite;

	void Awake ()
	{
		UIEventListener.Get (PlusSprite.gameObject).onClick = OnClickSprite;
	}
	void OnClickSprite (GameObject go)
	{
		ShowingMallSystem.Create (JumpShopSystem.UnitDefenseUI, 0, ItemInfos.Index);
	}
}
