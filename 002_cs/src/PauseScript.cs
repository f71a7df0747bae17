/*
 * Pause button: clicks are ignored unless the game state is Playing; otherwise it requests a
 * pause, fades the grey overlay in over 0.3 seconds and swaps itself for the resume/give-up grid.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
	public GameObject GridResumeGiveUp;
	void OnClick () {
		if(ClassicGameplay.Instance.State != ClassicGameplay.GameState.Playing)
			return;
        AudioController.Play("Gui_Pause_ButtonPause");
		ClassicGameplay.Instance.PlayerAskedPause = true;
		TweenAlpha.Begin(GameObject.Find("Grey").gameObject, 0.3f, 1);
		this.gameObject.SetActive(false);
		GridResumeGiveUp.SetActive(true);
	}
}
