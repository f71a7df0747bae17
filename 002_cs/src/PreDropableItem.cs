/*
 * Follows the pointer as a dragged soldier icon and, on release, hands the drop to
 * PreBattleChooseDlg. Each frame UpdateCurrentTile picks the active slot under
 * SelectedSoilderPanel nearest the pointer and tints it. When the pointer is released, EndDragging
 * reports that slot's index, re-enables list scrolling and destroys the icon.
 */
using UnityEngine;
 
/// <summary>
/// Draggable soldier icon in the pre-battle choose dialog
/// </summary>
public class PreDropableItem : MonoBehaviour
{
    private PreBattleChooseDlg rootDlg;
 
    private GameObject m_tile;
    private Camera m_cameraUI;

    private GameObject tilePanel;

    public readonly Vector2 Offset = new Vector2(0, 0);

    public int CopId;
	/// <summary>
	/// Index of the nearest slot found; stays -1 when no active slot was found, which
	/// SelectSoliderByIndex treats as no drop.
	/// </summary>
	private int currentIndex = -1;

    void Awake()
    {
        m_cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        tilePanel = GameObject.Find("SelectedSoilderPanel");
    }

    void Update()
    {
        UpdateCurrentTile();
        if (!InputsManager.Instance.InputScreen0.IsDown)
        {
            EndDragging();
        }
    }

    void UpdateCurrentTile()
    {
        GameObject hitObject = null;
        // Distance is compared in x and y only, between the origin of the Camera.main ray at the
        // pointer and each slot's world position.
        Ray cameraRay = Camera.main.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + Offset);
        GameObject nearestObj = null;
        float nearestDistance = float.MaxValue;

        Vector3 mouseWorldPos = new Vector3(cameraRay.origin.x, cameraRay.origin.y,0);
        int count = tilePanel.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            GameObject item = tilePanel.transform.GetChild(i).gameObject;
            if (item.activeInHierarchy)
            {
                Vector3 itemActivePos = new Vector3(item.transform.position.x, item.transform.position.y, 0);
                float distance = (itemActivePos - mouseWorldPos).sqrMagnitude;
                if (distance < nearestDistance)
                {
                    nearestObj = item;
                    nearestDistance = distance;
                    currentIndex = i;
                }
            }
        }
        hitObject = nearestObj;
        SetPosition();

        // Only when the nearest slot changes is the new one tinted with the player colour at half
        // alpha and the old one faded back to TileMacro.DefaultColor.
        if (m_tile != hitObject)
        {
            if (hitObject != null)
            {
                TweenColor.Begin(hitObject.gameObject, 0.5f, new Color(DataCenter.Instance.player.color.r, DataCenter.Instance.player.color.g, DataCenter.Instance.player.color.b, 0.5f));
            }

            if (m_tile != null)
            {
                TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
            }
        }
        m_tile = hitObject;
    }

    /// <summary>
    /// Moves the icon to where the UI camera ray through the pointer meets the z = 0 plane; if the
    /// ray misses, the icon stays put.
    /// </summary>
    public void SetPosition()
    {
        Ray cameraRay = m_cameraUI.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position + Offset); 
        UnityEngine.Plane mouseUI = new UnityEngine.Plane(new Vector3(0, 0, 1), 0.0f);
        float distance;
        if (mouseUI.Raycast(cameraRay, out distance))
        {
            transform.position = cameraRay.origin + distance * cameraRay.direction;
        }
    } 

    /// <summary>
    /// Parented under ItemPanel with depth 100 so it draws over the tiles.
    /// </summary>
    public void StartDragging()
    { 
        GameObject parent = GameObject.Find("ItemPanel");
        gameObject.SetParentNGUI(parent);
        UISprite sprite = this.GetComponentInChildren<UISprite>();
        sprite.depth = 100;
        
        SetPosition();
    }

    public void SetRoot(PreBattleChooseDlg dlg)
    {
        this.rootDlg = dlg;
    }

    /// <summary>
    /// SetDropState(true) comes first so the refresh inside SelectSoliderByIndex starts the slot
    /// icon at the pointer.
    /// </summary>
    void EndDragging()
    { 
        rootDlg.SetDropState(true);
        rootDlg.SelectSoliderByIndex(CopId, currentIndex);
        rootDlg.SetDraggingEnable(true);
        Destroy(gameObject);
        if (m_tile != null)
        {
            TweenColor.Begin(m_tile.gameObject, 0.5f, TileMacro.DefaultColor);
        }
    }
}
