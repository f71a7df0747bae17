/*
 * On start, freezes the legacy Animation's Timer clip at 31 seconds by setting its time and a
 * speed of zero before playing it.
 */
using UnityEngine;

public class TargetTurretMonoBehavior : MonoBehaviour
{
	
	void Start () 
	{
		Initialize();
	}
	
	void Update ()
	{

	}
	
	public void Initialize()
	{
		animation["Timer"].time = 31.0f;
		animation["Timer"].speed = 0.0f;
		animation.Play("Timer");
	}
}
