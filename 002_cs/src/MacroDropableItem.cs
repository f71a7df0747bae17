/*
 * Handles a placed unit on a map tile: picking it up, following the pointer, and resolving where
 * it lands. Setting IsDragging to true spawns a UI drag copy through StartDragging and usually
 * destroys this object. Update follows the pointer while dragging and calls EndDragging on
 * release. EndDragging places, swaps, returns or removes the item, adjusting inventory counts and
 * saving the area. The pick-up and drop steps share state through
 * `LevelCreationDefense.Instance.TileCurrent` and `MacroDropableCurrent`, which RespaceItem fills
 * before the object is destroyed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MacroDropableItem : TileItem
{
    public GameObject Smoke1;
    public GameObject Smoke2;
    public GameObject Smoke3;
    public GameObject Visual;
    private bool m_isDragging = false;
    private TileMacro m_tile;
    private AreaBehavior m_area;
    public float CameraRatioScale = 2.0f;

    /// <summary>
    /// Only a false-to-true change starts a drag; setting true again or setting false just stores
    /// the flag.
    /// </summary>
    public bool IsDragging
    {
        get { return m_isDragging; }
        set
        {
            if (value && !m_isDragging)
            {
                LevelCreationDefense.Instance.StartDragging(this.gameObject);
                StartDragging(true);
            }

            m_isDragging = value;
        }
    }
    #region 使用数值控制的值
    /// <summary>
    /// Six angles in degrees, spaced 60 apart, with -30 standing for 330.
    /// </summary>
    public static float[] Angles = new float[] { 30, 90, 150, 210, 270, -30 };
    #endregion
    /// <summary>
    /// Multiplies the current scale, so each call compounds the map scale.
    /// </summary>
    private void OnAwake()
    {
        Visual.transform.localScale = Visual.transform.localScale * ItemInfos.OnMapScale;
    }
    #region 方向控制
    /// <summary>
    /// GetDirection's sign mirrors the sprite and the x offset; with -1 the x scale becomes
    /// -|OnMapScale|. The level badge is shown only in opponent preview for a matching SolderId,
    /// and a stored level of 0 is shown as 1.
    /// </summary>
    public void SetDirection(float duration = 0f)
    {
        AreaBehavior area = transform.parent.GetComponent<TileMacro>().GetArea();
        Visual.transform.localScale = new Vector3(area.GetDirection() * Mathf.Abs(ItemInfos.OnMapScale), ItemInfos.OnMapScale, ItemInfos.OnMapScale);
        Vector3 offset = new Vector3(area.GetDirection() * ItemInfos.PositionOffset.x, ItemInfos.PositionOffset.y, ItemInfos.PositionOffset.z);
        TweenPosition.Begin(gameObject, duration, offset);

        // Keeps a running scale tween from restoring the old facing when it ends.
        if (Visual.GetComponent<TweenScale>() != null)
            Visual.GetComponent<TweenScale>().to = new Vector3(area.GetDirection() * Mathf.Abs(ItemInfos.OnMapScale), ItemInfos.OnMapScale, ItemInfos.OnMapScale);

        if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer)
        {
            for (int i = 0; i < MapController.Instance.curDefenderDefenceInfo.Count; i++)
            {
                if (ItemInfos.Index == MapController.Instance.curDefenderDefenceInfo[i].SolderId)
                {
                    transform.Find("Dengji").gameObject.SetActive(true);
                    int curHero_lv = 1;
                    if (MapController.Instance.curDefenderDefenceInfo[i].SolderLevel != 0)
                    {
                        curHero_lv = MapController.Instance.curDefenderDefenceInfo[i].SolderLevel;
                    }
                    transform.Find("Dengji").Find("LabelLv").GetComponent<UILabel>().text = curHero_lv.ToString();
                    break;
                }
            }
        }
        else
        {
            transform.Find("Dengji").gameObject.SetActive(false);
        }
    }
    #endregion
    #region 继承实现
    /// <summary>
    /// While modification is blocked the item neither follows the pointer nor ends its drag.
    /// </summary>
    private void Update()
    {
        if (!IsDragging || LevelCreation.Instance.BlockMapModification)
        {
            return;
        }

        UpdateCurrentTile();

        // Releasing the primary touch drops the item on whatever tile is currently tracked.
        if (!InputsManager.Instance.InputScreen0.IsDown)
        {
            EndDragging(true);
        }
    }
    #endregion
    /// <summary>
    /// Tracks the tile under the pointer in m_tile and resets the colour of any tile it leaves. A
    /// hit whose collider has no TileMacro yields a null tile, which EndDragging treats as a drop
    /// off the map.
    /// </summary>
    private void UpdateCurrentTile()
    {
        TileMacro tileNew = null;
        Ray ray = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
        RaycastHit raycastHit;
        if (Physics.Raycast(ray, out raycastHit))
        {
            transform.position = raycastHit.point + 0.1f * Vector3.up;
            tileNew = raycastHit.collider.gameObject.GetComponent<TileMacro>();
        }
        else
        {
            // On a miss the item falls back to the z = 0 plane through SetPosition.
            if (m_tile != null)
            {
                TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
            }

            m_tile = null;

            SetPosition();
        }

        if (m_tile != tileNew)
        {
            if (m_tile != null)
            {
                TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
            }
        }

        m_tile = tileNew;
    }
    public void SetPosition()
    {
        SetPosition(Vector2.zero);
    }
    /// <summary>
    /// Casts through the pointer, shifted by offset, onto the plane z = 0. A ray parallel to that
    /// plane leaves the position unchanged.
    /// </summary>
    public void SetPosition(Vector2 offset)
    {
        #region 非随意摆放代码
        Ray ray = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + offset);
        Plane plane = new Plane(new Vector3(0f, 0f, 1), 0f);
        float distance;
        if (plane.Raycast(ray, out distance))
        {
            transform.position = ray.origin + distance * ray.direction + 0.1f * Vector3.up;
        }
        #endregion
    }
    /// <summary>
    /// Shows the three smoke sprites layered 1, 2 and 3 depths below the visual. The visual pulses
    /// to 80% scale and toward red in ping-pong.
    /// </summary>
    public void SetSmoke(bool randomSmoke = false)
    {
        int curDepth = Visual.GetComponent<UISprite>().depth;

        Smoke1.SetActive(true);
        Smoke2.SetActive(true);
        Smoke3.SetActive(true);

        float value;

        // Randomising tween factors and scale keeps several items from pulsing in step; smokes 1
        // and 2 share one factor and all three share one scale.
        if (randomSmoke)
        {
            value = UnityEngine.Random.Range(0f, 1f);
            Smoke1.GetComponent<TweenAlpha>().tweenFactor = value;
            Smoke1.GetComponent<TweenPosition>().tweenFactor = value;
            Smoke2.GetComponent<TweenAlpha>().tweenFactor = value;
            Smoke2.GetComponent<TweenPosition>().tweenFactor = value;

            value = UnityEngine.Random.Range(1.3f, 1.7f);
            Smoke1.transform.localScale = Vector3.one * value;
            Smoke2.transform.localScale = Vector3.one * value;
            Smoke3.transform.localScale = Vector3.one * value;
        }

        Smoke1.GetComponent<UISprite>().depth = curDepth - 1;
        Smoke2.GetComponent<UISprite>().depth = curDepth - 2;
        Smoke3.GetComponent<UISprite>().depth = curDepth - 3;

        TweenScale scaleTween = TweenScale.Begin(Visual, 0.2f, Visual.transform.localScale * 0.8f);
        scaleTween.style = UITweener.Style.PingPong;

        // The zero-length tween snaps to white first, so the red pulse always starts from full
        // colour.
        TweenColor.Begin(Visual, 0f, new Color(1f, 1f, 1f, 1f));
        TweenColor colorTween = TweenColor.Begin(Visual, 0.2f, new Color(0.8f, 0.3f, 0.3f));
        colorTween.style = UITweener.Style.PingPong;
    }
    /// <summary>
    /// Lifts the item 100 units and fades it and its smoke out over 0.5 s.
    /// </summary>
    public void HideDestroyedItem()
    {
        TweenPosition.Begin(gameObject, 0.5f, transform.localPosition + new Vector3(0f, 100f, 0f));
        TweenAlpha.Begin(Visual, 0.5f, 0f);
        TweenAlpha.Begin(Smoke1, 0.5f, 0f);
        TweenAlpha.Begin(Smoke2, 0.5f, 0f);
        TweenAlpha.Begin(Smoke3, 0.5f, 0f);

        // Removing the colour tween stops the ping-pong red pulse started by SetSmoke.
        UnityEngine.Object.Destroy(Visual.GetComponent<TweenColor>());
    }
    /// <summary>
    /// Drops the item onto a given tile without pointer tracking, using the same rules as a
    /// release.
    /// </summary>
    public void SetDrag(TileMacro tile, bool saveLevel = false)
    {
        m_tile = tile;
        EndDragging(saveLevel);
    }
    public string GetName()
    {
        return GetComponentInChildren<UISprite>().spriteName;
    }
    /// <summary>
    /// Replaces this map item with a UI drag copy, then saves the area with the item removed.
    /// </summary>
    private void StartDragging(bool saveLevel = false)
    {
        // While a second touch is down nothing happens and the item stays on the map.
        if (InputsManager.Instance.InputScreen1.IsDown)
        {
            return;
        }
        //audio
        AudioController.Play("Gui_Macro_Undrop");
        #region 编辑器模式代码
        GameObject uiItemGo = (GameObject)Instantiate(Resources.Load("Macro3/UIDropableItem"), Vector3.zero, Quaternion.identity);
        UISprite tex = uiItemGo.GetComponentInChildren<UISprite>();
        tex.spriteName = ItemInfos.TextureName;
        tex.width = (int)tex.GetAtlasSprite().inner.width;
        tex.height = (int)tex.GetAtlasSprite().inner.height;
        uiItemGo.GetComponent<UIDropableItem>().ItemInfos = ItemInfos;
        uiItemGo.GetComponent<UIDropableItem>().StartDragging();
        tex.transform.localPosition = new Vector3(0, 40, 0);
        // Keeps the copy's on-screen size matched to zoom: ratio 2, map scale 1 and orthographic
        // size 10 give 0.2.
        uiItemGo.GetComponent<UIDropableItem>().transform.localScale = CameraRatioScale * Vector3.one * ItemInfos.OnMapScale / Camera.main.orthographicSize;
        LevelCreationDefense.Instance.StartDragging(uiItemGo);
        // Read before DestroyImmediate, because the parent cannot be reached from a destroyed
        // object.
        AreaBehavior area = transform.parent.GetComponent<TileMacro>().GetArea();

        if (!saveLevel)
            DestroyImmediate(gameObject);
        else
        {
            // Stores a clone and its source tile before destruction so EndDragging can swap or
            // return the item.
            RespaceItem();
            DestroyImmediate(gameObject);
        }

        uiItemGo.GetComponent<UIDropableItem>().area = area;
        MacroLevelCommon.Instance.SaveMainBattleLevel(area);
        LevelCreationDefense.Instance.UpdateInventoryCount();
        area.UpdateCost(0);
        #endregion
    }

    /// <summary>
    /// Puts a clone of this object in MacroDropableCurrent and its parent tile in TileCurrent.
    /// </summary>
    private void RespaceItem()
    {
        LevelCreationDefense.Instance.MacroDropableCurrent = Instantiate(gameObject, Vector3.zero, Quaternion.identity) as GameObject;
        LevelCreationDefense.Instance.TileCurrent = transform.parent.gameObject;

    }
    /// <summary>
    /// Resolves a drop. On a tile whose area cost is valid, an occupant is swapped into the origin
    /// tile (SetItemFlag), this item returns to the origin tile, or the occupant is removed. An
    /// invalid cost returns the item to its origin tile or spends one inventory count. A drop off
    /// any tile spends one count and destroys the item.
    /// </summary>
    private void EndDragging(bool savebool = false)
    {
        IsDragging = false;
        UISprite tex = GetComponentInChildren<UISprite>();
        tex.depth = 14;

        bool hasDecreasedInventory = true;
        bool isTweenValid = true;
        bool isDragValid = true;

        if (m_tile != null)
        {
            TileMacro targetTile = m_tile.GetComponent<TileMacro>();
            TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
            AreaBehavior area = targetTile.GetArea();
            // Everything inside this branch counts as a successful placement and skips the
            // inventory and destroy path below.
            if (area.IsCostValid())
            {
                if (targetTile.transform.childCount > 0)
                {
                    if (LevelCreationDefense.Instance.TileCurrent)
                    {
                        AreaBehavior areaCurrent = LevelCreationDefense.Instance.TileCurrent.GetComponent<TileMacro>().GetArea();
                        if (areaCurrent.SetItemFlag)
                        {
                            // The occupant keeps its local position after moving to the origin
                            // tile.
                            Vector3 tmppos = targetTile.transform.GetChild(0).gameObject.transform.localPosition;
                            Vector3 newpos = new Vector3(tmppos.x, targetTile.transform.GetChild(0).gameObject.transform.localPosition.y, targetTile.transform.GetChild(0).gameObject.transform.localPosition.z);
                            GenericTool.SetParentNGUI(targetTile.transform.GetChild(0).gameObject, LevelCreationDefense.Instance.TileCurrent);

                            LevelCreationDefense.Instance.TileCurrent.transform.GetChild(0).localPosition = newpos;

                            LevelCreationDefense.Instance.TileCurrent.transform.GetChild(0).GetComponent<MacroDropableItem>().SetDepth();

                            if (LevelCreationDefense.Instance.MacroDropableCurrent)
                            {

                                GenericTool.SetParentNGUI(LevelCreationDefense.Instance.MacroDropableCurrent, targetTile.gameObject);

                                LevelCreationDefense.Instance.MacroDropableCurrent.GetComponent<MacroDropableItem>().SetDepth();

                                AudioController.Play("switch_denfece_unit");
                            }

                        }
                        else
                        {
                            GenericTool.SetParentNGUI(gameObject, LevelCreationDefense.Instance.TileCurrent);
                            SetDepth();
                            // The item has returned to its origin tile, so it must not be
                            // reparented to the target below.
                            isTweenValid = false;
                        }

                    }
                    else
                    {
                        // No origin tile means a fresh placement replaces the occupant, lowering
                        // the count of every entry sharing its Index by one.
                        List<ItemInfos> macroList = MacroLevelCommon.Instance.Items;
                        for (int i = 0; i < macroList.Count; i++)
                        {
                            if (macroList[i].Index == targetTile.transform.GetChild(0).gameObject.GetComponent<MacroDropableItem>().ItemInfos.Index)
                                macroList[i].CurrentCount -= 1;
                        }
                        AudioController.Play("switch_denfece_unit");
                        DestroyImmediate(targetTile.transform.GetChild(0).gameObject);
                    }
                }
                else
                {
                    //audio
                    AudioController.Play("Gui_Drop_Unity_Gen");

                }

                hasDecreasedInventory = false;

                if (isTweenValid)
                {
                    GenericTool.SetParentNGUI(gameObject, m_tile.gameObject);
                }

                // Moves the sprite back to the tile centre over 24 s and scales it over 0.15 s.
                TweenPosition.Begin(tex.gameObject, 24f, Vector3.zero);
                TweenScale.Begin(tex.gameObject, 0.15f, Vector3.one * ItemInfos.OnMapScale);
                SetDepth();

                if (LevelCreationDefense.Instance != null)
                {
                    MacroLevelCommon.Instance.SaveMainBattleLevel(transform.parent.GetComponent<TileMacro>().GetArea());
                }
            }
            else
            {

                if (LevelCreationDefense.Instance.MacroDropableCurrent)
                {
                    GenericTool.SetParentNGUI(gameObject, LevelCreationDefense.Instance.TileCurrent);



                    TweenPosition.Begin(tex.gameObject, 24f, Vector3.zero);
                    TweenScale.Begin(tex.gameObject, 0.15f, Vector3.one * ItemInfos.OnMapScale);
                    SetDepth();
                    this.gameObject.GetComponent<MacroDropableItem>().SetDirection(0f);

                    isDragValid = false;
                }
                else
                {
                    // Only decrement in this case: m_tile is not null, so the decrement below is
                    // skipped.
                    ItemInfos.CurrentCount -= 1;
                }
            }

        }

        // If drag is not valid
        if (hasDecreasedInventory)
        {
            // Then remove item from inventory
            if (m_tile == null)
            {
                ItemInfos.CurrentCount -= 1;
            }

            if (isDragValid)
            {
                // An item returned to its origin tile has isDragValid false and is kept.
                DestroyImmediate(this.gameObject);
            }

            if (LevelCreation.Instance != null)
            {
                if (savebool)
                {
                    // Save the level
                    MacroLevelCommon.Instance.SaveMainBattleLevel(transform.parent.GetComponent<TileMacro>().GetArea());
                }
            }

            // A drop on a tile that reaches here was refused for cost, so it gets the error sound
            // instead of the remove sound.
            if (m_tile != null)
            {
                AudioController.Play("Gui_Wrong_Gen");
            }
            else
            {
                AudioController.Play("Gui_Remove_Unity");
            }
        }
        else
        {
            SetDirection(0.15f);
        }

        LevelCreationDefense.Instance.EndDragging();
    }
    /// <summary>
    /// Sorts sprites by tile height: depth is 8000 minus local y, so a tile at y = 120 gives 7880
    /// and lower tiles draw on top. With no tracked tile, the parent tile is used.
    /// </summary>
    public override void SetDepth()
    {
        if (m_tile == null)
        {
            m_tile = transform.parent.GetComponent<TileMacro>();
        }

        int depth = 8000;

        Visual.GetComponent<UISprite>().depth = depth - (int)m_tile.transform.localPosition.y;

    }
}
