/*
 * Closes the difficulty selector on click. It re-enables map thumbnail switching, plays the
 * closing sounds, and turns off its own collider. It then restores costs and buttons on the
 * AreaUIRootManager three parents up and plays the close animation.
 */
using UnityEngine;

public class CancelDifficulty : MonoBehaviour 
{
	public ShowDifficultySelector DifficultySelector;

	private AreaUIRootManager manager;

	private void Start() 
	{
		manager = transform.parent.parent.parent.gameObject.GetComponent<AreaUIRootManager>();
	}
	
	private void OnClick()
	{
        MapController.Instance.GetManager<MapThumbController>().CanSwitchThumb = true;
        AudioController.Play("Gui_YesNo_Button_No");
        AudioController.Play("Gui_Macro_DiffiultyMap_Closing");
	    collider.enabled = false;
		manager.ShowAllCost();
		manager.ShowButtons();
		DifficultySelector.Cancel();
		manager.ShowCloseAnimation(gameObject, DifficultySelector);
	}
}
