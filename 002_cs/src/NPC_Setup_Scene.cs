using UnityEngine;

public class NPC_Setup_Scene : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
	{
	    // This scene only redirects to the map editor as soon as it starts.
	    SceneSwitch.GotoMapEditor();
	}	
    
}
