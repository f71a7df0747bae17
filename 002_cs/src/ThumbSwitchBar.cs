/*
 * Toggle bar that flips the map between the normal view and the defence overview. It slides its
 * sprite and passes the new state to MapThumbController.SwitchThumb.
 */
using UnityEngine;

public class ThumbSwitchBar : MonoBehaviour
{
	public UISprite spriteBar;
	Vector3 Tab_Top = new Vector3(0, 25, 0);
	Vector3 Tab_Down = new Vector3(0, -32, 0);

	private bool _isTab;
	public bool isTab
	{
		get { return _isTab; }
		set
		{
			_isTab = value;
			// True slides the bar to y=-32 and false slides it to y=25, over 0.2 s.
			TweenPosition.Begin(spriteBar.gameObject, 0.2f, _isTab ? Tab_Down : Tab_Top);
		}
	}

	GameObject btnAttack;
	// Use this for initialization
	void Start()
	{
		if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
		{
			// The attack button is looked up and made visible only in PlayerCreation mode.
			btnAttack = GameObject.Find("ButtonAttack");
			isTab = false;
			btnAttack.SetActive(!isTab);
		}
		else
		{
			isTab = false;
		}
	}

	void OnClick()
	{
		// Clicks are ignored while the controller disallows switching.
		if (!MapController.Instance.GetManager<MapThumbController>().CanSwitchThumb){
			return;
		}

		isTab = !isTab;
        AudioController.Play((isTab ? "Gui_TechTree_Opening" : "Gui_TechTree_Closing"));
		MapController.Instance.GetManager<MapThumbController>().SwitchThumb(isTab);
	}

	void OnPress(bool isPress)
	{
		// Map edits are blocked for as long as the bar is held down.
		LevelCreation.Instance.BlockMapModification = isPress;
	}
}
