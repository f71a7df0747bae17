/*
 * Creates the game kernel once: the first instance survives scene loads and builds the kernel, and
 * later instances remove themselves. Destroy tears the kernel down and frees the slot.
 */
using UnityEngine;
using Framework;

public class GameAppInstaller : MonoBehaviour
{
    //---------------------------------------
    // Atts
    //---------------------------------------
    private static GameAppInstaller m_instance = null;
    public static GameAppInstaller Instance
    {
        get { return m_instance; }
    }

    //-----------------------------------------------------------------
    void Awake()
    {
        // A duplicate destroys only this component, not its GameObject, and skips kernel creation.
        if (m_instance != null)
        {
            Destroy(this);           
            return;
        }

        m_instance = this;
        DontDestroyOnLoad(gameObject);
        Framework.GameKernel.Create();

        Logger.Log("Application.dataPath: " + Application.dataPath);
        Logger.Log("Application.persistentDataPath: " + Application.persistentDataPath);
    }

    //-----------------------------------------------------------------
    public void Destroy()
    {
        // The kernel goes first, then the static slot is cleared so a new installer can take its
        // place.
        Framework.GameKernel.Destroy();

        m_instance = null;

        DestroyImmediate(gameObject);
    }
}
