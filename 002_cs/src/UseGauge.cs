/*
 * A component whose OnPress handler returns at once when the press is released.
 */
using UnityEngine;

public class UseGauge : MonoBehaviour 
{
	public void OnPress(bool isPressed) 
	{

		if (!isPressed)
			return;

	}
}
