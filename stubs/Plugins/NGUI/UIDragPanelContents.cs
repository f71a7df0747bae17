// Stand-in for NGUI: UIDragPanelContents, passes presses, drags and wheel turns on its object to a draggable panel.
using UnityEngine;

public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void Start() { if (draggablePanel == null) draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject); }

	void OnPress(bool pressed) { if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Press(pressed); }

	void OnDrag(Vector2 delta) { if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Drag(); }

	void OnScroll(float delta) { if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null) draggablePanel.Scroll(delta); }
}
