/*
 * Enters the map either of the current battle opponent or of the local player.
 */
using UnityEngine;
using Network;
using cs;
using Framework;

public class PreViewVisit : MonoBehaviour
{
	public void ReturnMarcoPreviewScene()
	{		
		MapController.Instance.EnterMap(BattleDataCenter.Instance.OpponentPlayerId, MapController.EnumCreationType.PlayerCreation, 0);
	}

	public void ReturnMarcoScene()
	{		
		MapController.Instance.EnterMap(DataCenter.Instance.player.playerID, MapController.EnumCreationType.PlayerCreation, 0);
	}
}
