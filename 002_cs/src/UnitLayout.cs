/*
 * Base for layout markers, holding a script asset hidden from the inspector.
 */
using UnityEngine;

public class UnitLayout : MonoBehaviour
{
	[HideInInspector]
	public TextAsset scriptAsset;

	[Header("添加描述:"), Multiline(9)]
	public string strDesc;
}
