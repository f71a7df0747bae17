/*
 * Applies QueueValue to this renderer's shared material once, at startup.
 */
using UnityEngine;

public class RenderQueue : MonoBehaviour
{
	public int QueueValue;
	
	void Start ()
	{
		if (renderer != null && renderer.sharedMaterial != null)
			renderer.sharedMaterial.renderQueue = QueueValue;
	}	
}
