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
