/*
 * Tracks an item inside a clipped, scrollable NGUI panel and tells components on its own object,
 * through SendMessage, whether it is out of view, on the border or inside. LateUpdate recomputes
 * the item's bounds relative to the panel when it moves, shifts them by scroll momentum times
 * anticipationFactor, and compares the horizontal edges with the panel's clip range. OnPress
 * records where a press starts and reports a single click when the release is within 25 units.
 * While the press lasts, LateUpdate classifies a drag longer than 25 units as a horizontal or
 * vertical scroll and ends the press state.
 */
using UnityEngine;

public class CustomDraggableItem : MonoBehaviour {
    public bool UseDefenseUnit = false;
    /// <summary>
    /// How much momentum affects the clipping. The higher the value, the earlier the contents will be faded out
    /// as they are dragged outside of the clipping area.
    /// </summary>
    public  float   anticipationFactor = 50f;
    [HideInInspector]
    public bool Refresh = true;
    public bool NeedUpdateMessage = true;
    public bool                 UsePanelClipping = true;
    private Vector3             OldPos = Vector3.zero;
    private Bounds              bounds;
    private UIPanel             m_panel;              // Panel that's doing the clipping
    private bool                m_isPressed = false;
    private Vector2 m_mouseStartPosition;
    private  UIDragPanelContents panelContent;
    /// <summary>
    /// Previous frame's visibility, so OutOfPanelAction is sent once when an item leaves view
    /// rather than on every hidden frame.
    /// </summary>
    private bool                m_lastFrameEnable = false;

	// Use this for initialization
	void Awake () {

	}

    void Start()
    {
        m_panel = NGUITools.FindInParents<UIPanel>(gameObject);
        panelContent = GetComponent<UIDragPanelContents>();
    }

    void OnPress(bool isPressed) {
        if (isPressed && !m_isPressed) { 
            m_mouseStartPosition = InputsManager.Instance.InputScreen0.Position; 
        }

        if (m_isPressed && !isPressed) {
            // A release within 25 units of the press start counts as a click; a longer move was a
            // drag.
            if ((m_mouseStartPosition - InputsManager.Instance.InputScreen0.Position).magnitude < 25f) {
                gameObject.SendMessage("OnSingleClick", SendMessageOptions.DontRequireReceiver);
            }
        }
        m_isPressed = isPressed;
    }

