/*
 * Loads the LevelCreation scene when FadeFinish is called; OnPress does nothing.
 */
using UnityEngine;

public class LoginButton : MonoBehaviour {

	void OnPress(bool isPressed)
	{
		
	}

	void FadeFinish()
	{
		Utility.LoadLevel("LevelCreation");
	}
}
