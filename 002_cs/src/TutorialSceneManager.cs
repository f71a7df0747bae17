using UnityEngine;

public class TutorialSceneManager : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		// Loads the Login scene on top of the tutorial scene instead of replacing it.
		Utility.LoadLevelAdditive("Login");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
