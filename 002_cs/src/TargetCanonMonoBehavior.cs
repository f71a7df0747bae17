/*
 * Component whose Start calls Initialize, which, like Update, does nothing.
 */
using UnityEngine;

public class TargetCanonMonoBehavior : MonoBehaviour {
	
	void Start () 
	{
		Initialize();
	}
	
	void Update () 
	{
	
	}
	
	public void Initialize()
	{ 
	}
}
