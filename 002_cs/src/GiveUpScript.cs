/*
 * Handles a give-up button: OnGiveUp opens a yes/no dialog whose text depends on
 * BattleDataCenter's WorkMode, and the dialog's yes action calls GiveUp. In a normal battle GiveUp
 * broadcasts a give-up message; during a replay it returns to the player's map.
 */
using UnityEngine;

public class GiveUpScript : MonoBehaviour {
    public void OnGiveUp() {
        // Work modes other than Normal and Replay open no dialog.
        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
        {
            MessageValidationDlg.CreateYesNoValidation(string.Empty
            , GameTools.GetText("chetuitishi")
            , new System.Action(GiveUp)
            , null, null).SetYesButLabel("撤退");
        }
        else if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
        {
            MessageValidationDlg.CreateYesNoValidation(string.Empty
            , "是否退出当前回放"
            , new System.Action(GiveUp)
            , null, null).SetYesButLabel("退出");
        }
    }

    public void GiveUp() {
        // Disabling the collider stops repeat clicks once the choice is confirmed.
        GetComponent<BoxCollider>().enabled = false;
        if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Normal)
            Messenger.Broadcast("MSG_BATTLE_GIVEUP");
        else if (BattleDataCenter.Instance.WorkMode == CoreplayWorkMode.Replay)
            MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
    }
}
