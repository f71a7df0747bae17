/*
 * Names the object by its spawn time, and destroys it shortly before its particles end.
 */
using UnityEngine;

public class Impact : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
    {
        name = "Impact " + Time.time + " Duration " + particleSystem.duration;
        Destroy(gameObject, particleSystem.duration - 0.1f);
	}
}
