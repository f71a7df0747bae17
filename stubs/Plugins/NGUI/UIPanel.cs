// Stand-in for NGUI: UIPanel, the clipping area its widgets are drawn in (keeps its values, draws nothing).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector4 mClipRange = Vector4.zero;

	public float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	/// Clip window: x, y the centre, z, w the size, in the panel's local space.
	public Vector4 clipRange { get { return mClipRange; } set { mClipRange = value; } }
	public Transform cachedTransform { get { return transform; } }

	/// Asks for the draw calls using mat (all when null) to be rebuilt; nothing is drawn here.
	public void MarkMaterialAsChanged(Material mat, bool sort) { }
}
