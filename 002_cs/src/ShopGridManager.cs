/*
 * Fills one shop page. On its first Update it creates a ShopBranchUI for each matching booster,
 * sizes the UIGrid and raises BoostersReady, which the branches and PlayAnimationCoroutine poll
 * before loading pictures or fading in. While enabled it listens for MSG_SHOP_CHECK_PRICES, then
 * animates the currency labels toward the balances in DataCenter and re-evaluates each branch's
 * sale state. EnableAllBooster locks or unlocks every branch while a purchase is being confirmed.
 */
using System;
using System.Collections;
using UnityEngine;

public class ShopGridManager : MonoBehaviour
{
	public GameObject BoosterBranchPrefab;

	public ShopRootUI ShopRoot;

	public ShopInfo.ShopCategory Category;

	public UILabel SoftCurrencyLabel;

	public UILabel HardCurrencyLabel;

	public bool TresorRealCurrencyOnly;

	/// <summary>
	/// Polled by ShopBranchUI.SetBoosterIllu; it stays false until ManageBoosters has built every
	/// branch.
	/// </summary>
	public bool BoostersReady;

	/// <summary>
	/// False while the intro animation runs, and true once the panels have faded in.
	/// </summary>
	public bool CanLoadTextures;

	private bool m_initialised;

	private int m_categoryID;

	private void OnEnable()
	{
		Messenger.AddListener("MSG_SHOP_CHECK_PRICES", new Callback(this.CheckBoosterPrices));
	}

	private void OnDisable()
	{
		Messenger.RemoveListener("MSG_SHOP_CHECK_PRICES", new Callback(this.CheckBoosterPrices));
	}

	/// <summary>
	/// Builds the branches once, on the first frame this component updates.
	/// </summary>
	private void Update()
	{
		if (this.m_initialised)
		{
			return;
		}
		this.ManageBoosters();
		this.m_initialised = true;
	}

	private void ManageBoosters()
	{
		ShopInfo shopInfo = Framework.GameKernel.Get<ShopInfo>();
		int slotCount = 0;
		foreach (Booster booster in shopInfo.Boosters)
		{
			if (booster.ShopCategory == this.Category)
			{
				// A Tresor grid flagged TresorRealCurrencyOnly keeps only real-money articles;
				// every other grid takes all articles of its category.
				if (booster.ShopCategory != ShopInfo.ShopCategory.Tresor || !this.TresorRealCurrencyOnly || booster.currencyType == ShopInfo.EN_Currency.RMB)
				{
					slotCount++;
					GameObject branch = UnityEngine.Object.Instantiate(this.BoosterBranchPrefab) as GameObject;
					branch.transform.parent = base.transform;
					branch.transform.localScale = Vector3.one;
					branch.transform.localPosition = Vector3.zero;
					// Called right after Instantiate, so the branch's OnEnable has already run
					// without a Booster; position is only zeroed because the UIGrid lays the
					// branches out.
					branch.GetComponent<ShopBranchUI>().Initialize(booster);
				}
			}
		}
		// Defence counts one slot more than it has branches, which changes the column count below.
		if (this.Category == ShopInfo.ShopCategory.Defence)
		{
			slotCount++;
		}
		// Slots are split over two rows unless the grid is real-currency-only or Promotion, which
		// keeps them on one line. For example, 5 slots give (5+1)/2 = 3 per line and 4 give 2;
		// Defence with 4 branches counts 5 and gets 3.
		int maxPerLine = (!this.TresorRealCurrencyOnly && this.Category != ShopInfo.ShopCategory.Promotion) ? ((slotCount + 1) / 2) : slotCount;
		base.GetComponent<UIGrid>().maxPerLine = maxPerLine;
		base.GetComponent<UIGrid>().repositionNow = true;
		if (GameTools.Player != null)
		{
			// Only the soft label is written here; the hard label keeps its prefab text until
			// ModifyLabels updates it.
			this.SoftCurrencyLabel.text = DataCenter.Instance.itemData.Gold.ToString();
		}
		this.BoostersReady = true;
	}

	public void PlayAnimation()
	{
		base.StartCoroutine(this.PlayAnimationCoroutine());
	}

