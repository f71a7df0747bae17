/*
 * A map tile that lives under an AreaBehavior and holds placed items as children carrying TileItem
 * components. Its lookups scan children in hierarchy order, so the first TileItem child counts as
 * the tile's item, and tiles sort ascending by Index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
/// <summary>
/// Tile macro.
/// </summary>
public class TileMacro : MonoBehaviour, IComparable<TileMacro>
{
    public readonly static Color DefaultColor = Color.white;
    public int Index;
    private TweenScale m_oldTweener;
    GameObject m_lockGo;
    private int m_lastDepth;
    private static bool s_waitingValidation;
    #region 继承实现
    /// <summary>
    /// In point-label debug mode a red label showing Index is added, borrowing its font from
    /// LabelAttack or, failing that, LabelExtendZone.
    /// </summary>
    private void Start()
    {
        if (GmController.PointLabelShow)
        {
            UILabel l = gameObject.AddComponent<UILabel>();
            GameObject prefabsLabel = GameObject.Find("LabelAttack");
            if (prefabsLabel)
            {
                l.font = prefabsLabel.GetComponent<UILabel>().font;
            }
            else
            {
                //扩展区
                prefabsLabel = GameObject.Find("LabelExtendZone");
                l.font = prefabsLabel.GetComponent<UILabel>().font;
            }
            l.color = Color.red;
            l.text = "" + Index;
            l.depth = 1000;
        }
    }
    #endregion
    #region 事件
    private void OnPress(bool isPressed)
    {
    }

    #endregion
    /// <summary>
    /// Returns the parent's AreaBehavior. When it is absent, an error is logged and null is
    /// returned, so callers need a tile parented under an area.
    /// </summary>
    public AreaBehavior GetArea()
    {
        Transform areaTransform = transform.parent;
        AreaBehavior area = areaTransform.GetComponent<AreaBehavior>();
        if (area == null)
        {
            UnityEngine.Logger.LogError("!! can't find area : " + areaTransform.name, LogLevel.Error, "NONE");
        }

        return area;
    }
    /// <summary>
    /// An empty tile accepts anything. Otherwise any child item of the same Type as itemA, other
    /// than itemA itself, blocks it, so at most one item of each type shares a tile.
    /// </summary>
    public bool CanAddItem(TileItem itemA)
    {
        GameObject tileItem = GetTileItem();
        if (tileItem == null)
        {
            // 空格子，不做检查
            return true;
        }

        for (int i = 0; i < transform.childCount; i++)
        {
            TileItem ti = transform.GetChild(i).GetComponent<TileItem>();

            if (ti != null)
            {
                if (ti.ItemInfos.Type == itemA.ItemInfos.Type && ti.gameObject != itemA.gameObject)
                {
                    return false;
                }
            }
        }

        return true;
    }

    public List<TileItem> GetItems()
    {
        List<TileItem> items = new List<TileItem>();
        for (int i = 0; i < transform.childCount; i++)
        {
            TileItem ti = transform.GetChild(i).GetComponent<TileItem>();

            if (ti != null)
            {
                items.Add(ti);
            }
        }

        return items;
    }

    /// <summary>
    /// Both this and GetItem return the first TileItem child in hierarchy order, as a GameObject
    /// here and as the component in GetItem; null when there is none.
    /// </summary>
    public GameObject GetTileItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<TileItem>() != null)
            {
                return transform.GetChild(i).gameObject;
            }
        }

        return null;
    }
    public TileItem GetItem()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            TileItem ti = transform.GetChild(i).GetComponent<TileItem>();
            if (ti != null)
                return ti;
        }

        return null;
    }
    /// <summary>
    /// Matches by TextureName rather than Type, returning the first child item that uses the same
    /// texture.
    /// </summary>
    public GameObject GetSameItem(TileItem item)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            TileItem ti = transform.GetChild(i).GetComponent<TileItem>();

            if (ti != null)
            {
                if (ti.ItemInfos.TextureName == item.ItemInfos.TextureName)
                    return ti.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Orders tiles by Index ascending, e.g. for List.Sort.
    /// </summary>
    public int CompareTo(TileMacro other)
    {
        return Index.CompareTo(other.Index);
    }
}
