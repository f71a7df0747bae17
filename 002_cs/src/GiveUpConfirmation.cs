/*
 * Confirms giving up from the pause menu: it unpauses the classic gameplay, sets its state back to
 * Playing, fades the grey overlay out, restores the pause button and hides both pause windows
 * before handing off to MatchBattleGamePlay.GiveUp.
 */
using UnityEngine;

public class GiveUpConfirmation : MonoBehaviour {
	public GameObject PauseButton;
	public GameObject GridResumeGiveUp;
	public GameObject GiveUpWindow;
	
	public void OnGiveUpConfirmed(){
        AudioController.Play("Gui_Pause_Warning_No");
		ClassicGameplay.Instance.GameplayPaused = false;
		ClassicGameplay.Instance.State = ClassicGameplay.GameState.Playing;
		TweenAlpha.Begin(GameObject.Find("Grey").gameObject, 0.3f, 0);
		PauseButton.SetActive(true);
		GridResumeGiveUp.SetActive(false);
		GiveUpWindow.SetActive(false);
        MatchBattleGamePlay.Instance.GiveUp();
	}
}