	/// <summary>
	/// Waits for the branches, hides every child panel, nudges the draggable panel, then fades all
	/// panels in over 0.2 s before allowing textures to load.
	/// </summary>
	public IEnumerator PlayAnimationCoroutine()
	{
		this.CanLoadTextures = false;
		while (!this.BoostersReady)
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);
		foreach (UIPanel panel in base.GetComponentsInChildren<UIPanel>())
		{
			panel.alpha = 0f;
		}
		yield return new WaitForSeconds(0.05f);
		UIDraggablePanel dragPanel = base.GetComponentInParent<UIDraggablePanel>();
		if (dragPanel != null)
		{
			dragPanel.Drag();
			dragPanel.Scroll(10f);
			dragPanel.currentMomentum = new Vector3(-0.01f, 0f, 0f);
			TweenAlpha.Begin(base.GetComponentInParent<UIPanel>().gameObject, 0.2f, 1f);
		}
		foreach (UIPanel panel in base.GetComponentsInChildren<UIPanel>())
		{
			TweenAlpha.Begin(panel.gameObject, 0.2f, 1f);
		}
		yield return new WaitForSeconds(0.2f);
		this.CanLoadTextures = true;
		yield break;
	}

	public void ModifyLabels()
	{
		// Each change is the DataCenter balance minus the number the label currently shows, so
		// both labels must hold plain integers or int.Parse throws. The coroutines run on
		// ShopRoot, so they keep going if this page is deactivated mid-animation.
		int delta = DataCenter.Instance.itemData.Gold - int.Parse(this.SoftCurrencyLabel.text);
		this.ShopRoot.StartCoroutine(this.PlayFeedback(this.SoftCurrencyLabel, "Weak", delta, DataCenter.Instance.itemData.Gold));
		delta = DataCenter.Instance.itemData.Diamond - int.Parse(this.HardCurrencyLabel.text);
		this.ShopRoot.StartCoroutine(this.PlayFeedback(this.HardCurrencyLabel, "Strong", delta, DataCenter.Instance.itemData.Diamond));
	}

	/// <summary>
	/// A zero change does nothing. A negative change shows a sibling named moneyType plus "Loss"
	/// with the amount after 0.5 s, bounces the Cost and Title siblings, and sets the label to the
	/// final value 0.1 s later. A positive change counts up in ten 0.1 s steps under a looping
	/// sound. The label's parent must contain the Loss, Cost, Title and Light children.
	/// </summary>
	private IEnumerator PlayFeedback(UILabel label, string moneyType, int lossCount, int finalCount)
	{
		if (lossCount == 0)
		{
			yield break;
		}
		yield return new WaitForSeconds(0.5f);
		if (lossCount < 0)
		{
			Transform loss = label.transform.parent.Find(moneyType + "Loss");
			loss.GetComponent<UILabel>().text = lossCount.ToString();
			loss.gameObject.SetActive(true);
			loss.GetComponent<TweenPosition>().enabled = true;
			loss.GetComponent<TweenPosition>().Reset();
			loss.GetComponent<TweenPosition>().Play(true);
			loss.GetComponent<TweenAlpha>().enabled = true;
			loss.GetComponent<TweenAlpha>().Reset();
			loss.GetComponent<TweenAlpha>().Play(true);
			AudioController.Play("Gui_Shop_Account_Decrement");
			GenericTool.TweenBumpBounce(label.transform.parent.Find(moneyType + "Cost").gameObject, 0.1f, 1f, 0.9f, true);
			GenericTool.TweenBumpBounce(label.transform.parent.Find(moneyType + "Title").gameObject, 0.1f, 1f, 0.9f, true);
			yield return new WaitForSeconds(0.1f);
			label.text = finalCount.ToString();
			yield return new WaitForSeconds(1f);
			loss.gameObject.SetActive(false);
			loss.GetComponent<TweenPosition>().enabled = false;
			loss.GetComponent<TweenAlpha>().enabled = false;
			yield break;
		}
		if (lossCount <= 0)
		{
			yield break;
		}
		int times = 10;
		float delay = 1f / (float)times;
		// The integer step makes the count start nine steps below the final value. For lossCount
		// 25 and finalCount 125, the step is 2 and the label shows 107, 109, up to 125. Below 10
		// the step is 0, so every frame shows the final value.
		int additionnalCount = lossCount / times;
		Transform light = label.transform.parent.Find(moneyType + "Light");
		light.gameObject.SetActive(true);
		TweenScale scale = light.GetComponent<TweenScale>();
		if (moneyType == "Weak")
		{
			AudioController.Play("Gui_Shop_Account_Increment_Lp");
		}
		else
		{
			AudioController.Play("Gui_Shop_Account_Prisms_Lp");
		}
		for (int i = 1; i < times + 1; i++)
		{
			scale.enabled = true;
			scale.Reset();
			scale.Play(true);
			int currentCount = finalCount - (times - i) * additionnalCount;
			label.text = currentCount.ToString();
			GenericTool.TweenBumpBounce(label.transform.parent.Find(moneyType + "Title").gameObject, delay, 1f, 0.9f, true);
			yield return new WaitForSeconds(delay);
			scale.enabled = false;
		}
		if (moneyType == "Weak")
		{
			AudioController.Stop("Gui_Shop_Account_Increment_Lp");
		}
		else
		{
			AudioController.Stop("Gui_Shop_Account_Prisms_Lp");
		}
		light.gameObject.SetActive(false);
		label.transform.parent.Find(moneyType + "Title").localScale = Vector3.one;
		yield break;
	}

	/// <summary>
	/// Handler for MSG_SHOP_CHECK_PRICES: the labels animate and every branch rechecks
	/// affordability with AllowEnable true.
	/// </summary>
	public void CheckBoosterPrices()
	{
		this.ModifyLabels();
		foreach (ShopBranchUI current in base.GetComponentsInChildren<ShopBranchUI>())
		{
			current.CheckSaleEnable(true);
		}
	}

	/// <summary>
	/// False switches off every branch's button and collider regardless of stock or price; true
	/// returns each branch to its own sale state.
	/// </summary>
	public void EnableAllBooster(bool enable)
	{
		foreach (ShopBranchUI current in base.GetComponentsInChildren<ShopBranchUI>())
		{
			current.CheckSaleEnable(enable);
		}
	}
}
