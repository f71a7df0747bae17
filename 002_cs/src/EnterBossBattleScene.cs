/*
 * Starts a boss fight: hides the front menu, calls SceneSwitch.GotoBattle(501), stores BossId (set
 * by BossUIContainer.Initialise) in BattleDataCenter and sets the enemy color from the player's
 * color index.
 */
using UnityEngine;
using Network;
using cs;
using dataconfig;

public class EnterBossBattleScene : MonoBehaviour
{
    [HideInInspector]
    public string BossId;
    public void GotoBossBattleScene()
    {
        LevelCreation.Instance.OnHideFrontMenu();
        LevelCreation.MenuActivated = false;
        SceneSwitch.GotoBattle(501);
        BattleDataCenter bdc = BattleDataCenter.Instance;
        bdc.BossId = BossId;

        GameTools.EnemyColor = ColorTool.GetColorForTraining(DataCenter.Instance.player.colorIndex);
    }
}
