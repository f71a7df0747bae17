/*
 * Holds the item data and count for an item placed on a tile; SetDepth is an empty virtual hook
 * for subclasses.
 */
using UnityEngine;
using dataconfig;

public class TileItem : MonoBehaviour {

	public UILabel LabelCount;

	[HideInInspector]
	public ItemInfos ItemInfos;
	[HideInInspector]
	public int CountValue = 1;

	[System.NonSerialized]
	[HideInInspector]
	public bool TechTreeDisable = false;
	
	public void SetItemInfos (ItemInfos itemInfos)
	{
		ItemInfos = itemInfos;
	}

	public virtual void SetDepth(){
	}
}
