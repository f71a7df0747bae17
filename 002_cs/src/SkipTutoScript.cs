/*
 * Asks for the same confirmation as a normal-mode give-up; on yes it disables its collider against
 * repeat clicks and broadcasts MSG_SKIP_TUTO.
 */
using UnityEngine;

public class SkipTutoScript : MonoBehaviour {
	
	public void OnSkipTuto() {
        MessageValidationDlg.CreateYesNoValidation(string.Empty
            , GameTools.GetText("chetuitishi")
            , new System.Action(SkipTuto)
            , null, null).SetYesButLabel("撤退");
	}
	
	public void SkipTuto() {
		GetComponent<BoxCollider>().enabled = false;
		Messenger.Broadcast("MSG_SKIP_TUTO");
	}
}
