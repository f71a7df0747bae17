/*
 * SetStar tints the UISprite on each object in Stars with the current player's color from
 * DataCenter.
 */
using UnityEngine;

public class RankStars : MonoBehaviour {

	public int index;
	public GameObject[] Stars;

	public void SetStar(){
		for(int i=0;i<Stars.Length;i++){
			Stars[i].GetComponent<UISprite>().color = DataCenter.Instance.player.color;
		}
	}
	
	
	
}
