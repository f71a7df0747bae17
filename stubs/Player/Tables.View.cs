// Stand-in for the Unity player: the scene objects and prefabs of the start's own screens, dialogs, tips and notices, options, GM console and cheat panel.
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Program
	{
		static List<KeyValuePair<string, Entry[]>> ViewScenes
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					S("IntroAnim", E("ActivateWindow", typeof(UIPanel), typeof(ActivateWindow))),
					// The grey layer behind the main map's dialogs takes input through its collider while a dialog shows.
					S("CreationMap", E("CheatButton", typeof(CheatButton)),
						E("CheatPanel", typeof(CheatPanel)).With("m_currrentSetGM", null), E("CheatPanel/RootParent"), E("NoticeButton", typeof(UIButton), typeof(NoticeButtonControl)),
						E("NoticeButton/Pastille", typeof(NewPastilleBehavior))),
					// The Q&A button, hidden until the server has a Q&A; its badge, saved hidden, shows for a new link.
					S("CreationMap", E("QaBut", typeof(QaButtonControl)).With("Pastille", "QaPastille"), E("QaBut/QaPastille", typeof(SavedInactive), typeof(NewPastilleBehavior))),
				};
			}
		}

		static List<KeyValuePair<string, Entry[]>> ViewPrefabs
		{
			get
			{
				return new List<KeyValuePair<string, Entry[]>>
				{
					S("UI/Common/ComRootUI", E("ComRootUI", typeof(ComRootUI)), E("ComRootUICamera/ComAnchorCenter"), E("ComRootUICamera/ComAnchorLeft"),
						E("ComRootUICamera/ComAnchorRight"), E("ComRootUICamera/ComAnchorTop"), E("ComRootUICamera/ComAnchorBottom")),
					S("Prefab/MessageDlg/MessageTips", E("MessageTips", typeof(MessageTips)), E("BoardSprte", typeof(UISprite)), E("BoardSprte/ContentLabel", typeof(UILabel))),
					S("Prefab/MessageDlg/MessageValidationDlg", ValidationDlg("MessageValidationDlg")),
					S("Prefab/MessageDlg/MessageValidationDlgTypeOne", ValidationDlg("MessageValidationDlgTypeOne")),
					S("Prefab/MessageDlg/MessageNetErrorDlg", E("MessageNetErrorDlg", typeof(MessageNetErrorDlg)), E("GlobalWindow"),
						E("GlobalWindow/Description", typeof(UILabel)), E("GlobalWindow/NoButton"), E("GlobalWindow/YesButton"),
						E("GlobalWindow/YesButton/YesLabel", typeof(UILabel)), E("GlobalWindow/OKButton"), E("GlobalWindow/OKButton/OKLabel", typeof(UILabel))),
					S("UI/Common/NetworkTipsUI", E("NetworkTipsUI", typeof(NetworkTipsUI), typeof(TweenAlpha), typeof(TweenScale)), E("Win_timeout"),
						E("Win_waiting"), E("Win_mask")),
					S("UI/NewsRoot", E("NewsRoot", typeof(NewsPopup), typeof(UIPanel)), E("LabelTitle", typeof(UILabel)), E("LabelContent", typeof(UILabel)),
						E("TextureNews", typeof(UITexture))),
					// The Q&A panel: its buttons send OpenUrl and Close to it.
					S("UI/QARoot", E("QARoot", typeof(QARoot), typeof(UIPanel)), E("LabelTitle", typeof(UILabel)), E("LabelContent", typeof(UILabel)),
						E("TextureNews", typeof(UITexture))),
					S("UI/ReedomRoot", E("ReedomRoot", typeof(ReedomRoot), typeof(UIPanel)), E("ReedomInput", typeof(UIInput)), E("ReedomInput/Label", typeof(UILabel))),
					// The three switches share one coloured fill; each has its own thumb. Below them, log out and delete the profile.
					S("Prefab/Dialog/OptionDialog", E("OptionDialog", typeof(OptionMenu)), E("SoundFXObject"), E("SoundFXObject/Switch", typeof(ToogleButtonVisual)),
						E("MusicObject"), E("MusicObject/Switch", typeof(ToogleButtonVisual)), E("NotificationObject"),
						E("NotificationObject/Switch", typeof(ToogleButtonVisual)), E("ColoredBG", typeof(UISprite)),
						E("LogoutButton", typeof(LogoutButton)), E("DeleteProfilButton", typeof(DeleteProfilButton))),
					// The cheat panel's GM console (CheatPanel.SetGMPrefabs): typed commands go through GmInput into InputGm.
					S("SetGMPrefabs", E("SetGMPrefabs", typeof(GmController)), E("GmInput", typeof(UIInput)), E("GmInput/InputGm", typeof(UILabel)),
						E("textt", typeof(UILabel)), E("GmTrueEnter"), E("GmTrueBack"), E("RobotTypePoplist", typeof(UIPopupList))),
				};
			}
		}

		/// <summary>The yes/no, pay and OK dialog: its window, description and buttons.</summary>
		static Entry[] ValidationDlg(string name)
		{
			return new[] { E(name, typeof(MessageValidationDlg)), E("GlobalWindow"), E("GlobalWindow/Description", typeof(UILabel)),
				E("GlobalWindow/LayoutGroup", typeof(UILayoutGroup)), E("GlobalWindow/LayoutGroup/MoneySprite", typeof(UISprite)),
				E("GlobalWindow/LayoutGroup/YesButtonLabel", typeof(UILabel)), E("GlobalWindow/NoButton"), E("GlobalWindow/YesButton"),
				E("GlobalWindow/YesButton/YesLabel", typeof(UILabel)), E("GlobalWindow/YesMoneyButton"), E("GlobalWindow/OKButton"),
				E("GlobalWindow/OKButton/OKLabel", typeof(UILabel)) };
		}
	}
}
