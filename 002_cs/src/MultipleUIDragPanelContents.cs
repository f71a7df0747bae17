using UnityEngine;

/// <summary>
/// Add this to the panel's content renderers to make the panel draggable.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Multiple Drag Panel Contents")]
[ExecuteInEditMode]
public class MultipleUIDragPanelContents : UIDragPanelContents
{
	public UIDraggablePanel HorizontaldraggablePanel;
	public UIDraggablePanel VerticaldraggablePanel;
	
	private Vector2 DragDirection = Vector2.zero;
	
	private Vector2 TotalDeltaDirection;
	
	void Start()
	{
		
	}
	
	void OnPress (bool pressed)
	{
		if (enabled && NGUITools.GetActive(gameObject))
		{
			// Both panels respond to the press
			HorizontaldraggablePanel.Press(pressed);
			VerticaldraggablePanel.Press(pressed);
		}
		
		// This is set even when the content is disabled, so any press marks the menu as in use.
		MenusManager.Instance.IsUsed = pressed;
		
		// Reset on both press and release so each gesture picks its own direction.
		TotalDeltaDirection = Vector2.zero;
		DragDirection = Vector2.zero;
	}
	
	void OnDrag (Vector2 delta)
	{
		TotalDeltaDirection += delta;
		
		// The direction locks once the summed drag passes 25 units and holds until the next press.
		// For example, a total of (30, 10) has length about 31.6 and picks horizontal.
		if (DragDirection == Vector2.zero && TotalDeltaDirection.magnitude > 25f)
		{
			// Equal x and y counts as vertical.
			if (Mathf.Abs(TotalDeltaDirection.x) > Mathf.Abs(TotalDeltaDirection.y))
				DragDirection = Vector2.right;
			else
				DragDirection = Vector2.up;
		}
			
		
		// Until the direction locks, a drag moves neither panel.
		if (enabled && NGUITools.GetActive(gameObject))
		{
			if (DragDirection == Vector2.right)
			{
				//the panel will respond one way or another
				gameObject.SendMessage("OnHorizontalScroll", SendMessageOptions.DontRequireReceiver);
				
				HorizontaldraggablePanel.Drag();
			}
			
			if (DragDirection == Vector2.up)
			{
				//the panel will respond one way or another
				gameObject.SendMessage("OnVerticalScroll", SendMessageOptions.DontRequireReceiver);
				
				VerticaldraggablePanel.Drag();
			}
		}
	}

	void OnScroll (float delta)
	{
		if (enabled && NGUITools.GetActive(gameObject))
		{
			// Both panels respond to the scroll
			HorizontaldraggablePanel.Scroll(delta);
			VerticaldraggablePanel.Scroll(delta);
		}
	}
}
