/*
 * Keeps the player's item counts in one dictionary whose integer key packs type and subtype
 * together, and loads it either in bulk from a cs.ItemList or one item at a time. Every single
 * write sends an item-changed message with type, subtype and count. A bulk load also sends one
 * all-items message after its loop. Reads of unknown items give 0. The currency properties wrap
 * Get and Set with a fixed currency type, and FindByType unpacks each key to collect one type's
 * entries.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ItemData
{
    //key=type(4)+subType(4)
    private Dictionary<int, int> m_itemMap = new Dictionary<int, int>();

    public ItemData()
    {
    }

    /// <summary>
    /// Returns false and sends nothing when data is null or has no items; an empty list leaves the
    /// existing counts as they are rather than clearing them.
    /// </summary>
    public bool Set(cs.ItemList data)
    {
        if (data == null)
            return false;

        if (data.item.Count > 0)
        {
            cs.Item item = null;
            for (int i = 0; i < data.item.Count; ++i)
            {
                item = data.item[i];
                // Each entry goes through the single-item Set, so one item-changed message fires
                // per entry before the all-items message; a repeated type and subtype keeps the
                // last count.
                Set(item.Type, item.SubType, item.num);
            }

            Messenger.Broadcast("MSG_DATACENTER_ALLITEM_CHANGED");
            return true;
        }
        return false;
    }

    public void Set(int type, int subType, int num)
    {
        int key = GetKey(type, subType);
        m_itemMap[key] = num;
        Logger.Log("item changed: " + key + "=" + num, LogLevel.Debug, "NONE");
        Messenger.Broadcast<int, int, int>("MSG_DATACENTER_ITEM_CHANGED", type, subType, num);
    }


    public int Get(int type, int subType)
    {
        int key = GetKey(type, subType);
        int value = 0;
        // On a miss TryGetValue leaves value at 0, so absent items read as zero.
        m_itemMap.TryGetValue(key, out value);
        return value;
    }

    public int Gold
    {
        get { return Get((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.GOLD); }
        set { Set((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.GOLD, value); }
    }

    public int Stone
    {
        get { return Get((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.STONE); }
        set { Set((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.STONE, value); }
    }

    public int Steel
    {
        get { return Get((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.STEEL); }
        set { Set((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.STEEL, value); }
    }

    public int Diamond
    {
        get { return Get((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.DIAMOND); }
        set { Set((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.DIAMOND, value); }
    }

    public int Honor
    {
        get { return Get((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.HO); }
        set { Set((int)cs.EnmGameItemType.CURRENCY, (int)cs.EnmCurrencyType.HO, value); }
    }

    public Dictionary<int, int> FindByType(int type)
    {
        Dictionary<int, int> map = new Dictionary<int, int>();
        foreach (var p in m_itemMap)
        {
            int savedType = 0;
            int savedSubType = 0;
            // Reverses GetKey, turning 30012 back into type 3 and subtype 12.
            GetType(p.Key, out savedType, out savedSubType);

            if (savedType == type)
            {
                map.Add(savedSubType, p.Value);
            }
        }
        return map;
    }


    private int GetKey(int type, int subType)
    {
        // Example: type 3 with subType 12 gives 30012; a subtype of 10000 or more would spill into
        // the type part.
        return type * 10000 + subType;
    }

    private void GetType(int key, out int type, out int subType)
    {
        type = key / 10000;
        subType = key % 10000;
    }
}
