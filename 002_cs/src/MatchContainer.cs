/*
 * Shows the end-of-match buttons with a delayed slide-in. Awake and ResetButtonPosition hide
 * everything and park the buttons at offset positions. playBumps waits 1.6 s, plays a sound, picks
 * which buttons to show from the guide step, and tweens them to their final spots.
 */
using UnityEngine;
using System.Collections;

public class MatchContainer : MonoBehaviour {

	public GameObject HomeButton;
	public GameObject RematchButton;
	public GameObject Reloading;
	public GameObject PowerBar;
	/// <summary>
	/// When false, playBumps only plays the sound and leaves every button hidden.
	/// </summary>
	public bool IsButtonAnimationShows;
	// Use this for initialization
	void Awake () {
		HomeButton.SetActive(false);
		RematchButton.SetActive(false);
		Reloading.SetActive(false);
		PowerBar.SetActive(false);
		IsButtonAnimationShows = true;
	}
	void Start () {
		initializeButton();
		
		StartCoroutine(playBumps());
	}
	
	public void initializeButton()
	{
		ResetButtonPosition();
		StartCoroutine(playBumps());
	}
	
	IEnumerator playBumps()
	{
		yield return new WaitForSeconds(1.1f);
		AudioController.Play("Gui_Macro_ColorSelect_CrownAnim");
		yield return new WaitForSeconds(0.5f);

		// Guide present at step 4 or later shows the home button only, guide present below step 4
		// shows no buttons, and no guide shows home, rematch and power bar. Reloading is shown in
		// every case.
		if (IsButtonAnimationShows)
		{
			if(GuideManage.Instance != null && GuideManage.GuideStep >= 4)
			{
				HomeButton.SetActive(true);
				RematchButton.SetActive(false);
				PowerBar.SetActive(false);
			}
			else if (GuideManage.Instance != null && GuideManage.GuideStep < 4)
			{
				HomeButton.SetActive(false);
				RematchButton.SetActive(false);
				PowerBar.SetActive(false);
			}
			else
			{
				HomeButton.SetActive(true);
				RematchButton.SetActive(true);
				PowerBar.SetActive(true);
			}
			
			Reloading.SetActive(true);
			
			TweenPosition.Begin(HomeButton, 0.3f, new Vector3(0, 0, 0));
			
			TweenPosition.Begin(RematchButton, 0.3f, new Vector3(0, 0, 0));
			
			TweenPosition.Begin(PowerBar, 0.3f, new Vector3(-54, -50, 0));
		}
	}
	
	/// <summary>
	/// Start offsets for the later tweens: home slides from x=-152 to 0, rematch from 225 to 0, and
	/// the power bar from x=68 to -54.
	/// </summary>
	public void ResetButtonPosition()
	{
		HomeButton.transform.localPosition = new Vector3(-152, 0, 0);
		RematchButton.transform.localPosition = new Vector3(225, 0, 0);
		PowerBar.transform.localPosition = new Vector3(68, -50, 0);
		
		PowerBar.gameObject.SetActive(false);
		HomeButton.gameObject.SetActive(false);
		RematchButton.gameObject.SetActive(false);
		Reloading.SetActive(false);
	}
}
