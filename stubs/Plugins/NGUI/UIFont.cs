// Stand-in for NGUI: UIFont, the bitmap font a label prints with.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	public Material material;
	public int size = 16;
}
