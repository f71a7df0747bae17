// Stand-in for the Unity player: the scene objects and prefabs of the new player's tutorial.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> TutoScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The point the tutorial's enemy squad is spawned at (SpawnAction's PositionTag), and its capture circle, the base
					// (building 1): saved inactive and off, the loader shows it (LoadGuideBattleConfig) and TutoCapture turns it on
					// (TriggerEnableAction); a trigger, so the squads that walk in are counted (TriggerBehavior), and the child whose
					// colour a capture changes (CapturePoint.Capture).
					S("scene_tuto_micro", E("SpawnPoints/SpawnEnemy"),
						E("Triggers/Defense", typeof(SavedInactive), typeof(SavedPosition), typeof(SavedTrigger), typeof(CapturePoint), typeof(BoxCollider),
							typeof(Rigidbody)).With("At", new Vector3(30, 0, 0)).With("id", 1).With("Enabled", false).With("LinkedPoint", null),
						E("Triggers/Defense/Base", typeof(MeshRenderer))),
					// The tutorial HUD: where a captured leader's bubble goes, and the level time the battle's end hides (GuideBattleGamePlay.DoBattleEnd).
					S("GuideGameCommon", E(BattleUI + "/PrisonnersParent"), E("LevelTimeMgr")),
					// The name screen the battle's script opens (TutoLoginAction): the name, its error line and the colour.
					S("Login", E("newLabelPseudo", typeof(UILabel)), E("LabelError", typeof(UILabel)), E("SelectorGrid", typeof(UIGrid)),
						E("SelectorGrid/ColorSelector", typeof(ColorSelector))),
					// The map guide's text and hand (GuideManage.LoadHandRoot, GuideTextDrawer) and its finder of the map's objects (QuitGuide).
					S("TutoMacroText", E("GuideFinder", typeof(GuideFinder)), E(Macro + "/Camera/Panel/bottom/container", typeof(SpriteAnimable)),
						E(Macro + "/Camera/Panel/bottom/container/TutoValidButton", typeof(PauseButtonValider), typeof(BoxCollider)),
						E(Macro + "/Camera/Panel/bottom/container/BG/TutoTxt", typeof(UILabel), typeof(UILabelParameters)), E(Macro + "/Hand", typeof(TutorialHandManager)).With("PointPrisonnerEnable", false),
						E(Macro + "/Hand/Sprite", typeof(SpriteAnimable))),
					S("CreationMap", E("GuideFinderHelper", typeof(GuideFinderInScenes))),
				};
			}
		}

		const string Macro = "HandRootMacro";

		static List<KeyValuePair<string, Entry[]>> TutoPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					// The tutorial's hand (GuideBattleGamePlay.Awake), which the name screen's opening hides (ClassicGameplay.LoadLoginScene).
					S("Tuto/HandTutoRoot", E("HandTutoUI"), E("HandTutoUI/Hand", typeof(SpriteAnimable))),
					// The flag over a squad's leader (SoldierRender.InitFlag), as the tutorial's enemy squad has one.
					S("Soldiers/flag", E("flag", typeof(SoldierFlag), typeof(TweenScale), typeof(MeshRenderer))),
					// A leader hit down is held prisoner (Unit.HitToBubble).
					S("Feedbacks/Prisonner", E("Prisonner", typeof(PrisonnerSoldier), typeof(SpriteAnimable)), E("FakeCollision", typeof(MedalFakeArea), typeof(BoxCollider))),
					// The coins a captured circle throws out (CapturePoint.SpawnPieces).
					S("MicroPiece", E("MicroPiece", typeof(SpriteAnimable), typeof(Piece))),
					// The mark an enemy soldier leaves where it falls (UnitAnimationFade).
					S("DeadRed", E("DeadRed", typeof(DeadSplash), typeof(exSprite), typeof(exSpriteAnimation), typeof(MeshRenderer))),
					S("DeadRedBlack", E("DeadRedBlack", typeof(DeadSplash), typeof(exSprite), typeof(exSpriteAnimation), typeof(MeshRenderer))),
				};
			}
		}

	}

	/// <summary>Marks its object's collider as the scene saves it: a trigger, on the layer TriggerBehavior looks in ("Triggerable").</summary>
	class SavedTrigger : MonoBehaviour
	{
		void Awake()
		{
			GetComponent<Collider>().isTrigger = true;
			gameObject.layer = LayerMask.NameToLayer("Triggerable");
		}
	}
}
