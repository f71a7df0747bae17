// Stand-in for the Unity player: the scene objects and prefabs of the shops jobs.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ShopsScenes
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static List<KeyValuePair<string, Entry[]>> ShopsPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The match screen's stamina bar, where the battle part's match screen has it (PowerBuyDialog opens under its
					// AnchorCenter); the battle part's table lists the whole screen, this bar included.
					S("Prefab/MatchPlayer/MatchPlayerRoot", E("UI Root (2D)/Camera/MatchContainer/AnchorCenter"),
						E(StaminaBar, typeof(PowerReduceMgr)).With("Cur_Scene", PowerReduceMgr.SceneType.MatchPlayer).With("if_main", PowerReduceMgr.IF_MAIN.NO),
						E(StaminaBar + "/openPowerBuyButton", typeof(BoxCollider)), E(StaminaBar + "/PressButton", typeof(BoxCollider)),
						E(StaminaBar + "/powerlb", typeof(UILabel)), E(StaminaBar + "/tip_lb", typeof(UILabel)), E(StaminaBar + "/spriteProgress", typeof(UISprite)),
						E(StaminaBar + "/Panel/TimeContainer", typeof(UISprite)), E(StaminaBar + "/Panel/TimeContainer/timerlb", typeof(UILabel))),
				};
			}
		}

		const string StaminaBar = "UI Root (2D)/Camera/MatchContainer/PowerBar";
	}
}
