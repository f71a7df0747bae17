/*
 * Frees unused assets on Start. About one second later it loads the scene in the static
 * SceneToLoad, which must be set beforehand.
 */
using UnityEngine;

public class EmptySceneControler : MonoBehaviour
{
    public static string SceneToLoad;
    private float m_waitTimer = 1f;
	
	void Start ()
    {
        Resources.UnloadUnusedAssets();
	}
	
	
	void Update ()
    {
        m_waitTimer -= Time.deltaTime;
	    if (m_waitTimer < 0)
	    {
            Utility.LoadLevel(SceneToLoad);
	    }
	}
}
