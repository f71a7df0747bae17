/*
 * Lazily created singleton, whose Update must be called from outside, that tracks whether a press
 * started over an NGUI widget and passes other presses to 3D colliders.
 */
using UnityEngine;

internal class MenusManager
{
	public bool HoverUIObject { get { return UICamera.lastHit.collider != null; } }

	bool m_isUsed = false;
	public bool IsUsed
	{
		get { return m_isUsed; }
		set { m_isUsed = value; }
	}

	static MenusManager s_instance = null;
	public static MenusManager Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = new MenusManager();
			}
			return s_instance;
		}
	}

	public void Update()
	{
		// IsUsed latches true on a press over UI and stays set until the press is released.
		IsUsed |= (UICamera.lastHit.collider != null && InputsManager.Instance.InputScreen0.OnDown);
		if (InputsManager.Instance.InputScreen0.OnUp)
			IsUsed = false;

		if (UICamera.lastHit.collider != null)
			return;

		if (InputsManager.Instance.InputScreen0.OnDown)
		{
			// A press that misses the UI is raycast from the main camera, and the hit collider
			// receives OnPress(true).
			var ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				if (hit.collider != null)
				{
					hit.collider.SendMessage("OnPress", true);
				}
			}
		}
	}
}
