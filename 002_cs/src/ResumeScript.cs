/*
 * Resume button: unpauses the classic gameplay, fades the grey overlay out and hides its parent
 * grid while showing the pause button again.
 */
using UnityEngine;

public class ResumeScript : MonoBehaviour {
	public GameObject PauseButton;
	
	public void OnResume(){
        AudioController.Play("Gui_Pause_Resume");
		ClassicGameplay.Instance.GameplayPaused = false;
		TweenAlpha.Begin(GameObject.Find("Grey").gameObject, 0.3f, 0);
		transform.parent.gameObject.SetActive(false);
		PauseButton.SetActive(true);
	}
}
