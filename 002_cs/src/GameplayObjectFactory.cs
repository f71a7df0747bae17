/*
 * Spawns UI-layer pickups (collection cards, power-ups, medals and pieces) over a world position.
 * Each method projects the offset point through the main camera into viewport space, then maps it
 * back with the UI camera so the object appears over that spot. It then instantiates a named
 * prefab there and parents it to the given object, or to the scene object MedalsParent when that
 * is null.
 */
using UnityEngine;

public class GameplayObjectFactory 
{
	public GameplayObjectFactory(){}
	private static GameObject GetMedalsParent(GameObject parent)
	{
		if(parent!=null)
		{
			return parent;
		}
		else
		{
			return GameObject.Find("MedalsParent");
		}
	}
	public static InGameCollectionCard SpawnCollectionCard(Vector3 leaderPosition,GameObject parent)
	{
		// Cards and power-ups sit at the position minus (3,0,3), while medals and pieces use plus
		// (6,0,6). A leader at (10,0,10) therefore drops a card at (7,0,7) and a medal at
		// (16,0,16).
		Vector3 pos = Camera.main.WorldToViewportPoint(leaderPosition - new Vector3(3,0,3));
		pos.z = 0;
		pos = UI.Instance.CameraUI.ViewportToWorldPoint(pos);
		
		GameObject medal = GameObjectExtension.Instantiate("Collection/CollectionCard",pos,Quaternion.identity);
		
		GenericTool.SetParentNGUI(medal,GetMedalsParent(parent));
		
		return medal.GetComponentInChildren<InGameCollectionCard>();
	}

	public static GameObject SpawnPowerUp(Vector3 leaderPosition,GameObject parent)
	{
		PowerUpsManager.Instance.DroppedPowerUp = true;
		
		Vector3 pos = Camera.main.WorldToViewportPoint(leaderPosition - new Vector3(3,0,3));
		pos.z = 0;
		pos = UI.Instance.CameraUI.ViewportToWorldPoint(pos);
		
		GameObject go = GameObjectExtension.Instantiate("PowerUp/NewPowerUp",pos,Quaternion.identity);

		
		GenericTool.SetParentNGUI(go,GetMedalsParent(parent));
		
		return go;
	}

	public static GameObject SpawnMedal(Vector3 leaderPosition,GameObject parent)
	{
		Vector3 pos = Camera.main.WorldToViewportPoint(leaderPosition + new Vector3(6,0,6));
		pos.z = 0;
		pos = UI.Instance.CameraUI.ViewportToWorldPoint(pos);
		
		GameObject medal = GameObjectExtension.Instantiate("NewMedal",pos,Quaternion.identity);

		GenericTool.SetParentNGUI(medal,GetMedalsParent(parent));
		
		return medal;
	}
	
	public static GameObject SpawnPieces(Vector3 position,bool pillagingPiece,GameObject parent,string animationName = "Spawn",bool StraightFall=false)
	{
		Vector3 pos = Camera.main.WorldToViewportPoint(position + new Vector3(6,0,6));
		pos.z = 0;
		pos = UI.Instance.CameraUI.ViewportToWorldPoint(pos);

		GameObject go = GameObjectExtension.Instantiate("MicroPiece",pos,Quaternion.identity);

		// Assumes the MicroPiece prefab carries SpriteAnimable and Piece components; the animation
		// name defaults to Spawn.
		go.GetComponent<SpriteAnimable>().DefaultAnimation = animationName;
		go.GetComponent<Piece>().StraightFall = StraightFall;
		go.GetComponent<Piece>().IsPillagingPiece = pillagingPiece;

		GenericTool.SetParentNGUI(go,GetMedalsParent(parent));
		
		return go;
	}
}
