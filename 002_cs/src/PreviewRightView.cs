/*
 * Exit button of the preview panel: the first click returns to the player's own map, and later
 * clicks are ignored.
 */
using UnityEngine;

public class PreviewRightView : MonoBehaviour {

    private bool isDisableClick = false;

    public void OnExitClick()
    {
        if (isDisableClick) { return; }
        MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation);
        isDisableClick = true;
    }
}
