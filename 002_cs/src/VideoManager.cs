/*
 * Plays the intro movie full screen when the scene starts, unless the tutorial is skipped, then
 * fades in from black and loads the tutorial scene.
 */
using System.Collections;

using Framework;
using UnityEngine;



public class VideoManager : MonoBehaviour
{
    public static string VideoPath = "intro.mp4";

    public void Awake()
    {
    }
    void Start()
    {
        if (!TutoSkip.SkipEnabled)
        {
            PlayIntro();
        }
    }

    public void PlayIntro()
    {
        StartCoroutine(PlayVideo());
    }
    IEnumerator PlayVideo()
    {
        UnityEngine.Logger.Log(VideoPath + " " + Time.realtimeSinceStartup, UnityEngine.LogLevel.Log, Predefine.LOG_FILETER_TIMER);
        // With hidden controls the movie shows no on-screen buttons. After it, the screen is set
        // to black and faded over 1 second, and one more second passes before loading starts.
        Handheld.PlayFullScreenMovie(VideoPath, Color.black, FullScreenMovieControlMode.Hidden, FullScreenMovieScalingMode.AspectFit);

        yield return new WaitForSeconds(0.25f);
        yield return new WaitForEndOfFrame();

        UnityEngine.Logger.Log("TIME end video"+VideoPath + " " + Time.realtimeSinceStartup, UnityEngine.LogLevel.Log, Predefine.LOG_FILETER_TIMER);
        CameraFade.SetBlackScreen();
        CameraFade.StartAlphaFade(Color.black, true, 1f);

        yield return new WaitForSeconds(1);
        BattleDataCenter.Instance.BattleLevel = 2;
        SceneSwitch.StartLoading(GlobalsVariables.Debug.TutoSceneName);

        UnityEngine.Logger.Log("Loading complete  scene_tuto_micro");
    }
}
