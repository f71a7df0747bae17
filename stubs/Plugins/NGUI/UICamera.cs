// Stand-in for NGUI: UICamera, the UI input camera; touch can be switched off by named requests.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	static readonly List<UICamera> mList = new List<UICamera>();
	static readonly HashSet<string> mTouchLocks = new HashSet<string>();

	public static Camera currentCamera;
	public static GameObject hoveredObject;
	public static RaycastHit lastHit;
	public static bool inputHasFocus;

	/// True while any caller has touch switched off.
	public static bool bDisableTouch { get { return mTouchLocks.Count > 0; } }

	Camera cachedCamera { get { return GetComponent<Camera>(); } }

	void Awake()
	{
		mList.Add(this);
		ReSortCamList(false);
		if (currentCamera == null) currentCamera = cachedCamera;
	}

	void OnDestroy() { mList.Remove(this); }

	public static void DisableTouch(string owner) { mTouchLocks.Add(owner); }
	public static void EnableTouch(string owner) { mTouchLocks.Remove(owner); }
	public static void ForceEnableTouch() { mTouchLocks.Clear(); }

	/// Orders the UI cameras by depth, deepest first; with mainFirst the ones on the main camera come first.
	public static void ReSortCamList(bool mainFirst)
	{
		mList.Sort((a, b) =>
		{
			if (mainFirst)
			{
				bool ma = a.CompareTag("MainCamera"), mb = b.CompareTag("MainCamera");
				if (ma != mb) return ma ? -1 : 1;
			}
			float da = a.cachedCamera != null ? a.cachedCamera.depth : 0f, db = b.cachedCamera != null ? b.cachedCamera.depth : 0f;
			return db.CompareTo(da);
		});
	}
}
