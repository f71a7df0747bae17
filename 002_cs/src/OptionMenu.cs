/*
 * Shows the saved sound-effect, music and notification settings as toggles and saves changes back
 * to PlayerPrefs. Start reads each stored value, defaulting to 1 (on), and sets its toggle; it
 * also tells MusicsManager to apply the effects volume. Each change handler flips its toggle
 * first, then stores 1 if it is now on or 0 if off, and asks MusicsManager to apply audio changes.
 * The dialog can also replay a video, open the redeem screen, and is built from a dialog prefab by
 * Create.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class OptionMenu : UIDialog 
{
	public GameObject SoundFXObject;
	public GameObject MusicObject;
	public GameObject NotificationObject;

	void Awake () 
	{
	}

	void Start () 
	{
		ToogleButtonVisual fxToggle = SoundFXObject.GetComponentInChildren<ToogleButtonVisual>();
		float fxVolume = PlayerPrefs.GetFloat("FXVolume",1);
		// Only an exact stored 1 shows as on; any other value, such as 0.5, shows as off.
		fxToggle.SetState((fxVolume == 1),true);
		MusicsManager.Instance.SetFXVolume();

		ToogleButtonVisual musicToggle = MusicObject.GetComponentInChildren<ToogleButtonVisual>();
		float musicVolume = PlayerPrefs.GetFloat("MusicVolume",1);
		musicToggle.SetState((musicVolume == 1),true);

        ToogleButtonVisual notificationToggle = NotificationObject.GetComponentInChildren<ToogleButtonVisual>();
        notificationToggle.SetState((PlayerPrefs.GetInt("Notification", 1) == 1), true);
	}

	public override void OnCreate()
	{
		base.OnCreate();
	}

	public void OnSoundFXValueChanged()
	{
		SoundFXObject.GetComponentInChildren<ToogleButtonVisual>().Toogle();
		StartCoroutine(CheckSoundFXVolume());
	}

	IEnumerator CheckSoundFXVolume()
	{
		// When the toggle has just been turned off, saving and applying the zero volume waits 0.2
		// seconds; turning it on applies at once.
		if(!SoundFXObject.GetComponentInChildren<ToogleButtonVisual>().IsOn())
		{yield return new WaitForSeconds(0.2f);}
		
		// The toggle was already flipped by the caller, so the new state decides the saved value.
		float Volume = (!SoundFXObject.GetComponentInChildren<ToogleButtonVisual>().IsOn())?(0):(1);
		PlayerPrefs.SetFloat("FXVolume",Volume);
		MusicsManager.Instance.SetFXVolume();
	}

	public void OnMusicValueChanged()
	{
		MusicObject.GetComponentInChildren<ToogleButtonVisual>().Toogle();

		float Volume = (!MusicObject.GetComponentInChildren<ToogleButtonVisual>().IsOn())?(0):(1);
		PlayerPrefs.SetFloat("MusicVolume",Volume);
		MusicsManager.Instance.SetMusicVolume();
	}
    public void OnNotificationValueChanged()
    {
        NotificationObject.GetComponentInChildren<ToogleButtonVisual>().Toogle();

        int Volume = (!NotificationObject.GetComponentInChildren<ToogleButtonVisual>().IsOn()) ? (0) : (1);
        PlayerPrefs.SetInt("Notification", Volume);
        
    }

	public void OnClickReplay()
	{
        StartCoroutine(PlayVideo());
	}

    private IEnumerator PlayVideo()
    {
        Handheld.PlayFullScreenMovie(VideoManager.VideoPath, Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);

        yield return new WaitForSeconds(.25f);

        yield return new WaitForEndOfFrame();
    }

	public void OnClickCredits()
    {

    }

    public void OnClickReedom()
    {
        // This dialog is closed before the redeem screen is shown.
        OnCloseImmediate();

        ReedomRoot.ShowReedom();
    }

    public static OptionMenu Create()
    {
        return Create<OptionMenu>("Prefab/Dialog/OptionDialog");
    }
}
