/*
 * Deletes the saved player through the network wrapper; the callback ignores its state, clears all
 * PlayerPrefs and loads Splash.
 */
using UnityEngine;

public class DeleteProfilButton : MonoBehaviour {
	
	void OnClick(){
        NetworkWrapper.Instance.DeletePlayer(PlayerPrefs.GetString("PlayerName"), PlayerDeleted);
	}

	void PlayerDeleted(HttpServiceJSONCall.ConnectionState state, SimpleJSON.JSONNode result)
    {
        Logger.LogError("PlayerDeleted", LogLevel.Error, "NONE");
        PlayerPrefs.DeleteAll();
	    Utility.LoadLevel("Splash");
	}
	
}
