/*
 * Component on each list row that holds its widget, its bound data index (-1 when unbound) and a
 * visibility flag.
 */
using UnityEngine;

[System.Serializable]
public class LoopItemObject : MonoBehaviour {
	public UIWidget Widget;
	
	public int DataIndex = -1;
	
	public bool isVisible = true;
}
