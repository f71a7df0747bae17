/*
 * Loads the ChooseAttack level on press-down, ignoring the release.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class ButtonAttack : MonoBehaviour
{
	private void OnPress(bool isPressed)
	{
		if (!isPressed)
		{
			return;
		}
		Utility.LoadLevel("ChooseAttack");
	}
}
