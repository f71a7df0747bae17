/*
 * Render subclass whose only change is loading the soldier object from the BattleSoldierSon prefab
 * path.
 */
using UnityEngine;

public class BattleSoldierSonRender : BattleSoldierRender
{

    public BattleSoldierSonRender()
        : base()
    {
    }

    public override BattleSoldierMonoBehavior LoadSoldierMono()
    {
        return LoadMonoByPrefabName("Prefab/BattleSoldier/BattleSoldierSon");
    }
}
