using UnityEngine;

/// <summary>
/// Intro screen that moves straight on to the next level.
/// </summary>
public class IntroScreen : MonoBehaviour
{

  
    /// <summary>
    /// The level to load when we are done here.
    /// </summary>
    public string LevelToLoad = "scene_bg_2";
    public Texture2D Texture;
    /// <summary>
    /// Static, so it keeps its value across scene loads.
    /// </summary>
    public static string LevelPlayed;

    public static bool IntroDone = false;

    /// <summary>
    /// Loads a level straight from Awake, without waiting for any fade.
    /// </summary>
    void Awake()
    {
        IntroDone = true;
        Input.gyro.enabled = false;
        FadeFinish();
    }
   
    // Loads the last played level, or the default one
    void FadeFinish()
    {
        // A null or empty LevelPlayed falls back to LevelToLoad.
        if(!string.IsNullOrEmpty(LevelPlayed))
        {
          
			Utility.LoadLevel(LevelPlayed );
			
        }
        else
        {
            Utility.LoadLevel(LevelToLoad);
        }
    }

}
