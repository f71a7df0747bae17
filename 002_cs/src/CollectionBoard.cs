/*
 * Lays out one collection item as a horizontal strip over its illustration, with one slot per
 * part, each slot as wide as the illustration width divided by the part count. Initialise makes
 * locked-slot objects for parts the manager reports as not owned, merging runs of consecutive
 * locked parts under one shared background, and places card menus for parts flagged as just
 * unlocked. Buying the rest goes through a diamond check, a network unlock and ProcessBuyCards, or
 * opens a shop popup when funds are short. Part prices come from static per-rarity values shared
 * by all boards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using UnityEngine;

public class CollectionBoard : MonoBehaviour
{
	/// <summary>
	/// Illustration texture width times its x scale plus two; divided by the part count to give
	/// each slot width.
	/// </summary>
	private int m_illuWidth;

	private GameObject m_Illu;

	private bool m_textureLoaded;

	private CollectionManager m_manager;

	/// <summary>
	/// Background sprite of the first locked part in the current run of consecutive locked parts;
	/// later parts in the run widen it instead of keeping their own. Null when no run is open.
	/// </summary>
	private UISprite m_curentPartLockBG;

	public CollectionItem Item;

	public GameObject LockedPartPrefab;

	public GameObject NewCardMenuPrefab;

	public GameObject CollectionCache;

	public UILabel TitleLabel;

	public GameObject CollectButton;

	public GameObject ActivationButton;

	public UILabel LabelTimer;

	public Texture DefaultTexture;

	public GameObject InformationWindow;

	public GameObject MercsValid;

	/// <summary>
	/// Static, so SetPrices on any board sets the prices every board reads through GetPartPrice.
	/// </summary>
	[NonSerialized]
	[HideInInspector]
	public static int SilverPrice;

	[NonSerialized]
	[HideInInspector]
	public static int GoldPrice;

	[NonSerialized]
	[HideInInspector]
	public static int PlatiniumPrice;

	/// <summary>
	/// Card menus made by CreateNewCardMenu; entries are never removed, and HasNewCardMenu scans
	/// this list to avoid a second card for the same part.
	/// </summary>
	private List<GameObject> m_UICardList = new List<GameObject>();

	/// <summary>
	/// Head object of the current locked run, whose Split_Shadow sprite PutRightBorder moves or
	/// removes when the run ends.
	/// </summary>
	public GameObject m_curentPartObj;

	private List<GameObject> m_partList;

	private bool m_moneyAnimation;

	private int m_moneyDestination;

	private int m_moneyValue;

	public void Start()
	{
	}

	public void AskForTexture()
	{
		m_manager.AskForTexture(this);
		// The illustration stays black until SetIllu supplies the texture and fades it to white.
		m_Illu.GetComponentInChildren<UITexture>().color = new Color(0f, 0f, 0f, 1f);
	}

	public void ReleaseTexture()
	{
		UITexture illuTexture = m_Illu.GetComponentInChildren<UITexture>();
		if (!(illuTexture == null))
		{
			if (illuTexture.mainTexture != null)
			{
				// Unloads the loaded texture asset before swapping in the default; the black tint
				// matches the state AskForTexture sets.
				Resources.UnloadAsset(illuTexture.mainTexture);
			}
			illuTexture.mainTexture = DefaultTexture;
			illuTexture.color = Color.black;
		}
	}

	public void SetIllu(Texture texture)
	{
		if (!(texture == null) && !(m_Illu.GetComponentInChildren<UITexture>() == null))
		{
			m_Illu.GetComponentInChildren<UITexture>().mainTexture = texture;
			// Fades from the black tint set by AskForTexture to white over half a second.
			TweenColor.Begin(m_Illu, 0.5f, Color.white);
		}
	}

	public void CheckNewCardUpdate()
	{
		// Parts queued in the manager's NeedCardPart are flagged unlocked and just unlocked and
		// dequeued, so each queued part is handled once.
		bool partsMoved = false;
		foreach (CollectionPart part in Item.Parts)
		{
			if (m_manager.NeedCardPart.Contains(part))
			{
				part.Unlocked = true;
				part.JustUnlocked = true;
				partsMoved = true;
				m_manager.NeedCardPart.Remove(part);
			}
		}
		// Only when a part changed are all locked slots destroyed and the strip rebuilt; existing
		// card menus stay, and Initialise skips parts that already have one.
		if (partsMoved)
		{
			for (int i = m_partList.Count - 1; i >= 0; i--)
			{
				UnityEngine.Object.Destroy(m_partList[i]);
				m_partList.RemoveAt(i);
			}
			Initialise(m_manager);
		}
	}

	public void Initialise(CollectionManager manager)
	{
		base.gameObject.name = "Collection_" + Item.ID;
		m_manager = manager;
		m_Illu = base.transform.FindChild("CollectionIllu").gameObject;
		// For example a width of 400 at scale 1 gives 402; with three parts each slot is 134 after
		// integer division.
		m_illuWidth = (int)((float)m_Illu.GetComponentInChildren<UITexture>().width * m_Illu.transform.localScale.x) + 2;
		int partWidth = m_illuWidth / Item.Parts.Count;
		int num2 = 0;
		m_partList = new List<GameObject>();
		m_curentPartObj = null;
		m_curentPartLockBG = null;
		for (int i = 0; i < Item.Parts.Count; i++)
		{
			bool justUnlocked = false;
			// An owned part ends the current locked run: PutRightBorder(true) moves the run's
			// right shadow to its end before the run fields are cleared, so the next locked part
			// starts a new run.
			if (manager.GetPartState(Item.ID + "_" + Item.Parts[i].ID))
			{
				justUnlocked = Item.Parts[i].JustUnlocked;
				if (justUnlocked)
				{
					num2 += GetPartPrice(Item.Parts[i]);
					if (!HasNewCardMenu(Item.Parts[i]))
					{
						CreateNewCardMenu(partWidth, i, Item.Parts[i], false);
					}
				}
				PutRightBorder(true);
				m_curentPartLockBG = null;
				m_curentPartObj = null;
				continue;
			}
			num2 += GetPartPrice(Item.Parts[i]);
			GameObject lockedPart = UnityEngine.Object.Instantiate(LockedPartPrefab) as GameObject;
			m_partList.Add(lockedPart);
			// True when no run is open, making this part the run head; otherwise its own BG is
			// destroyed and ManipulateSprites widens the head BG instead.
			bool newCurrentPartLock = m_curentPartLockBG == null;
			if (!newCurrentPartLock)
			{
				UnityEngine.Object.Destroy(lockedPart.transform.Find("BG").gameObject);
			}
			else
			{
				m_curentPartLockBG = lockedPart.transform.Find("BG").GetComponentInChildren<UISprite>();
				m_curentPartObj = lockedPart;
			}
			lockedPart.transform.parent = CollectionCache.transform;
			lockedPart.transform.localScale = UnityEngine.Vector3.one;
			UISprite[] sprites = lockedPart.GetComponentsInChildren<UISprite>();
			foreach (UISprite sprite in sprites)
			{
				ManipulateSprites(sprite, i, partWidth, newCurrentPartLock);
			}
			UILabel numberLabel = lockedPart.GetComponentInChildren<UILabel>();
			if (numberLabel != null)
			{
				// The slot label shows the part ID plus one, so ID 0 shows 1.
				numberLabel.text = (Item.Parts[i].ID + 1).ToString();
				numberLabel.color = new UnityEngine.Color(0.25f, 0.25f, 0.25f);
			}
			if (justUnlocked)
			{
				numberLabel.gameObject.SetActive(false);
			}
			// Slot centre is half a slot plus index times slot width; width 134 at index 2 gives
			// 67 + 268 = 335.
			lockedPart.transform.localPosition = new UnityEngine.Vector3(partWidth / 2 + i * partWidth, 0f, 0f);
			// A run that reaches the last part loses its right shadow, since no slot follows it.
			if (i == Item.Parts.Count - 1)
			{
				PutRightBorder(false);
			}
		}
		SetButtonState();
		TitleLabel.text = Item.Title;
	}

	public void SetButtonState()
	{
		BuyCardButton buyButton = CollectButton.GetComponent<BuyCardButton>();
		buyButton.SetButtonState(false);
		ActivationButton.SetActive(false);
	}

	private void EnableMercsValidation()
	{
		MercsValid.SetActive(true);
		MercsValid.GetComponentInChildren<UISprite>().color = DataCenter.Instance.player.color;
		// Tilts the stamp by a random angle from -20 to 20 degrees and adds a random offset of 30
		// to 100 in x and -5 to 15 in y to its current position.
		MercsValid.transform.localRotation = Quaternion.Euler(new UnityEngine.Vector3(0f, 0f, UnityEngine.Random.value * 40f - 20f));
		MercsValid.transform.localPosition += new UnityEngine.Vector3(UnityEngine.Random.value * 70f + 30f, UnityEngine.Random.value * 20f - 5f, 0f);
	}

	private void OnEnable()
	{
		if (LabelTimer.gameObject.activeSelf)
		{
		}
	}

	private void ManipulateSprites(UISprite sprite, int i, int partsItemWidth, bool newCurrentPartLock)
	{
		// The rarity badge is capped at the slot width plus two and made square.
		if (sprite.name == "rarity")
		{
			if (sprite.width > partsItemWidth + 2)
			{
				sprite.width = partsItemWidth + 2;
			}
			sprite.height = sprite.width;
			if (Item.Parts[i].Rarity == CollectionRarity.Silver)
			{
				sprite.color = new UnityEngine.Color(0.75f, 0.75f, 0.75f);
			}
			if (Item.Parts[i].Rarity == CollectionRarity.Gold)
			{
				sprite.color = new UnityEngine.Color(1f, 0.8f, 0.25f);
			}
			if (Item.Parts[i].Rarity == CollectionRarity.Platinium)
			{
			}
		}
		// The run head BG starts one slot wide, shifted left by half a slot plus two; each later
		// locked part in the run adds one slot width, so three locked parts of width 134 give 402.
		if (sprite.name == "BG")
		{
			if (newCurrentPartLock)
			{
				m_curentPartLockBG.width = partsItemWidth;
				m_curentPartLockBG.transform.localPosition = new UnityEngine.Vector3(-partsItemWidth / 2 + 2, sprite.transform.localPosition.y, 0f);
			}
			else
			{
				m_curentPartLockBG.width += partsItemWidth;
			}
		}
		// The left-edge shadow is kept only on a run head that is not the first slot, placed at
		// the slot's left edge.
		if (sprite.name == "Split_Shadow_Right")
		{
			if (newCurrentPartLock && i != 0)
			{
				sprite.transform.localPosition = new UnityEngine.Vector3(-partsItemWidth / 2 - 3, sprite.transform.localPosition.y, 0f);
			}
			else
			{
				UnityEngine.Object.Destroy(sprite.gameObject);
			}
		}
		// The Split divider is kept only on locked parts inside a run, marking the border with the
		// previous locked part.
		if (sprite.name == "Split")
		{
			if (newCurrentPartLock)
			{
				UnityEngine.Object.Destroy(sprite.gameObject);
			}
			else
			{
				sprite.transform.localPosition = new UnityEngine.Vector3(-partsItemWidth / 2 - 3, sprite.transform.localPosition.y, 0f);
			}
		}
		// The right shadow is kept only on the run head; PutRightBorder later positions or removes
		// it.
		if (sprite.name == "Split_Shadow")
		{
			if (!newCurrentPartLock)
			{
				UnityEngine.Object.Destroy(sprite.gameObject);
			}
		}
	}

	private void PutRightBorder(bool enable)
	{
		if (!(m_curentPartObj == null))
		{
			UISprite[] sprites = m_curentPartObj.GetComponentsInChildren<UISprite>();
			foreach (UISprite sprite in sprites)
			{
				if (sprite.name == "Split_Shadow")
				{
					if (!enable)
					{
						UnityEngine.Object.Destroy(sprite.gameObject);
					}
					else
					{
						// Places the shadow just past the right end of the run BG: width plus BG x
						// plus 4, so width 402 at x -65 gives 341.
						sprite.transform.localPosition = new UnityEngine.Vector3(m_curentPartLockBG.width + m_curentPartLockBG.transform.localPosition.x + 4f, sprite.transform.localPosition.y, 0f);
					}
				}
			}
		}
	}

	public void ClicEquipButton()
	{
		UnityEngine.Logger.LogError("old function has been deleted!!! please check!!!!!");
	}

	/// <summary>
	/// An incomplete item and a complete Mercenary item both show the remaining price; any other
	/// complete type gets an empty string.
	/// </summary>
	public string GetButtonText(bool complete)
	{
		if (!complete)
		{
			int price = GetPrice();
			return price.ToString();
		}
		switch (Item.CollecType)
		{
		case CollectionType.Mercenary:
			return GetPrice().ToString();
		}
		return string.Empty;
	}

	/// <summary>
	/// Adds the price of each part the manager reports not owned, and of each part flagged just
	/// unlocked unless RealCostRemaining is true; with Silver 10 unowned and Gold 20 just unlocked
	/// this gives 30 by default and 10 with true.
	/// </summary>
	public int GetPrice(bool RealCostRemaining = false)
	{
		int num = 0;
		for (int i = 0; i < Item.Parts.Count; i++)
		{
			if (!m_manager.GetPartState(Item.ID + "_" + Item.Parts[i].ID) || (Item.Parts[i].JustUnlocked && !RealCostRemaining))
			{
				num += GetPartPrice(Item.Parts[i]);
			}
		}
		return num;
	}

	public bool CheckMoneyAmong()
	{
		// The real remaining cost avoids charging again for just-unlocked parts; when diamonds
		// fall short the shop popup opens and false is returned.
		int price = GetPrice(true);
		if (DataCenter.Instance.itemData.Diamond < price)
		{
			OpenShopPopup();
			return false;
		}
		return true;
	}

	private void OpenShopPopup()
	{
		GameObject popup = UnityEngine.Object.Instantiate(Resources.Load("Shop/OpenShopCurrencyPack")) as GameObject;
		popup.name = "OpenShopCurrencyPack";
		// Refusing only removes the popup; validating moves on to the shop through OnShopCall.
		popup.GetComponent<OpenShopCurencyPage>().Initialise(0, 0, null, true);
		popup.GetComponent<OpenShopCurencyPage>().RefuseAction = DestroyShopPopup;
		popup.GetComponent<OpenShopCurencyPage>().ValidateAction = OnShopCall;
	}

	public void OnBuyAll()
	{
		if (CheckMoneyAmong())
		{
			// The board changes only in the callback, and UnlockReceived goes on only when
			// Util.IsNetworkPHPSuccess accepts the state.
			NetworkWrapper.Instance.UnlockItem(Item.ID.ToString(), UnlockReceived);
		}
	}

	private void UnlockReceived(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
	{
		if (Util.IsNetworkPHPSuccess(connectionState))
		{
			ProcessBuyCards();
		}
	}

	private void BuyReceived(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
	{
		// Any status other than Error runs ProcessBuyCards; on Error the reason is only logged.
		if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
		{
			string text = jsonNode["reason"].ToString();
			if (text == "\"PAIDFAILED\"")
			{
				UnityEngine.Logger.LogError(" ! PAIDFAILED !");
			}
		}
		else
		{
			ProcessBuyCards();
		}
	}

	public void UnlockGatling(HttpServiceJSONCall.ConnectionState state, SimpleJSON.JSONNode node)
	{
		if (state.Status == HttpServiceJSONCall.ConnectionStateStatus.Success)
		{
			StartCoroutine(WaitBeforProcessCard());
		}
	}

	private IEnumerator WaitBeforProcessCard()
	{
		yield return new WaitForSeconds(0.3f);
		ProcessBuyCards();
	}

	public void ProcessBuyCards()
	{
		// Recomputes the slot width the same way Initialise does, then makes a card menu for every
		// part still unowned and removes all locked slots.
		SetButtonState();
		m_Illu = base.transform.FindChild("CollectionIllu").gameObject;
		m_illuWidth = (int)((float)m_Illu.GetComponentInChildren<UITexture>().width * m_Illu.transform.localScale.x) + 2;
		int partWidth = m_illuWidth / Item.Parts.Count;
		for (int i = 0; i < Item.Parts.Count; i++)
		{
			if (!m_manager.GetPartState(Item.ID + "_" + Item.Parts[i].ID))
			{
				CreateNewCardMenu(partWidth, i, Item.Parts[i], true);
			}
		}
		foreach (GameObject part in m_partList)
		{
			UnityEngine.Object.Destroy(part);
		}
		m_partList.Clear();
		// Called after the loop, which needs GetPartState to still report the unowned parts.
		m_manager.UnlockFullItem(Item);
		CollectButton.SetActive(false);
		GetComponentInParent<GridCollection>().UpdateProgress();
	}

	public void DestroyShopPopup()
	{
		// Found by name, matching the name OpenShopPopup gives the popup.
		UnityEngine.Object.Destroy(GameObject.Find("Popup"));
		UnityEngine.Object.Destroy(GameObject.Find("OpenShopCurrencyPack"));
	}

	public void OnShopCall()
	{
		DestroyShopPopup();
		LevelCreation.Instance.OnHideFrontMenu();
		LevelCreation.Instance.CollectionToShop();
		// Runs on the LevelCreation instance rather than this board, so it does not rely on this
		// board staying active.
		LevelCreation.Instance.StartCoroutine(ShopCallCoroutine());
	}

	private IEnumerator ShopCallCoroutine()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject shopRoot = GameObject.Find("ShopRoot");
		OpenShopButton shopButton = shopRoot.GetComponent<MenuDisableOtherTask>().ShopButton;
		shopButton.PageToOpen = "TresorGridHardOnly";
		bool ShopOpenSucces = shopButton.TryOpenShop();
		// On failure the view switches back to the collection; on success a CollectionShopListener
		// is attached to ShopRoot and the screen fade runs.
		if (!ShopOpenSucces)
		{
			LevelCreation.Instance.ShopToCollection();
		}
		else
		{
			shopRoot.AddComponent<CollectionShopListener>();
			GameKernel.StartMonoCoroutine(GenericTool.FadeAndFakeScreenOutEnumerator());
		}
	}

	private void CreateNewCardMenu(int partsItemWidth, int index, CollectionPart part, bool UpdateSucces)
	{
		// The board name gets a ForceTop prefix with the item ID; item "02" gets a single-A prefix
		// instead of two.
		base.gameObject.name = "AA_ForceTop_" + Item.ID;
		if (Item.ID == "02")
		{
			base.gameObject.name = "A_ForceTop_" + Item.ID;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(NewCardMenuPrefab);
		m_UICardList.Add(go);
		go.transform.parent = CollectionCache.transform;
		go.transform.localScale = UnityEngine.Vector3.one;
		// The collider's x size is set to the slot width, keeping its y and z.
		UnityEngine.Vector3 size = (go.collider as BoxCollider).size;
		(go.collider as BoxCollider).size = new UnityEngine.Vector3(partsItemWidth, size.y, size.z);
		// Slots narrower than 96 pixels use the small card backgrounds.
		bool smallCard = partsItemWidth < 96;
		UISprite[] sprites = go.GetComponentsInChildren<UISprite>();
		foreach (UISprite sprite in sprites)
		{
			// Every sprite is set to the slot width plus 4, so a 134 slot gives 138; the Shadow
			// sprite then gets 12 more, 150.
			sprite.width = partsItemWidth + 2 + 2;
			int rarity = GetRarityToInt(part);
			if (sprite.name == "Card_logo")
			{
				// A logo taller than it is wide switches to the small logo before being made
				// square.
				if (sprite.height > sprite.width)
				{
					sprite.spriteName = "card_logo_small";
				}
				sprite.height = sprite.width;
				if (part.Rarity == CollectionRarity.Silver)
				{
					sprite.color = Color.white;
				}
				if (part.Rarity == CollectionRarity.Platinium)
				{
					sprite.color = Color.black;
				}
			}
			if (sprite.name == "BG")
			{
				if (smallCard)
				{
					// Background name comes from the rarity number, so Gold in a small slot gives
					// card_2_small.
					sprite.GetComponent<UISprite>().spriteName = "card_" + rarity + "_small";
				}
				else
				{
					sprite.GetComponent<UISprite>().spriteName = "card_" + rarity;
				}
			}
			if (sprite.name == "Shadow")
			{
				sprite.width += 12;
			}
		}
		go.transform.localPosition = new UnityEngine.Vector3(partsItemWidth / 2 + index * partsItemWidth, 0f, 0f);
		go.GetComponent<NewCardInUI>().Part = part;
		go.GetComponent<NewCardInUI>().Parent = this;
		// Reports the part under the key parent ID, underscore, part ID, the same key form passed
		// to GetPartState.
		CollectionManager.JustUnlockedPart(part.Parent.ID + "_" + part.ID, part.Rarity, UpdateSucces);
	}

	private int GetRarityToInt(CollectionPart part)
	{
		if (part.Rarity == CollectionRarity.Silver)
		{
			return 1;
		}
		if (part.Rarity == CollectionRarity.Gold)
		{
			return 2;
		}
		if (part.Rarity == CollectionRarity.Platinium)
		{
			return 3;
		}
		// Any other rarity falls back to 1, the Silver value.
		return 1;
	}

	private bool HasNewCardMenu(CollectionPart part)
	{
		foreach (GameObject uICard in m_UICardList)
		{
			if (uICard != null && uICard.GetComponent<NewCardInUI>().Part == part)
			{
				return true;
			}
		}
		return false;
	}

	private IEnumerator MoneyAnimation(BuyCardButton cardButon, CollectionPart part)
	{
		m_moneyAnimation = true;
		yield return new WaitForSeconds(0.7f);
		// A copy of the button's feedback label shows minus the part price and is destroyed after
		// one second.
		GameObject feedback = UnityEngine.Object.Instantiate(cardButon.Feedback, base.GetComponentInChildren<BuyCardButton>().Feedback.transform.position, Quaternion.identity) as GameObject;
		GenericTool.SetParentNGUI(feedback, base.GetComponentInChildren<BuyCardButton>().Feedback.transform.parent.gameObject);
		feedback.GetComponent<UILabel>().text = "-" + GetPartPrice(part);
		feedback.SetActive(true);
		UnityEngine.Object.Destroy(feedback, 1f);
		UILabel label = base.GetComponentInChildren<BuyCardButton>().BuySprites.GetComponentInChildren<UILabel>();
		// Counts the shown value down by one every 0.1 s until m_moneyDestination, pulsing the
		// prism scale with a curve rising to 1 and back each step; 50 to 40 takes ten steps, about
		// one second.
		while (m_moneyValue > m_moneyDestination)
		{
			m_moneyValue--;
			TweenScale scale = TweenScale.Begin(base.GetComponentInChildren<BuyCardButton>().SpritePrism.gameObject, 0.1f, UnityEngine.Vector3.one * 1.5f);
			scale.animationCurve.RemoveKey(0);
			scale.animationCurve.RemoveKey(0);
			scale.animationCurve.AddKey(0f, 0f);
			scale.animationCurve.AddKey(0.5f, 1f);
			scale.animationCurve.AddKey(1f, 0f);
			label.text = m_moneyValue.ToString();
			yield return new WaitForSeconds(0.1f);
		}
		m_moneyAnimation = false;
	}

	private IEnumerator PlayCompletionAnimation()
	{
		if (Item.CollecType == CollectionType.Mercenary)
		{
			// The stamp scales from 1.3 to 0.91 over 0.2 s, following a curve that reaches 1.2 at
			// 80 percent.
			TweenScale tween = TweenScale.Begin(MercsValid, 0.2f, 0.91f * UnityEngine.Vector3.one);
			tween.from = 1.3f * UnityEngine.Vector3.one;
			List<Keyframe> keys = new List<Keyframe>();
			keys.Add(new Keyframe(0f, 0f));
			keys.Add(new Keyframe(0.8f, 1.2f));
			keys.Add(new Keyframe(1f, 1f));
			tween.animationCurve.keys = keys.ToArray();
		}
		yield return new WaitForSeconds(0.85f);
		GameObject go = GameObjectExtension.Instantiate("Feedbacks/CollectionCompleteText", Vector3.zero, Quaternion.identity);
		Transform parent = base.gameObject.transform.Find("CollectionIllu");
		GenericTool.SetParentNGUI(go, parent.gameObject);
		// The text sits at minus half the illustration's local x and z and at -0.9 times its local
		// y.
		Vector3 position = -0.5f * parent.localPosition;
		position.y = -0.9f * parent.localPosition.y;
		go.transform.localPosition = position;
		AudioController.Play("Mus_Jingle_CompleteCollection");
	}

	public static int GetPartPrice(CollectionPart collectionPart)
	{
		if (collectionPart.Rarity == CollectionRarity.Silver)
		{
			return SilverPrice;
		}
		if (collectionPart.Rarity == CollectionRarity.Gold)
		{
			return GoldPrice;
		}
		if (collectionPart.Rarity == CollectionRarity.Platinium)
		{
			return PlatiniumPrice;
		}
		return 1000;
	}

	public void SetPrices(int silverPrice, int goldPrice, int platiniumPrice)
	{
		SilverPrice = silverPrice;
		GoldPrice = goldPrice;
		PlatiniumPrice = platiniumPrice;
	}

	public void ShowInformationWindow()
	{
		ShowInformationWindow(true);
	}

	public void HideInformationWindow()
	{
		ShowInformationWindow(false);
	}

	public void ShowInformationWindow(bool showWindow)
	{
		InformationWindow.SetActive(showWindow);
		// While the window is open, locked-slot labels go transparent and card menus are
		// deactivated; closing restores both.
		foreach (GameObject part in m_partList)
		{
			UILabel[] labels = part.GetComponentsInChildren<UILabel>();
			foreach (UILabel label in labels)
			{
				label.alpha = (showWindow ? 0 : 1);
			}
		}
		foreach (GameObject uICard in m_UICardList)
		{
			uICard.SetActive(!showWindow);
		}
		if (showWindow)
		{
			InformationWindow.GetComponentInChildren<UILabel>().text = Item.Description;
			AudioController.Play("Gui_Collection_Popup_Description_In");
		}
		else
		{
			AudioController.Play("Gui_Click_Gen");
		}
	}
}