    void LateUpdate()
    {
        if (UsePanelClipping)
        {
	        Vector4 clipRange  =  m_panel.clipRange;
	        Vector3 worldPos   = transform.position;
	
	        // Bounds are recalculated only when the world position changed, so they stay cached
	        // while the item is still.
	        if(worldPos != OldPos)
	        	bounds = NGUIMath.CalculateRelativeWidgetBounds(m_panel.cachedTransform, transform);
	        OldPos = worldPos;
	
	        Vector3 momentum = Vector3.zero;
	
	        // Calculate the offset based on the scroll momentum
	        if (panelContent.draggablePanel != null){
	            // Momentum shifts the tested edges, so an item moving toward a side counts as
	            // hidden earlier; e.g. anticipationFactor 50 and momentum.x 0.2 move the edges 10
	            // units.
	            momentum = panelContent.draggablePanel.currentMomentum;
	        }

	        // Check whether the element is within the view
	        bool showElement =  bounds.center.x - bounds.extents.x + anticipationFactor * momentum.x >= clipRange.x - clipRange.z / 2f  &&
	                            bounds.center.x + bounds.extents.x + anticipationFactor * momentum.x <= clipRange.x + clipRange.z / 2f;
            
	        // Visible means both shifted edges lie within clip center plus or minus half the clip
	        // width, e.g. clip x 0 and width 400 give -200 to 200. A hidden item that was already
	        // hidden and has no refresh pending sends nothing.
	        if (!showElement && !m_lastFrameEnable && !Refresh)
	        {
	        	m_lastFrameEnable = showElement;
	        	return;
            }
	        m_lastFrameEnable = showElement;

            if(!showElement)
                gameObject.SendMessage("OutOfPanelAction", SendMessageOptions.DontRequireReceiver);
	        else
	        {
                // On the border when an edge comes within 1.1 half-widths of the clip edge; e.g.
                // half-width 50 and right clip edge 200 mark a right edge beyond 145.
                bool onBorder  =  bounds.center.x - bounds.extents.x < clipRange.x - clipRange.z / 2f + (bounds.extents.x * 1.1f)  || 
                 				  bounds.center.x + bounds.extents.x > clipRange.x + clipRange.z / 2f - ( bounds.extents.x * 1.1f);
	            if(onBorder)
	            {
                    float percent = 0.0f;
	                percent = getBorderPercent(bounds, clipRange);
                    // Between 1% and 10% into the border zone, the bounds are recomputed even
                    // without movement.
                    if (percent < 0.1f && percent > 0.01f) {
					    bounds = NGUIMath.CalculateRelativeWidgetBounds(m_panel.cachedTransform, transform);
					}

					// Inform
				    gameObject.SendMessage("InBorder", percent, SendMessageOptions.DontRequireReceiver);
	            }
	            else
	            	gameObject.SendMessage("InPanelAction", SendMessageOptions.DontRequireReceiver);
	        }
        }
	    

        Refresh = false;

        if (m_isPressed)
        {
            Vector3 translation = (Vector3)(InputsManager.Instance.InputScreen0.Position - m_mouseStartPosition);

            // Moves under 25 units are ignored until the drag grows.
            if (translation.magnitude < 25f) {
                return;
            }
            translation.Normalize();

            // If we're moving horizontally - probably clicked on an item
            if (Mathf.Abs(translation.x) > 0.9f) {
                // Clearing the press here means the later release sends no OnSingleClick.
                m_isPressed = false;
                gameObject.SendMessage("OnHorizontalScroll", SendMessageOptions.DontRequireReceiver);
                return;
            }

            // Check to see if we're dragging the scroll - then items should stop responding to input
            if (InputsManager.Instance.InputScreen0.PressedTimer > 0.1f)
            {
                gameObject.SendMessage("OnVerticalScroll", SendMessageOptions.DontRequireReceiver);
                // A press held with PressedTimer above 0.1 counts as vertical scrolling and also
                // ends the press.
                m_isPressed = false;
            }

        }

        // Sent with the default options, so Unity expects a receiving method on this object and
        // logs an error if none exists.
        if(NeedUpdateMessage)
        gameObject.SendMessage("NeedUpdate");
        if (UseDefenseUnit)
        gameObject.SendMessage("DefenseUnitPlus");

    }

    /// <summary>
    /// Measures how far each edge lies from its border-zone limit, in item half-widths, and returns
    /// 1 minus the smaller distance. Example: half-width 50, clip from -200 to 200, item spanning
    /// 80 to 180: right gives |180-145|/50 = 0.7, left gives |80+145|/50 = 4.5, so the result is
    /// 0.3.
    /// </summary>
    private float getBorderPercent(Bounds bounds, Vector4 clipRange)
    {
        float leftEdgePositionInUiRoot2D = bounds.center.x - bounds.extents.x - (clipRange.x - (clipRange.z / 2f) + bounds.extents.x * 1.1f);
        float rightEdgePositionInUiRoot2D = bounds.center.x + bounds.extents.x - (clipRange.x + (clipRange.z / 2f) - bounds.extents.x * 1.1f);

        leftEdgePositionInUiRoot2D = Mathf.Abs(leftEdgePositionInUiRoot2D);
        rightEdgePositionInUiRoot2D = Mathf.Abs(rightEdgePositionInUiRoot2D);
        leftEdgePositionInUiRoot2D = leftEdgePositionInUiRoot2D / (bounds.extents.x);
        rightEdgePositionInUiRoot2D = rightEdgePositionInUiRoot2D / (bounds.extents.x);

        return 1.0f - Mathf.Min(leftEdgePositionInUiRoot2D, rightEdgePositionInUiRoot2D);
    }
}
