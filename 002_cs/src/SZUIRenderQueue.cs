using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour {
	
	/// <summary>
	/// Runs in edit mode every frame; in play mode runOnlyOnce stops it after the first pass.
	/// </summary>
	public bool runOnlyOnce;
	public int renderQueue = 3000;
	// Use this for initialization
	void Start () {
		Update ();
	}
	
	// Update is called once per frame
	void Update () {
		if(renderer != null && renderer.sharedMaterial != null){
			// Writes to the shared material, so every renderer using it gets this queue.
			renderer.sharedMaterial.renderQueue = renderQueue;
		}
		
		if(runOnlyOnce && Application.isPlaying){
			this.enabled = false;
		}
	}
}
