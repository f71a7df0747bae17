using UnityEngine;

/// <summary>
/// Turns a button, or the object's own collider when there is no button, on or off every frame from
/// IsUnlock.
/// </summary>
public class TutoButtonLocker : MonoBehaviour {

	public int TutoStepUnlock = 15;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Nothing changes until the player data exists.
		if(GameTools.Player == null)
			return;

		UIButton but = GetComponentInChildren<UIButton>();

		if(but!=null)
		{
			but.enabled = IsUnlock();
		}
		else
		{
			collider.enabled = IsUnlock();
		}

	}

	bool IsUnlock()
	{
		return true;
	}
}
