using UnityEngine;

[AddComponentMenu("Fenrabex/Scene Root")]
public class SceneRoot : MonoBehaviour
{

    void Awake()
    {
		// When SceneManager force-activates scenes, the root is left exactly as it was authored.
		if (SceneManager.ForcedAwake == true)
	        return;

        // deactiving node for perf
        // hide everything at the beggining
        for (int i = 0; i < this.transform.childCount; ++i)
        {
            this.transform.GetChild(i).gameObject.SetActive(false);
        }

        // but root node
        this.gameObject.SetActive(true);

        // cleanning to avoid unnecessary Matrix44 uploads during rendering

        // cleaning position
        // they disturbe coordinates
        if (this.transform.position != Vector3.zero)
        {
			// The root is expected to sit at the origin, because a moved root would offset
			// everything under it.
			UnityEngine.Logger.LogWarning(this.gameObject.name + " was not at position (0,0,0).");
            this.transform.position = Vector3.zero;
        }

        // cleaning rotation
        // rotation breaks lights rotation when using deffered
        if (this.transform.rotation != Quaternion.identity)
        {
            UnityEngine.Logger.LogWarning(this.gameObject.name + " had not rotation (0,0,0).");
            this.transform.rotation = Quaternion.identity;
        }

        // cleaning scale
        // probably not relevant
        if (this.transform.localScale != Vector3.one)
        {
            UnityEngine.Logger.LogWarning(this.gameObject.name + " had not scale (1,1,1).");
            this.transform.localScale = Vector3.one;
        }

	}


	void OnDestroy()
	{
	
	}
}
