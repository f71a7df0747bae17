/*
 * Tracks hidden collection objects and whether each is unlocked. Data comes from a JSON object
 * that maps IDs to {"unlocked": int}. UnlockItem updates an entry or adds it, then calls Save.
 * HasItem is true only for a present, unlocked ID. GetCollection rebuilds a "hidden_collection"
 * array holding one entry per ID.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class HiddenCollectionManager
{
	List<CollectionHiddenObject> 		m_hiddenObjects;
	
	public HiddenCollectionManager(string data)
	{
		m_hiddenObjects = new List<CollectionHiddenObject>();
		
		// A null argument or the literal text "null" leaves the list empty.
		if(data == "null" || data == null) return;
		JSONNode hiddenCollection = JSON.Parse(data);
		if(hiddenCollection == null || hiddenCollection.ChildrenDict == null) return;
		foreach(var item in hiddenCollection.ChildrenDict)
		{
			JSONNode node = item.Value;
			string itemName = item.Key;
			// Only the value 1 counts as unlocked, so {"a":{"unlocked":1}} yields ID a unlocked.
			bool unlocked = node["unlocked"].AsInt == 1;
			
			m_hiddenObjects.Add(new CollectionHiddenObject(itemName, unlocked));
		}
	}
	
	public void UnlockItem(string itemID, bool unlock)
	{
		CollectionHiddenObject ItemToUnlock = GetItem(itemID);
		if(ItemToUnlock != null)
		{
			ItemToUnlock.Unlocked = unlock;
		}
		else
		{
			m_hiddenObjects.Add(new CollectionHiddenObject(itemID, unlock));
		}
		Save();
	}
	
	private JSONNode GetCollection()
	{
		JSONArray	collections = new JSONArray();
		collections.Name = "hidden_collection";
		collections.AddBracket =true;
		collections.UniqueItem = true;
		foreach( CollectionHiddenObject hiddenObject in m_hiddenObjects )
		{
			JSONClass item = new JSONClass();
			item.Add("unlocked", new JSONData(hiddenObject.Unlocked? 1 : 0));
			
			JSONClass itemClass = new JSONClass();
			itemClass.RemoveBracket = true;
			itemClass.Add(hiddenObject.ID, item);
			collections.Add(hiddenObject.ID, itemClass);
		}
		return collections;
	}
	
	public bool HasItem(string itemID)
	{
		CollectionHiddenObject item = GetItem(itemID);
		return item != null && item.Unlocked;
	}
	
	private void Save()
	{
	}

	private CollectionHiddenObject GetItem(string ID)
	{
		// Linear search that returns the first matching ID, or null.
		foreach(CollectionHiddenObject item in  m_hiddenObjects)
		 	if(item.ID == ID) return item;
		return null;
	}
}

/// <summary>
/// A plain ID and unlocked-flag pair.
/// </summary>
public class CollectionHiddenObject
{
	public string		ID;
	public bool 		Unlocked;

	public CollectionHiddenObject(string id, bool unlocked)
	{
		ID 			= id;
		Unlocked 	= unlocked;
	}
}
