// Stand-in for NGUI: UIAnchor, keeps its object on a side of the UI camera's view.
using UnityEngine;

/// <summary>
/// With no uiCamera set, this stub does nothing, whereas NGUI's anchor finds a camera for its
/// layer.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera;
	public Side side = Side.Center;

	void Update()
	{
		if (uiCamera == null) return;
		float x = 0.5f, y = 0.5f;
		if (side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft) x = 0f;
		else if (side == Side.BottomRight || side == Side.Right || side == Side.TopRight) x = 1f;
		if (side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight) y = 0f;
		else if (side == Side.TopLeft || side == Side.Top || side == Side.TopRight) y = 1f;
		Vector3 p = uiCamera.ViewportToWorldPoint(new Vector3(x, y, 0f));
		p.z = transform.position.z;
		transform.position = p;
	}
}
