/*
 * On Awake, sets the child UITexture to the Soldiers texture with its mask, passes the enemy and
 * player colors to the material, and toggles the widget off and on to refresh it.
 */
using UnityEngine;

public class MacroSoldierColorModifier : MonoBehaviour 
{
	void Awake ()
	{
		UITexture ui = GetComponentInChildren<UITexture>();
		
		Texture2D baseTexture = Resources.Load<Texture2D>("Soldiers");
		Texture2D maskTexture = Resources.Load<Texture2D>("Mask/Soldiers");
		
		ui.material.SetColor("_MyColor", GameTools.EnemyColor);
		ui.material.SetColor("_TheirColor", DataCenter.Instance.player.color);
		ui.material.SetTexture("_MaskTex", maskTexture);
		ui.mainTexture = baseTexture;
		ui.enabled = false;
		ui.enabled = true;
		
	}
}
