/*
 * Tracks the tile children of one map area and keeps a running item cost for it. Awake, and
 * AddTiles when called, rebuild Tiles from the direct children that carry a TileMacro. The cost
 * methods walk that list and sum the cost of each placed item. UpdateCost and UpdateCostSpace
 * first recompute CurrentCost, then push it to the TerritoryUIRootMgr under this area's AreaId.
 * IsCostValid compares that same value with the manager's maximum, so it reflects the last
 * computation.
 */
using Framework;
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class AreaBehavior : WildArea
{
    public int OrderId; //! areaid
    public int SubId;   //! subId
    /// <summary>
    /// Hidden in the Inspector but rebuilt from child objects in Awake, so entries set there are
    /// replaced; Sort relies on TileMacro's own ordering.
    /// </summary>
    [HideInInspector]
    public List<TileMacro> Tiles;

    public TurnPosInfo info = TurnPosInfo.Left;
    public enum TurnPosInfo
    {
        Left,
        Right,
        Up,
        Down,
    }

    public int CurrentCost { get; set; }

    GameObject m_pointsParent;
    public GameObject PointsParent
    {
        get
        {
            return m_pointsParent;
        }
    }

    public bool SetItemFlag = true; // Set Item type to disable or not.

    /// <summary>
    /// Same rebuild as Awake, callable again after the children change; children without a
    /// TileMacro are skipped.
    /// </summary>
    public void AddTiles()
    {
        Tiles.Clear();
        for ( var i = 0; i < this.gameObject.transform.childCount; i++ )
        {
            var tileGo = this.transform.GetChild ( i ).gameObject;

            if ( tileGo.GetComponent<TileMacro>() == null )
                continue;

            Tiles.Add ( tileGo.GetComponent<TileMacro>() );
        }
        Tiles.Sort ();
    }
    public void Awake()
    {
        Tiles.Clear();
        for ( var i = 0; i < this.gameObject.transform.childCount; i++ )
        {
            var tileGo = this.transform.GetChild ( i ).gameObject;

            if ( tileGo.GetComponent<TileMacro>() == null )
                continue;

            Tiles.Add ( tileGo.GetComponent<TileMacro>() );
        }
        Tiles.Sort ();
    }


    /// <summary>
    /// Linear search that returns the first tile whose Index matches, or null when none does.
    /// </summary>
    public TileMacro GetTileMacro ( int index )
    {
        foreach ( var item in Tiles )
        {
            if ( item.Index == index )
                return item;
        }
        return null;
    }

    public void UpdateCost( int costToAdd = 0, TileMacro chooseTile = null )
    {
        ComputeMapCost( costToAdd, chooseTile );
        Framework.GameKernel.Get<TerritoryUIRootMgr>().UpdateMapCost ( this.AreaId, CurrentCost);
    }

    public void UpdateCostSpace ( AreaBehavior chooseArea = null, TileMacro chooseTile = null )
    {
        // A null or destroyed area converts to false, so nothing is recomputed and SetItemFlag
        // keeps its value; otherwise SetItemFlag takes whatever the manager returns for the new
        // cost.
        if ( chooseArea )
        {
            ComputeMapCostSpace ( chooseArea, chooseTile );
            SetItemFlag = GameKernel.Get<TerritoryUIRootMgr>().UpdateMapCost ( this.AreaId, CurrentCost );
        }
    }

    /// <summary>
    /// Sums item costs over chooseArea's tiles rather than this area's, then adds one more cost. A
    /// chosen tile from another area contributes its existing item, while a tile inside chooseArea
    /// contributes the current dropable item held by LevelCreationDefense.
    /// </summary>
    public void ComputeMapCostSpace ( AreaBehavior chooseArea = null, TileMacro chooseTile = null )
    {
        CurrentCost = 0;
        foreach ( var tile in chooseArea.Tiles )
        {
            if ( tile == null )
                continue;

            var item = tile.GetTileItem();

            TileItem tileItem = null;

            if ( item != null )
            {
                tileItem = item.GetComponent<TileItem>();
                this.CurrentCost += tileItem.ItemInfos.GetCost();
            }
        }

        if ( chooseTile != null )
        {
            if (chooseArea.AreaId != chooseTile.GetArea().AreaId)
            {
                if ( chooseTile.GetTileItem() )
                {
                    this.CurrentCost += chooseTile.GetTileItem().GetComponent<TileItem>().ItemInfos.GetCost();
                } 
            }
            else
            {
                this.CurrentCost += LevelCreationDefense.Instance.MacroDropableCurrent.GetComponent<MacroDropableItem>().ItemInfos.GetCost();
            }
        }
    }

    /// <summary>
    /// A cost equal to the maximum still counts as valid.
    /// </summary>
    public bool IsCostValid()
    {
        return this.CurrentCost <= GameKernel.Get<TerritoryUIRootMgr>().GetMapCostMax(AreaId);
    }

    /// <summary>
    /// Starts from costToAdd and adds every placed item's cost, then takes back the chosen tile's
    /// own item so it is not counted. Example: costToAdd 5 with items costing 3 and 4, the 4
    /// sitting on chooseTile, gives 5 + 3 + 4 - 4 = 8.
    /// </summary>
    public void ComputeMapCost ( int costToAdd, TileMacro chooseTile = null )
    {
        CurrentCost = costToAdd;
        foreach ( var tile in this.Tiles )
        {
            if ( tile == null )
                continue;

            var item = tile.GetTileItem();

            TileItem tileItem = null;

            if ( item != null )
            {
                tileItem = item.GetComponent<TileItem>();

                this.CurrentCost += tileItem.ItemInfos.GetCost();
                if ( chooseTile != null && tile == chooseTile && chooseTile.transform.childCount > 0 )
                    this.CurrentCost -= chooseTile.GetTileItem().GetComponent<TileItem>().ItemInfos.GetCost();
            }
        }
    }

    public float GetDirection()
    {
        return 1;
    }
}
