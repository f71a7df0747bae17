using UnityEngine;

public class TmpWhoHasMe : MonoBehaviour {

	// Use this for initialization
	void Awake() {
        // Logs a warning on Awake, which shows which object carries this component.
        UnityEngine.Logger.Log("Youhouhouh", LogLevel.Warning, "LEALk");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
