using UnityEngine;

public class DefenseLoadInfo : MonoBehaviour {

    /// <summary>
    /// Set in the inspector; nothing in this class reads it.
    /// </summary>
    public cs.EnmCorpsType headquarterLevel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
