/*
 * Shows a two-tab PvP help dialog that lists game rules or season notes. Each note comes from
 * localized text split into lines, with a header row for the match or season time in front. Create
 * finds or instantiates the dialog under the PvP scene camera, and OnCreate starts a fade-in pass.
 * ToggleTo switches tab highlighting and panels, then RefreshGrid pools rows per tab and fills
 * them through SetItem. While IfShowAnimation is set, rows stay hidden and fade in after 0.4
 * seconds. A delayed coroutine then clears the flag and refreshes the rule tab again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PVPDescriptionDialog : UIDialog
{
	public static PVPDescriptionDialog Instance;

	public GameObject[] toggles;
	public GameObject[] toggle_planels;
	public GameObject BtnBack;
	public List<UISprite> render_sprites;

	public GameObject ItemPrefab;
	private List<GameObject> scroll_bars;
	private List<GameObject> items_gameRule;
	private List<GameObject> items_sessionData;

	private int GameRuleCounter;
	private int SessionDataCounter;
	/// <summary>
	/// Each entry is one line of localized text, and row j of a tab shows entry j-1 because row 0
	/// is the time header.
	/// </summary>
	private string[] ruleDatas;
	private string[] seasonDatas;

	/// <summary>
	/// Set by OnCreate and cleared by DelayResetPosition. While true, RefreshGrid leaves row
	/// activation to the DelayShowItem coroutines.
	/// </summary>
	private bool IfShowAnimation = false;

	/// <summary>
	/// Values double as indexes into toggles and toggle_planels, so both arrays must follow this
	/// order.
	/// </summary>
	public enum TagType
	{
		GameRule,
		SessionData,
	}

	private TagType Current_list_type;

	void Awake()
	{
		this.scroll_bars = new List<GameObject>();
		this.items_gameRule = new List<GameObject>();
		this.items_sessionData = new List<GameObject>();

		UIEventListener.Get(BtnBack).onClick = OnClick;

		// The split is done on each newline character, giving one array entry per text line.
		ruleDatas = GameTools.GetText("Rule_Description").Split(System.Environment.NewLine.ToCharArray());
		seasonDatas = GameTools.GetText("Season_Description").Split(System.Environment.NewLine.ToCharArray());

		this.InitViews();
	}

	void Destroy()
	{
		this.scroll_bars.Clear();
		this.items_gameRule.Clear();
		this.items_sessionData.Clear();
	}

	public static PVPDescriptionDialog Create()
	{
		// Returns null when the PvP root or its camera path is absent. An existing dialog under
		// the camera is reused instead of making a second one.
		GameObject Parent = GameObject.Find("PVPMatchPlayerRoot(Clone)");

		if (null == Parent)
			return null;

		Transform Camera = Parent.transform.FindChild("UI Root (2D)/Camera");
		if (null == Camera)
		{
			return null;
		}

		Transform t = Camera.FindChild("PvPDescriptionDialog");
		if (t != null)
		{
			return t.GetComponent<PVPDescriptionDialog>();
		}

		GameObject prefab = (GameObject)Resources.Load("Prefab/Dialog/PvPDescriptionDialog");
		GameObject dialogObject = (GameObject)Instantiate(prefab);
		dialogObject.transform.SetParent(Camera);
		dialogObject.transform.name = "PvPDescriptionDialog";

		return dialogObject.GetComponent<PVPDescriptionDialog>();
	}

	public override void OnCreate()
	{
		base.OnCreate();

		IfShowAnimation = true;

		// Current_list_type is the tab left by the last ToggleTo, which is GameRule on first open,
		// so only that panel's rows are hidden first.
		for (int j = 0; j < toggle_planels[(int)Current_list_type].transform.childCount; j++)
		{
			GameObject Item = toggle_planels[(int)Current_list_type].transform.GetChild(j).gameObject;
			HideItem(Item);
		}

		this.ShowViews();
	}

	public override void OnClose()
	{
		for (int j = 0; j < toggle_planels[(int)Current_list_type].transform.childCount; j++)
		{
			GameObject Item = toggle_planels[(int)Current_list_type].transform.GetChild(j).gameObject;
			Item.SetActive(false);
		}
		base.OnClose();
	}

	private void HideItem(GameObject item)
	{
		UISprite[] sps = item.GetComponentsInChildren<UISprite>();
		UILabel[] labs = item.GetComponentsInChildren<UILabel>();
		// Each row must contain Bar/Hexa_BG, or this lookup fails.
		UISprite hexa = item.transform.FindChild("Bar/Hexa_BG").GetComponent<UISprite>();
		for (int j = 0; j < sps.Length; j++)
		{
			sps[j].alpha = 0;

			hexa.alpha = 0;
		}
		for (int j = 0; j < labs.Length; j++)
		{
			labs[j].alpha = 0;
		}
	}

	private void ShowItemWithAnimation(GameObject item)
	{
		UISprite[] sps = item.gameObject.GetComponentsInChildren<UISprite>();
		UILabel[] labs = item.gameObject.GetComponentsInChildren<UILabel>();
		for (int j = 0; j < sps.Length; j++)
		{
			sps[j].alpha = 0;
			// Each sprite and label restarts at alpha 0 and fades to fully opaque over 0.5
			// seconds.
			TweenAlpha.Begin(sps[j].gameObject, 0.5f, 1);
		}
		for (int j = 0; j < labs.Length; j++)
		{
			labs[j].alpha = 0;
			TweenAlpha.Begin(labs[j].gameObject, 0.5f, 1);
		}
	}

	private void InitViews()
	{
		if (toggles != null && toggles.Length > 0)
		{
			for (int i = 0; i < toggles.Length; ++i)
			{
				UIEventListener.Get(toggles[i]).onClick = OnClick;

				// Each toggle's scroll bar is a child named "Scroll Bar{i}" of the toggle's
				// grandparent.
				scroll_bars.Add(toggles[i].transform.parent.parent.FindChild(string.Format("Scroll Bar{0}", i)).gameObject);
			}
		}

		for (int i = 0; i < render_sprites.Count; ++i)
		{
			render_sprites[i].color = DataCenter.Instance.player.color;
		}
	}

	private void ShowViews()
	{
		// ToggleTo refreshes the grid with the previous counters, so RefreshGrid runs again below
		// once the counters are set.
		this.ToggleTo(TagType.GameRule);

		// One extra row holds the time header. For example, 3 rule lines give 4 rows.
		GameRuleCounter = ruleDatas.Length + 1;
		SessionDataCounter = seasonDatas.Length + 1;
			this.RefreshGrid();
	}

	private void RefreshGrid()
	{
		GameObject Item;
		int counter = 0;
		List<GameObject> items = new List<GameObject>();
		switch (Current_list_type)
		{
			case TagType.GameRule:
				counter = GameRuleCounter;
				items = items_gameRule;
				break;
			case TagType.SessionData:
				counter = SessionDataCounter;
				items = items_sessionData;
				break;
			default:
				break;
		}
		// Rows are only added, never destroyed. A shorter list deactivates the surplus rows in the
		// loop below.
		if (items == null || counter > items.Count)
		{
			for (int i = items.Count; i < counter; ++i)
			{
				Item = Instantiate(ItemPrefab) as GameObject;
				GenericTool.SetParentNGUI(Item, toggle_planels[(int)Current_list_type]);
				Item.transform.localPosition = Vector3.zero;
				Item.name = "Item" + i;
				items.Add(Item);
			}
		}

		for (int j = 0; j < items.Count; j++)
		{
			Item = items[j];
			if (j < counter)
			{
				// During the animated pass, rows are activated later by DelayShowItem rather than
				// here.
				if (!IfShowAnimation)
				{
					Item.SetActive(true);
				}
				SetItem(j, Item);
			}
			else
			{
				Item.SetActive(false);
			}
		}

		// Without a draggable panel under PanelDiary, the grid is neither repositioned nor
		// scrolled back.
		UIDraggablePanel drag = (gameObject.transform.FindChild("PanelDiary")).GetComponentInChildren<UIDraggablePanel>();
		if (drag == null)
		{
			return ;
		}

		toggle_planels[(int)Current_list_type].GetComponent<UIGrid>().repositionNow = true;

		if (IfShowAnimation)
		{
			// The 0.4 second wait matches the DelayShowItem delay.
			StartCoroutine(DelayResetPosition(drag));
		}
		else
		{
			drag.ResetPosition();
		}
	}

	private IEnumerator DelayResetPosition(UIDraggablePanel drag)
	{
		yield return new WaitForSeconds(0.4f);
		IfShowAnimation = false;
		// With the flag cleared, this refresh activates the rule rows directly and calls
		// drag.ResetPosition through RefreshGrid.
		this.ToggleTo(TagType.GameRule);
	}

	private void SetItem(int index, GameObject item)
	{
		UISprite bgIcon = item.transform.FindChild("Bar/Hexa_BG").GetComponent<UISprite>();
		UILabel lbl_rank = item.transform.FindChild("Bar/Hexa_BG/Label_Ranking").GetComponent<UILabel>();
		UILabel lbl_name = item.transform.FindChild("Bar/Label_Name").GetComponent<UILabel>();
		

		bgIcon.color = DataCenter.Instance.player.color;

		// The rank label is 1-based. For example, index 2 shows "3" with ruleDatas[1] as its text.
		lbl_rank.text = (index + 1).ToString();
		if (index == 0)
		{
			if (Current_list_type == TagType.GameRule)
			{
				// Row 0 inserts the scene's PvP or season time into a localized format string.
				lbl_name.text = string.Format(GameTools.GetText("GameRuleTime"), PVPMatchPlayerScene.Instance.PVPTime);
			}
			else
			{
				lbl_name.text = string.Format(GameTools.GetText("SeasonTime"), PVPMatchPlayerScene.Instance.SeasonTime);
			}
		}
		else
		{
			if (Current_list_type == TagType.GameRule)
			{
				lbl_name.text = ruleDatas[index - 1];
			}
			else
			{
				lbl_name.text = seasonDatas[index - 1];
			}
		}
		if (IfShowAnimation)
		{
			StartCoroutine(DelayShowItem(item));
		}
	}

	/// <summary>
	/// Keeps the row invisible for 0.4 seconds, then activates it and starts the 0.5 second fade.
	/// </summary>
	private IEnumerator DelayShowItem(GameObject item)
	{
		HideItem(item);
		yield return new WaitForSeconds(0.4f);
		item.SetActive(true);
		ShowItemWithAnimation(item);
	}

	void OnClick(GameObject go)
	{
		// Dispatch is by GameObject name, so the tab objects must be named GameRule and
		// SessionData, and BtnBack must be named ButtonBack.
		switch (go.name)
		{
			case "GameRule":
				this.ToggleTo(TagType.GameRule);
				break;
			case "SessionData":
				this.ToggleTo(TagType.SessionData);
				break;
			case "ButtonBack":
				this.OnClose();
				break;
			default:
				break;
		}
	}

	private void ToggleTo(TagType order_tab)
	{
		this.Current_list_type = order_tab;

		for (int i = 0; i < toggles.Length; i++)
		{
			// The selected tab gets depths 1002 to 1007 so it draws above the others, which use 92
			// to 97. Only the matching panel stays active.
			if (i == (int)order_tab)
			{
				toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().depth = 1007;
				toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().color = new Color(255, 255, 255);
				toggles[i].transform.FindChild("Background/Label").GetComponent<UILabel>().color = new Color(255, 255, 255);

				toggles[i].transform.FindChild("BorderIcon/Hexa_BG").GetComponent<UISprite>().depth = 1006;
				toggles[i].transform.FindChild("BorderIcon").GetComponent<UISprite>().depth = 1005;
				toggles[i].transform.FindChild("Background").GetComponent<UISprite>().depth = 1004;

				toggles[i].transform.FindChild("Thumbnail").GetComponent<UISprite>().depth = 1003;
				toggles[i].transform.FindChild("Thumbnail/outline_BG").GetComponent<UISprite>().depth = 1002;

				toggle_planels[i].SetActive(true);
			}
			else
			{
				toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().depth = 97;
				toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().color = new Color(203, 203, 203);
				toggles[i].transform.FindChild("Background/Label").GetComponent<UILabel>().color = new Color(203, 203, 203);

				toggles[i].transform.FindChild("BorderIcon/Hexa_BG").GetComponent<UISprite>().depth = 96;
				toggles[i].transform.FindChild("BorderIcon").GetComponent<UISprite>().depth = 95;
				toggles[i].transform.FindChild("Background").GetComponent<UISprite>().depth = 94;

				toggles[i].transform.FindChild("Thumbnail").GetComponent<UISprite>().depth = 93;
				toggles[i].transform.FindChild("Thumbnail/outline_BG").GetComponent<UISprite>().depth = 92;

				toggle_planels[i].SetActive(false);
			}
		}
		this.RefreshGrid();
	}
}
