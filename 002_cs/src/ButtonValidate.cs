/*
 * Confirms an attack on the player's own territory. On click it asks the server for the player's
 * battle units and keeps those that match level-1 attack corps configs. It stores them as the
 * selected mercenaries and marks the versus scene as an attack on oneself. A coroutine then fades
 * out and destroys this button and the cancel button and calls the Validate delegate. It fills the
 * opponent data with the player's own data and switches to the battle level chosen for the area's
 * difficulty and AI settings.
 */
using UnityEngine;
using System.Collections;
using Framework;
using Network;
using cs;
using System.Collections.Generic;

public class ButtonValidate : MonoBehaviour
{
    public delegate void PressedAction();

    public GameObject CancelButton;
    /// <summary>
    /// Must be assigned before a successful reply, because Animation calls it without a null check.
    /// </summary>
    public PressedAction Validate;

    /// <summary>
    /// Selects the area whose difficulty, AI choice and battle level are looked up in Animation.
    /// </summary>
    public int areaID;

    private void Start()
    {
        AudioController.Play("Gui_YesNo_Apparition");
    }

    public void OnClick()
    {
        //Send message ‘Get Player Soldiers’ for 10509, using CSGetBattleUnitInfoReq,
        CSGetBattleUnitInfoReq req = new CSGetBattleUnitInfoReq();
        Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg((uint)cs.EnmCmdID.CS_GET_BATTLE_UNIT_INFO_REQ, req, AttackMySelf,string.Empty);      
    }
    void AttackMySelf(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            // The collider is disabled only after a successful reply, so failed requests leave the
            // button clickable.
            collider.enabled = false;
            Messenger.Broadcast<bool>("MSG_ENTER_ATTACK_MYSELF_STATE", false);

            List<SoldersInfo> soldersInfoList = new List<SoldersInfo>();
            CSGetBattleUnitInfoRes dataRes = PackCodec.Deserialize<CSGetBattleUnitInfoRes>(RecvMsg);
            List<dataconfig.corpsConfig> attackListUI = ResBinData.Instance.GetAttackCorps();
            // A unit is added once for each level-1 config entry of its type. A unit whose type
            // has no level-1 entry is left out.
            for (int i = 0; i < dataRes.info.Count; i++)
            {
                for (int j = 0; j < attackListUI.Count; j++)
                {
                    if (dataRes.info[i].Type == attackListUI[j].corpType && attackListUI[j].level == 1)
                    {
                        SoldersInfo info = new SoldersInfo();
                        info.SolderId = dataRes.info[i].Type;
                        info.SolderLevel = dataRes.info[i].Level;
                        soldersInfoList.Add(info);
                    }
                }
            }
            SummonManager.SelectedMercenaries = soldersInfoList;
            VersusScene.attackMyself = true;
            Framework.GameKernel.StartMonoCoroutine(Animation());

    }

    }
    private IEnumerator Animation()
    {
        float timer = 0.25f;
        GenericTool.TweenBumpBounce(gameObject, 0.15f, 1f, 0.9f, true);
        // After this wait the remaining steps run in the same frame, before the delayed Destroy
        // calls take effect.
        yield return new WaitForSeconds(0.2f);
        TweenAlpha.Begin(gameObject, timer, 0f);
        Destroy(gameObject, timer);

        TweenAlpha.Begin(CancelButton.gameObject, timer, 0f);
        Destroy(CancelButton.gameObject, timer);

        Validate();
        BattleDataCenter dataCenter = BattleDataCenter.Instance;
        // The opponent is filled with the local player's own territory count, color, ID and name,
        // because the battle is against oneself.
        dataCenter.OppoentPlayerTerritoryCount = MapController.Instance.GetManager<TerritoriesMgr>().UnlockedCount;
        dataCenter.OpponentColor = DataCenter.Instance.player.color;
        dataCenter.OpponentPlayerId = DataCenter.Instance.player.playerID;
        dataCenter.OpponentPlayerName = DataCenter.Instance.player.playerName;
        GameTools.EnemyColor = ColorTool.GetColorForTraining(DataCenter.Instance.player.colorIndex);
        int difficulty = Framework.GameKernel.Get<TerritoryUIRootMgr>().GetCurrentChooseDifficulty(areaID);
        int difficultyAI = Framework.GameKernel.Get<TerritoryUIRootMgr>().GetCurrentChooseAI(areaID);
        // The area's AI config, chosen by the current difficulty and AI selection, supplies the
        // battle level passed to SceneSwitch.GotoBattle.
        int level = ResBinData.Instance.GetAreaAIConfig(areaID, difficulty, difficultyAI).levelId;

        
        MapController.Instance.curPreviewArea = areaID;

        SceneSwitch.GotoBattle(level);
    }
}
