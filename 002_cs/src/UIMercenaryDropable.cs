/*
 * Runs a mercenary icon that follows the first touch across the UI and plays an end animation on
 * release. StartDragging parents the icon under UIContent, draws it on top and places it. While
 * CanMove is true, each Update tracks the touch until it lifts. EndDraggingAnimation then either
 * flies the icon to the soldier and assigns the mercenary, or, when AddMercenary is false, flies
 * it to MercsRemoveDestination and clears the selection. Either way the menu lock is released and
 * the icon is destroyed.
 */
using System.Collections;
using cs;
using UnityEngine;

public class UIMercenaryDropable : MonoBehaviour
{
    public MercenaryInfos MercenaryInfos;
    public bool AddMercenary = true;
    private bool m_isDragging;
    private bool m_isDraggable;
    private Camera m_cameraUI;
    private bool m_canMove;
    /// <summary>
    /// Static flag that every instance rewrites each frame with its own CanMove.
    /// </summary>
    public static bool Dropping;

    public bool CanMove
    {
        get
        {
            return m_canMove;
        }
        set
        {
            m_canMove = value;
        }
    }

    void Awake()
    {
        m_cameraUI = GameObject.Find("CameraUI").GetComponent<Camera>();
        transform.localScale = Vector3.one;
        CanMove = true;

    }

    // Update is called once per frame
    void Update()
    {
        Dropping = CanMove;
        if (!CanMove)
            return;
        if (!InputsManager.Instance.InputScreen0.IsDown)
        {
            EndDragging();
        }
        SetPosition();

    }

    public void SetPosition()
    {
        if (!CanMove)
            return;
        Ray screenRay = m_cameraUI.ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
        // Intersects the touch ray from the UI camera with the z = 0 plane and lifts the result by
        // 0.1 on y.
        Plane plane = new Plane(new Vector3(0f, 0f, 1f), 0f);
        float distance;
        if (plane.Raycast(screenRay, out distance))
        {
            transform.position = screenRay.origin + (distance * screenRay.direction) + (0.1f * Vector3.up);
        }
    }

    public void StartDragging()
    {
        AudioController.Play("Gui_Macro_Undrop");

        GameObject parent = GameObject.Find("UIContent");
        GenericTool.SetParentNGUI(gameObject, parent);
        UITexture texture = gameObject.GetComponentInChildren<UITexture>();
        // Depth 100 draws the icon above widgets of lower depth.
        texture.depth = 100;
        m_isDraggable = true;

        if (AddMercenary)
        {
            Texture2D oldTexture = Resources.Load<Texture2D>(MercenaryInfos.UITextureName);
            Texture2D mask = Resources.Load<Texture2D>("Mask/" + MercenaryInfos.UITextureName);
            texture.material.SetColor("_MyColor", GameTools.EnemyColor);
            texture.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
            texture.material.SetTexture("_MaskTex", mask);
            texture.mainTexture = oldTexture;
        }

        SetPosition();

    }

    /// <summary>
    /// StartCoroutine runs EndDraggingAnimation at once up to its first yield, so CanMove turns
    /// false this frame and Update does not end the drag twice.
    /// </summary>
    void EndDragging()
    {

        if (!m_isDraggable)
        {
            Destroy(gameObject);
        }
        m_isDraggable = false;
        StartCoroutine(EndDraggingAnimation());
    }

    IEnumerator EndDraggingAnimation()
    {
        CanMove = false;

        Camera guiCamera = GameObject.Find("CameraUI").GetComponent<Camera>();


        if (AddMercenary)
        {
            AudioController.Play("Gui_Drop_Unity_Gen");

            // Maps the soldier's screen position from the main camera into UI camera space, then
            // moves the icon there while shrinking it to half size over 0.25 s.
            Vector3 viewPortDestination = Camera.main.WorldToViewportPoint(LevelAttack.Instance.Soldier.transform.position);
            viewPortDestination.z = 0f;
            Vector3 worldPosition = guiCamera.ViewportToWorldPoint(viewPortDestination);

            TweenPosition.Begin(gameObject, 0.25f, gameObject.transform.parent.InverseTransformPoint(worldPosition));
            TweenScale.Begin(gameObject, 0.25f, gameObject.transform.localScale / 2f);

            yield return new WaitForSeconds(0.25f);
            MercenariesManager.MercenarySelected = MercenaryInfos.Index;
            MercenaryWindowValidate.ShowMercenaryChoosed();
        }
        else
        {
            AudioController.Play("Gui_Remove_Unity");

            GameObject destination = GameObject.Find("MercsRemoveDestination");

            TweenPosition.Begin(gameObject, 0.25f, gameObject.transform.parent.InverseTransformPoint(destination.transform.position));
            TweenAlpha.Begin(gameObject, 0.25f, 0f);
            yield return new WaitForSeconds(0.25f);
            // Restores the selected tile's visual with a bump and undims it, then clears both the
            // selection index (to -1) and CurrentSelected.
            if (MercenarySelector.CurrentSelected != null)
            {
                GenericTool.TweenScaleBump(MercenarySelector.CurrentSelected.Visual,Vector3.one, 0.3f, 1.5f, 0.9f);
                MercenarySelector.CurrentSelected.UnSelect();
            }
            MercenariesManager.MercenarySelected = -1;
            MercenarySelector.CurrentSelected = null;
        }
        MenusManager.Instance.IsUsed = false;
        Destroy(gameObject);
    }
}
