/*
 * Describes one purchasable map item: its display settings, base cost and a per-instance count
 * that never goes below zero. GetCost scales the cost by a global sales factor chosen by Family.
 * CompareTo orders items by Index, while ItemInfosComparer orders by Type and then by TextureName.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[Serializable]
public class ItemInfos : IComparable<ItemInfos>
{
    public enum ItemType { Terrain, Soldier, Other };

    public string TextureName;
    public int UpgradeIndex = 1; 
    public float OnMapScale = 1.5f;
    public float Scale = 1f;
    public int Index;
    public int Cost;
    public ItemType Type;
    public SalesGroups Family;

    [HideInInspector]
    public int CurrentCount
    {
        get { return m_currentCount; }
        // Negative values are logged and stored as 0.
        set
        {
            if (value < 0) Debug.Log("ItemCount set: " + value);
            m_currentCount = Math.Max(0, value);
        }
    }

    [HideInInspector]
    public bool TechTreeActivated = true;

    public SpecialItem MicroItem;
    public Vector3 PositionOffset;
    public Vector3 ItemSelectionOffset;

    [Serializable]
    public class TextureByLevel
    {
        public string TexturesName;
        public string TechBranchID;
        public int TechBranchLevel;
    }

    private int m_currentCount;

    public enum SpecialItem
    {
        None, Tank, Bunker, Turret, Canon, Bomb, Geyser, Soldiers, Sniper, Ruche,
        MercenaryDefense, DalleTrap, Turtle, RotoTank, Tesla, Van
    };

    public int GetCost()
    {
        // The product is truncated toward zero, so Cost 100 with a factor of 0.333 returns 33.
        float tmpCost = Cost * GetSalesAmount();
        return (int)tmpCost;
    }

    private float GetSalesAmount()
    {
        // Families without a listed factor pay full price.
        switch (Family)
        {
            case SalesGroups.UB:
                return GlobalsVariables.SalesUB;
            case SalesGroups.TRAPS:
                return GlobalsVariables.SalesTraps;
            case SalesGroups.TROOPS:
                return GlobalsVariables.SalesTroops;
            default:
                return 1;
        }
    }

    public int CompareTo(ItemInfos other)
    {
        return Index.CompareTo(other.Index);
    }

    public bool Initialize()
    {
        return true;
    }

}
public class ItemInfosComparer : IComparer <ItemInfos>
{
    public int Compare(ItemInfos x, ItemInfos y)
    {
        // Within the same Type, names are compared ordinally and case-sensitively. Across types,
        // the enum declaration order decides: Terrain, Soldier, Other.
        if (x.Type == y.Type)
            return String.Compare(x.TextureName, y.TextureName, StringComparison.Ordinal);
        else
            return x.Type.CompareTo(y.Type);
    }
}
