/*
 * Lays out a group's active children in one row or column, stepping a cursor from offset by each
 * child's NGUI bounds plus gap, while each child keeps its other coordinate. A child's pivot is
 * first set to its slot's centre. Then layoutUIWidget or layoutUITransform moves it by half its
 * size so the box fills the slot. SetCenter lays out twice to centre the group.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UILayoutGroup : MonoBehaviour {
	public enum LayoutType
	{
		Horizontal,
		Vertical
	}
	
	[SerializeField]
	private LayoutType _layoutType;
	
	[SerializeField]
	private Vector2 _offset;
	
	[SerializeField]
	private Vector2 _gap;
	
	public Vector2 offset {
		set { _offset = value; }
		get { return _offset; }
	}
	
	public Vector2 gap {
		set { _gap = value; }
		get { return _gap; }
	}
	
	public void UpdateLayout() {
		setLayout(_layoutType);
	}
	
	private void setLayout(LayoutType type)
	{
		_layoutType = type;

		int count = transform.childCount;
		Transform child;

		Bounds bounds;

		Vector2 offset = _offset;

		for(int i = 0; i < count; ++i)
		{
			child = transform.GetChild(i);
			// Inactive children and labels whose processed text is empty take no slot and leave
			// the cursor unchanged.
			if(!child.gameObject.activeInHierarchy)
				continue;

			UIWidget widget = child.GetComponent<UIWidget>();

			if(widget is UILabel && string.IsNullOrEmpty((widget as UILabel).processedText))
				continue;

			bounds = NGUIMath.CalculateRelativeWidgetBounds(transform, child);

			switch(_layoutType)
			{
			case LayoutType.Horizontal :
				Vector3 ve = child.localPosition;
				offset.y = ve.y;
				// Half-width before and half-width plus gap after: with offset.x 0, gap 10 and
				// widths 40 then 60, centres land at 20 and 80 and the cursor ends at 120.
				offset.x += bounds.extents.x;
				child.localPosition = offset;

				offset.x += bounds.extents.x + _gap.x;
				break;

			case LayoutType.Vertical :
				Vector3 vo = child.localPosition;
				offset.x = vo.x;
				offset.y -= bounds.extents.y;
				child.localPosition = offset;
				offset.y -= bounds.extents.y + _gap.y;
				break;
			}

			if(widget != null)
				layoutUIWidget(widget, bounds);
			else
				layoutUITransform(child, bounds);
		}
	}
	
	private void layoutUIWidget(UIWidget widget, Bounds bounds)
	{
		Vector2 offset = widget.transform.localPosition;

		switch(_layoutType)
		{
		case LayoutType.Horizontal :
			// Left pivots move back and right pivots move forward by half the width; centre pivots
			// stay at the slot centre.
			switch(widget.pivot)
			{
			case UIWidget.Pivot.TopLeft :
			case UIWidget.Pivot.Left :
			case UIWidget.Pivot.BottomLeft :
				offset.x -= bounds.extents.x;
				break;

			case UIWidget.Pivot.TopRight :
			case UIWidget.Pivot.Right :
			case UIWidget.Pivot.BottomRight :
				offset.x += bounds.extents.x;
				break;
			}
			break;
	
		case LayoutType.Vertical :
			switch(widget.pivot)
			{
			case UIWidget.Pivot.TopLeft :
			case UIWidget.Pivot.Top :
			case UIWidget.Pivot.TopRight :
				offset.y += bounds.extents.y;
				break;

			case UIWidget.Pivot.BottomLeft :
			case UIWidget.Pivot.Bottom :
			case UIWidget.Pivot.BottomRight :
				offset.y -= bounds.extents.y;
				break;
			}
			break;
		}

		widget.transform.localPosition = offset;
	}

	private void layoutUITransform(Transform tf, Bounds bounds)
	{
		// Non-widget children are shifted as if they were left- or top-pivoted.
		Vector2 offset = tf.localPosition;

		switch(_layoutType)
		{
		case LayoutType.Horizontal :
			offset.x -= bounds.extents.x;
			break;

		case LayoutType.Vertical :
			offset.y += bounds.extents.y;
			break;
		}
		
		tf.localPosition = offset;
	}


	public Bounds GetBounds()
	{
		return NGUIMath.CalculateRelativeWidgetBounds(transform.parent, transform);
	}

	/// <summary>
	/// Lays out twice: first to measure total size, then again with offset moved half of it left or up
	/// so the group centres on its origin.
	/// </summary>
	public void SetCenter()
	{
		UpdateLayout();
		Bounds bounds = GetBounds();

		switch(_layoutType)
		{
		case LayoutType.Horizontal :
			// The offset is assigned, not added, so repeating SetCenter yields the same offset
			// while child sizes stay the same. Vertical uses +extents because the column grows
			// downward.
			_offset.x = -bounds.extents.x;
			break;

		case LayoutType.Vertical :
			_offset.y = bounds.extents.y;
			break;
		}

		UpdateLayout();
	}
}
