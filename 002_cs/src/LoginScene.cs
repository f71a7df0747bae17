/*
 * Hides EnableAfterLoadings on wake. Then, each frame while no object named Players exists, it
 * updates the input manager and loads the levelCreation scene on a screen press.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginScene : MonoBehaviour {
	
	public List<GameObject> EnableAfterLoadings;
	
	public List<GameObject> DisableAfterLoadings;
	
	void Awake()
	{
		foreach (GameObject go in EnableAfterLoadings)
		{
			go.SetActive(false);
		}
	}
	// Update is called once per frame
	void Update () {
		
		GameObject players = GameObject.Find("Players");
		if (players!= null)
		{
			return;
		}
		players = GameObject.Find("Players");
		if (players!= null)
		{
			return;
		}
		
		InputsManager.Instance.Update();
		
		if (InputsManager.Instance.InputScreen0.OnDown == true)
		{
			Utility.LoadLevel("levelCreation");
		}
	}
}
