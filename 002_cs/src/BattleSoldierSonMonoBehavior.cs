/*
 * Component type that LoadMonoByPrefabName looks up on spawned soldier prefabs.
 */
using UnityEngine;

public class BattleSoldierSonMonoBehavior : BattleSoldierMonoBehavior
{

}
