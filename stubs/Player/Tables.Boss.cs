// Stand-in for the Unity player: the scene objects and prefabs of the boss battles.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> BossScenes
		{
			get { return new List<KeyValuePair<string, Entry[]>>(); }
		}

		static List<KeyValuePair<string, Entry[]>> BossPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The boss list (LevelCreation.ShowBossList): the attack tab and the grid of boards in its draggable panel.
					S("Prefab/Dialog/UnionTweenDialog", E("UnionTweenDialog", typeof(UIPanel), typeof(UnionDialog)),
						E("chgt/PanelDiary", typeof(UIPanel), typeof(UIDraggablePanel)), E("chgt/PanelDiary/GridDiary", typeof(UIGrid), typeof(BossGridManager)),
						E("chgt/AttBtn", typeof(UISprite), typeof(BossCatergoryButton))),
					// One boss's board (BossGridManager.BossBoard): its labels, bar, five difficulty tokens, the stamps and rewards (saved inactive) and the battle button.
					S("BossBoard", E("BossBoard", typeof(UISprite), typeof(BossUIContainer)), E("Title", typeof(UILabel)), E("Description", typeof(UILabel)),
						E("RewardButton", typeof(SavedInactive), typeof(UIButton), typeof(BoxCollider)), E("RewardGrid", typeof(UIGrid)), E("StepsParent"), E("StepsParent/Step00"),
						E("StepsParent/Step01"), E("StepsParent/Step02"), E("StepsParent/Step03"), E("StepsParent/Step04"),
						E("objReward1", typeof(SavedInactive)), E("objReward1/SpriteIcon", typeof(UISprite)), E("objReward1/lbAmount", typeof(UILabel)), E("objReward1/LbXP", typeof(UILabel)),
						E("objReward2", typeof(SavedInactive)), E("objReward2/SpriteIcon1", typeof(UISprite)), E("objReward2/lbAmount1", typeof(UILabel)), E("objReward2/LbXP1", typeof(UILabel)),
						E("objReward2/SpriteIcon2", typeof(UISprite)), E("objReward2/lbAmount2", typeof(UILabel)), E("objReward2/LbXP2", typeof(UILabel)),
						E("DefeatedObj", typeof(SavedInactive)), E("AwardedObj", typeof(SavedInactive)), E("AwardedObj/Label", typeof(UILabel)),
						E("NotInvovledObj", typeof(SavedInactive)), E("NotInvovledObj/Label", typeof(UILabel)), E("OngoingObj", typeof(SavedInactive)),
						E("OngoingObj/SpriteIcon1", typeof(UIButton)), E("OngoingObj/SpriteIcon1/Icon1", typeof(UISprite)), E("RewardRect"),
						E("ProgressBar", typeof(UISlider)), E("ProgressLabel", typeof(UILabel)), E("BattleButton", typeof(EnterBossBattleScene), typeof(BoxCollider))),
				};
			}
		}
	}
}
