/*
 * Shows the achievement popup. On Start it becomes SuccesManager's only popup receiver. Each
 * received Success plays a jingle over lowered music, shows its title and description, then hides.
 */
using UnityEngine;
using System.Collections;

public class SuccesPanelEventListener : MonoBehaviour
{
    public UILabel SuccesTitle;
    public UILabel SuccesDesc;
	
    // Use this for initialization
    void Start()
    {
        // Assignment replaces any previous receiver and OnDestroy clears it, so popups stay queued
        // while no panel exists.
        SuccesManager.Instance.SuccesListeners = OnSuccesReceived;
	}
 

    void OnDestroy()
    {
        SuccesManager.Instance.SuccesListeners = null;
    }

    public void OnSuccesReceived( Success succes)
    {
        StartCoroutine(WaitBeforClos(succes));

    }

    IEnumerator WaitBeforClos(Success succes)
    {
        // Music volume is saved first so it can be restored after the jingle. The waits add up to
        // 0.34 + 1.16 + 0.84 = 2.34 seconds, inside the manager's 2.5-second spacing between
        // popups.
        float volume = AudioController.MusicsVolume;
        AudioController.SetCategoryVolume("musics", 0.4f, 0.3f, false);
        AudioController.Play("Mus_Jingle_Popup_Achievment");
        yield return new WaitForSeconds(0.34f);
        Logger.Log("SUCCES Unlocked: " + succes.GetTitle(), LogLevel.Debug, Predefine.LOG_FILETER_SUCCESS);
        GetComponentInChildren<SpriteAnimable>().PlayAnimation("Show");
        SuccesTitle.text = succes.GetTitle();
        SuccesDesc.text = succes.GetDescription();
        yield return new WaitForSeconds(1.16f);
        AudioController.SetCategoryVolume("musics", volume, 1, true);
        yield return new WaitForSeconds(0.84f);
        GetComponentInChildren<SpriteAnimable>().PlayAnimation("Hide");
    }    


    // Update is called once per frame
    void Update()
    {

    }
}
