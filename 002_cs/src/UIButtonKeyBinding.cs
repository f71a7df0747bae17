using UnityEngine;

/// <summary>
/// Attaching this script to a game object lets a keyboard key press and click it.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode = KeyCode.None;

	void Update ()
	{
		// Keys are ignored while a text input has focus, so typing does not press buttons.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode != KeyCode.None)
			{
				//If key is down, trigger on press
				if (Input.GetKeyDown(keyCode))
					SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
				
				//If key is up, trigger on release
				if (Input.GetKeyUp(keyCode))
				{
					SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
					SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
