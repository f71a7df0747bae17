// Stand-in for NGUI: UISlider, a value from 0 to 1 shown by stretching its foreground.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public Transform foreground;
	public Vector2 fullSize = Vector2.zero;
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			mValue = Mathf.Clamp01(value);
			if (foreground == null) return;
			UIWidget w = foreground.GetComponent<UIWidget>();
			if (w != null && fullSize.x > 0f) w.width = Mathf.RoundToInt(fullSize.x * mValue);
		}
	}
}
