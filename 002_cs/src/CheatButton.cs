using UnityEngine;

public class CheatButton : MonoBehaviour 
{
    // Use this for initialization
    void Start()
    {
            // Hidden as soon as it starts, so it stays hidden unless something enables it again.
            this.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () 
    {
	    
	}
}
