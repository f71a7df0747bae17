using UnityEngine;

/// <summary>
/// Rank tab; it has no behaviour of its own.
/// </summary>
public class LegionRankTypeTag : MonoBehaviour
{   
	// Use this for initialization
	void Start () 
    {
	}

    // Update is called once per frame
    void Update()
    {
    }
}
