using UnityEngine;

/// <summary>
/// Logs out the user.
/// </summary>
public class LogoutButton : MonoBehaviour
{
	public void OnClick()
	{
        // Clears every saved preference, not only the login, before returning to the splash scene.
        PlayerPrefs.DeleteAll();
        Utility.LoadLevel("Splash");
	}
}
