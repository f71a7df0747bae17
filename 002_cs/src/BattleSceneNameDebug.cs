using UnityEngine;

public class BattleSceneNameDebug : MonoBehaviour {
	// Use this for initialization
    
	void Start () {
		// Debug label showing the loaded scene name and the battle level.
		GetComponent<UILabel>().text = "\n" + Application.loadedLevelName + "\n"+BattleDataCenter.Instance.BattleLevel;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
