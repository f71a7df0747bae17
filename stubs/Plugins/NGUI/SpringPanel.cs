// Stand-in for NGUI: SpringPanel, eases a clipped panel to a target position, moving its clip window with it.
using UnityEngine;

public class SpringPanel : MonoBehaviour
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	UIPanel mPanel;

	void Update()
	{
		if (strength <= 0f) { enabled = false; return; }
		if (mPanel == null) mPanel = GetComponent<UIPanel>();
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.deltaTime));
		if ((after - target).magnitude < 0.01f) { after = target; enabled = false; }
		transform.localPosition = after;
		if (mPanel != null)
		{
			Vector4 cr = mPanel.clipRange;
			cr.x -= after.x - before.x;
			cr.y -= after.y - before.y;
			mPanel.clipRange = cr;
		}
	}

	/// Starts (or retargets) the spring on go; a zero strength just stops any spring running there.
	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}
}
