/*
 * Plays the entry animation of the PVP mercenary screen. The back button, bottom view and center
 * view are reset to their start positions and hidden, then a coroutine slides them in if
 * IsButtonAnimationShows is set. InTweening stays true for the whole sequence, and Messenger
 * announces the end of the slide-in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPMercenaryContainer : MonoBehaviour {
    public static PVPMercenaryContainer Instance;
    public GameObject BackButton;
    public GameObject BottomView;
    public GameObject CenterView;

    public bool IsButtonAnimationShows = false;
    public bool InTweening = false;

    private void Awake()
    {
        Instance = this;
        BackButton.SetActive(false);
        BottomView.SetActive(false);
    }

    void Start()
    {
        StartAnimation();
    }

    void Destroy()
    {
        Instance = null;
    }

    public void StartAnimation()
    {
        ResetButtonsPosition();
        StartCoroutine(ButtonsAnimation());
    }

    void ResetButtonsPosition()
    {
        BackButton.transform.localPosition = new Vector3(-152, 0, 0);
        BottomView.transform.localPosition = new Vector3(-12, -10, 0);
        CenterView.transform.localPosition = new Vector3(1200, 0, 0);
        BackButton.SetActive(false);
        BottomView.SetActive(false);
        CenterView.SetActive(false);
    }

    /// <summary>
    /// With the flag set the sequence lasts 0.8 + 0.5 + 0.3 + 0.3 = 1.9 seconds: the center view
    /// slides from x 1200 to 90, then the back button from x -152 to 0 and the bottom view from y
    /// -10 to 30. Without the flag the views stay hidden and InTweening clears after 1.1 seconds.
    /// </summary>
    IEnumerator ButtonsAnimation()
    {
        InTweening = true;
        yield return new WaitForSeconds(0.8f);
        if (IsButtonAnimationShows)
        {
            CenterView.SetActive(true);
            TweenPosition.Begin(CenterView, 0.3f, new Vector3(90, 0, 0));
            yield return new WaitForSeconds(0.5f);
            BackButton.SetActive(true);
            BottomView.SetActive(true);
            TweenPosition.Begin(BackButton, 0.3f, new Vector3(0, 0, 0));
            TweenPosition.Begin(BottomView, 0.3f, new Vector3(-12, 30, 0));
            yield return new WaitForSeconds(0.3f);
            Messenger.Broadcast("MSG_PVPMATCH_MS_ANIMATION_END");
        }
        yield return new WaitForSeconds(0.3f);
        InTweening = false;
    }
}
