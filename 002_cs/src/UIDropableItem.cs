/*
 * The pointer-following icon used while a defense item is being dragged. Each frame it snaps to
 * the nearest tile within reach, previews that tile's area cost and tints the tile. On release it
 * spawns a map item and hands the target tile to MacroDropableItem.SetDrag, which decides the
 * outcome. It then clears the origin-tile and clone state left in LevelCreationDefense and saves
 * the area.
 */
using UnityEngine;
/// <summary>
/// UI dropable item.
/// </summary>
public class UIDropableItem : DefenseiveLayoutBase
{
    /// <summary>
    /// Area the item was lifted from, set by MacroDropableItem.StartDragging and saved on release.
    /// </summary>
    public AreaBehavior area;
    private TileMacro m_tile;
    private Camera m_cameraUI;
    /// <summary>
    /// Offset of 60 screen units upward added to the pointer everywhere, so the icon and its target
    /// sit above the touch point.
    /// </summary>
    public readonly Vector2 Offset = new Vector2(0.0f, 60.0f);
    #region 使用数值控制的值
    public static float[] Angles = new float[] { 30, 90, 150, 210, 270, -30 };
    #endregion
    /// <summary>
    /// Finds the camera named CameraUI, which SetPosition uses.
    /// </summary>
    private void Awake()
    {
        m_cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        transform.localScale = ItemInfos.OnMapScale * Vector3.one;
    }
    #region 继承实现
    private void Update()
    {
        UpdateCurrentTile();

        // Order matters on release: EndDragging lets the new map item read TileCurrent and
        // MacroDropableCurrent before ResetRespaceItem destroys the clone and clears them.
        if (!InputsManager.Instance.InputScreen0.IsDown)
        {
            EndDragging();
            ResetRespaceItem();
            MacroLevelCommon.Instance.SaveMainBattleLevel(area);
        }
    }

    #endregion
    /// <summary>
    /// Sets the origin area's SetItemFlag back to true, then destroys the saved clone and clears
    /// both shared references.
    /// </summary>
    private void ResetRespaceItem()
    {
        if (LevelCreationDefense.Instance.TileCurrent != null)
        {
            AreaBehavior previousarea = LevelCreationDefense.Instance.TileCurrent.GetComponent<TileMacro>().GetArea();
            previousarea.SetItemFlag = true;

        }

        GameObject.DestroyImmediate(LevelCreationDefense.Instance.MacroDropableCurrent);
        LevelCreationDefense.Instance.MacroDropableCurrent = null;
        LevelCreationDefense.Instance.TileCurrent = null;


    }
    /// <summary>
    /// Finds the nearest tile in every area by squared x/y distance from the main camera's ray
    /// origin. It counts only if that squared distance is below 0.09, i.e. within 0.3 units;
    /// otherwise no tile is targeted.
    /// </summary>
    private void UpdateCurrentTile()
    {
        TileMacro tileNew = null;
        Ray ray = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + Offset);
        TileMacro tileNear = null;
        float nearDistance = float.MaxValue;
        Vector3 pos = new Vector3(ray.origin.x, ray.origin.y, 0.0f);
        foreach (AreaBehavior area in MacroLevelCommon.Instance.Areas)
        {
            if (area == null)
                continue;
            foreach (TileMacro tile in area.Tiles)
            {
                Vector3 posTile = new Vector3(tile.transform.position.x, tile.transform.position.y, 0.0f);
                float distance = (posTile - pos).sqrMagnitude;
                if (distance < nearDistance)
                {
                    tileNear = tile;
                    nearDistance = distance;
                }
            }
        }
        if (nearDistance < 0.09f)
        {
            tileNew = tileNear;
        }

        SetPosition();
        // On a target change the old area's cost preview goes back to 0 and the new area previews
        // this item's cost. The new tile is tinted with the player's colour at half alpha if the
        // cost fits and red otherwise, and the old tile returns to white.
        if (m_tile != tileNew)
        {
            if (m_tile != null)
            {
                m_tile.GetArea().UpdateCost(0);
            }

            if (tileNew != null)
            {
                tileNew.GetArea().UpdateCost(ItemInfos.GetCost(), tileNew);
            }

            if (tileNew != null)
            {
                AreaBehavior area = tileNew.GetArea();
                if (area.IsCostValid())
                    TweenColor.Begin(tileNew.gameObject, 0.5f, new Color(DataCenter.Instance.player.color.r, DataCenter.Instance.player.color.g, DataCenter.Instance.player.color.b, 0.5f));
                else
                    TweenColor.Begin(tileNew.gameObject, 0.5f, new Color(1f, 0, 0, 0.5f));
            }

            if (m_tile != null)
            {
                TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
            }
        }
        // While hovering with an item lifted from a map tile, the origin area recomputes its cost
        // for a swap with the hovered tile.
        if (tileNew != null && LevelCreationDefense.Instance.TileCurrent)
        {

            AreaBehavior areaNew = LevelCreationDefense.Instance.TileCurrent.GetComponent<TileMacro>().GetArea();
            areaNew.UpdateCostSpace(areaNew, tileNew);
        }
        m_tile = tileNew;
    }
    /// <summary>
    /// Projects the UI camera's ray through the pointer plus Offset onto the z = 0 plane; the
    /// position is unchanged if the ray misses it.
    /// </summary>
    public void SetPosition()
    {
        #region 非随意摆放代码
        Ray ray = m_cameraUI.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + Offset);
        Plane plane = new Plane(new Vector3(0f, 0f, 1), 0f);
        float distance;
        if (plane.Raycast(ray, out distance))
        {
            transform.position = ray.origin + distance * ray.direction;
        }
        #endregion
    }
    /// <summary>
    /// Reparents the icon under ItemPanel and raises its sprite to depth 100, so it draws above the
    /// map while dragged.
    /// </summary>
    public void StartDragging()
    {
        GameObject panelItem = GameObject.Find("ItemPanel");
        GenericTool.SetParentNGUI(this.gameObject, panelItem);

        UISprite tex = GetComponentInChildren<UISprite>();
        tex.depth = 100;
        SetPosition();
    }
    /// <summary>
    /// Creates a Macro_Item with this icon's sprite, atlas size and ItemInfos, positions it with
    /// the same Offset and lets SetDrag resolve the drop on m_tile without saving. This icon is
    /// destroyed at the end of the frame, after the menus are told the drag ended.
    /// </summary>
    private void EndDragging()
    {
        GameObject macroItemGo = (GameObject)Instantiate(Resources.Load("Macro3/Macro_Item"), Vector3.zero, Quaternion.identity);
        UISprite tex = macroItemGo.GetComponentInChildren<UISprite>();
        tex.spriteName = ItemInfos.TextureName;
        tex.width = (int)tex.GetAtlasSprite().inner.width;
        tex.height = (int)tex.GetAtlasSprite().inner.height;
        macroItemGo.GetComponent<MacroDropableItem>().ItemInfos = ItemInfos;
        macroItemGo.GetComponent<MacroDropableItem>().SetPosition(Offset);
        macroItemGo.GetComponent<MacroDropableItem>().SetDrag(m_tile, false);

        Destroy(this.gameObject);

        Messenger.Broadcast("MSG_DRAG_DEFENCE_ITEM_END");
        if (m_tile != null)
        {
            TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
        }

        LevelCreationDefense.Instance.EndDragging();
        LevelCreation_Menu.Instance.OnEndDragItem();
        MenusManager.Instance.IsUsed = false;
    }
}
