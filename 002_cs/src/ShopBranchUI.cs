/*
 * Shows one shop article in a grid cell and handles a tap on it. ShopGridManager creates the cell
 * and calls Initialize, which fills in the price, the currency icon, the ribbon and the
 * out-of-stock stamp from the Booster. The illustration is requested through ShopInfo's image
 * cache only after the parent grid reports BoostersReady, and the Booster's BoosterIllu field is
 * polled as the sign that the texture has arrived. A tap checks the info button first, then
 * affordability and stock. A sellable soft or hard currency article locks every cell in the grid
 * and asks ShopRootUI for confirmation.
 */
using Framework;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShopBranchUI : MonoBehaviour
{
	public GameObject BuyButton;

	public UILabel CostLabel;

	public Transform RealPricePosition;

	public Transform IlluRoot;

	public GameObject StrongCostSprite;

	public GameObject WeakCostSprite;

	public UILabel DescriptionLabel;

	public GameObject OOSSprite;

	public GameObject TechTreeLock;

	public UITexture Picture;

	public GameObject InfoButton;

	public ShopBranchRibbon Ribbon;

	public GameObject Timer;

	/// <summary>
	/// Copied from the Booster by VerifyOutOfStock, so CheckSaleEnable and OnSingleClick see the
	/// value from the last refresh.
	/// </summary>
	private bool IsOutOfStock;

	/// <summary>
	/// Reset to false on every VerifyOutOfStock; while true it blocks the sale, hides the ribbon
	/// and shows TechTreeLock.
	/// </summary>
	private bool UnknownTechno;

	/// <summary>
	/// Cached in OnEnable; CheckSaleEnable dereferences it, so it must be set before the first sale
	/// check.
	/// </summary>
	private UIButton m_buyButtonComponent;

	private ShopRootUI m_shopRoot;

	private ShopInfo m_shopInfo;

	private Booster m_booster;

	/// <summary>
	/// Unity runs OnEnable on instantiation, before Initialize has supplied a Booster, so this flag
	/// keeps OnEnable from refreshing with a null m_booster.
	/// </summary>
	private bool m_initialized;

	public int ArticleID
	{
		get
		{
			return this.m_booster.ArticleID;
		}
	}

	public void Start()
	{
		this.m_shopRoot = base.GetComponentInParent<ShopRootUI>();
	}

	/// <summary>
	/// Runs on every activation. After Initialize it refreshes stock and sale state and restarts
	/// the illustration load, because OnDisable cleared the texture and deactivation stops running
	/// coroutines.
	/// </summary>
	public void OnEnable()
	{
		this.ResetLock();
		if (this.m_buyButtonComponent == null)
		{
			this.m_buyButtonComponent = this.BuyButton.GetComponentInChildren<UIButton>();
		}
		if (this.InfoButton.GetComponent<ShopInfoPackButton>().ShowInfo)
		{
			this.InfoButton.GetComponent<ShopInfoPackButton>().SetInfoVisible(false);
		}
		if (this.m_initialized)
		{
			this.VerifyOutOfStock();
			this.CheckSaleEnable(true);
			base.StartCoroutine(this.SetBoosterIllu());
		}
	}

	public void OnDisable()
	{
		this.Picture.alpha = 0f;
		this.Picture.mainTexture = null;
		// OnDisable can run before Initialize, when no Booster exists yet.
		if (this.m_booster != null)
		{
			// Clearing the shared field makes SetBoosterIllu wait for a fresh load on the next
			// enable instead of accepting the old texture at once.
			this.m_booster.BoosterIllu = null;
		}
	}

	public void Initialize(Booster boost)
	{
		this.m_booster = boost;
		this.PrepareBranch();
		this.m_initialized = true;
	}

	/// <summary>
	/// Order matters here: the image loader is assigned before SetBoosterIllu starts, and
	/// VerifyOutOfStock runs before CheckSaleEnable and DrawRibbon so that both see the current
	/// stock and lock flags.
	/// </summary>
	public void PrepareBranch()
	{
		this.m_shopInfo = GameKernel.Get<ShopInfo>();
		this.m_booster.ImageLoader = this.m_shopInfo.GetIlluLoader();
		this.VerifyOutOfStock();
		this.IlluRoot.GetComponentInChildren<UILabel>().text = this.m_booster.subtitle;
		this.DescriptionLabel.text = this.m_booster.Description;
		string text = this.m_booster.price.ToString();
		switch (this.m_booster.currencyType)
		{
		case ShopInfo.EN_Currency.SoftCy:
			this.WeakCostSprite.SetActive(true);
			this.StrongCostSprite.SetActive(false);
			break;
		case ShopInfo.EN_Currency.HardCy:
			this.WeakCostSprite.SetActive(false);
			this.StrongCostSprite.SetActive(true);
			break;
		// Real-money articles hide both currency icons and move the label. SoftCy and HardCy leave
		// the label where the prefab put it, and None changes no sprite.
		case ShopInfo.EN_Currency.RMB:
			this.CostLabel.pivot = UIWidget.Pivot.Bottom;
			this.WeakCostSprite.SetActive(false);
			this.StrongCostSprite.SetActive(false);
			this.CostLabel.transform.localPosition = this.RealPricePosition.localPosition;
			break;
		}
		base.StartCoroutine(this.SetBoosterIllu());
		this.CostLabel.text = text;
		this.CheckSaleEnable(true);
		if (this.Ribbon != null)
		{
			this.DrawRibbon();
			this.Ribbon.SetPromotion(this.m_booster.Promo, this.m_booster.SoftPurse > 0);
			if (this.UnknownTechno)
			{
				this.Ribbon.SetPromoDisable();
			}
		}
	}

	private void DrawRibbon()
	{
		// Both currency sprites can be on at once, but the text shows only one amount, with soft
		// taking precedence: SoftPurse 500 and HardPurse 20 show both icons with "500".
		if (!this.UnknownTechno && (this.m_booster.SoftPurse > 0 || this.m_booster.HardPurse > 0))
		{
			this.Ribbon.gameObject.SetActive(true);
			this.Ribbon.SoftSprite.SetActive(this.m_booster.SoftPurse > 0);
			this.Ribbon.HardSprite.SetActive(this.m_booster.HardPurse > 0);
			if (this.m_booster.SoftPurse > 0)
			{
				this.Ribbon.RibbonText.text = this.m_booster.SoftPurse.ToString();
			}
			else
			{
				this.Ribbon.RibbonText.text = this.m_booster.HardPurse.ToString();
			}
		}
		else
		{
			this.Ribbon.gameObject.SetActive(false);
		}
	}

	private string GetShopToUnibillPack()
	{
		return this.m_booster.CostRealID;
	}

	private string GetPackPrice(string packName)
	{
		return "15";
	}

	public bool IsWeakCost()
	{
		return this.m_booster.currencyType == ShopInfo.EN_Currency.SoftCy;
	}

	public string GetCost()
	{
		return this.m_booster.price.ToString();
	}

	private void VerifyOutOfStock()
	{
		this.UnknownTechno = false;
		this.IsOutOfStock = this.m_booster.IsOutOfStock;
		this.OOSSprite.SetActive(this.IsOutOfStock);
		if (this.IsOutOfStock)
		{
			// The stamp gets a random tilt between -10 and 10 degrees (Random.value in [0,1] times
			// 20 minus 10), rolled again on every refresh.
			this.OOSSprite.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, UnityEngine.Random.value * 20f - 10f));
			this.OOSSprite.GetComponentInChildren<UILabel>().OriginalText = this.m_booster.OutOfStockReason;
		}
		this.TechTreeLock.SetActive(this.UnknownTechno);
	}

	/// <summary>
	/// Any TweenAlpha left from an earlier run is destroyed first, so it cannot fade the panels
	/// back in over the reset to zero. If the booster's BoosterIllu is never set, the second wait
	/// loop runs until the object is disabled.
	/// </summary>
	private IEnumerator SetBoosterIllu()
	{
		UnityEngine.Object.Destroy(base.GetComponent<TweenAlpha>());
		UIPanel[] componentsInChildren = base.GetComponentsInChildren<UIPanel>();
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			UIPanel uIPanel = componentsInChildren[i];
			uIPanel.alpha = 0f;
			UnityEngine.Object.Destroy(uIPanel.GetComponent<TweenAlpha>());
		}
		this.Picture.alpha = 0f;
		UnityEngine.Object.Destroy(this.Picture.gameObject.GetComponent<TweenAlpha>());
		while (!base.GetComponentInParent<ShopGridManager>().BoostersReady)
		{
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.5f);
		// The loader gets this Booster as its target; the loop below treats a non-null BoosterIllu
		// as completion.
		this.m_booster.ImageLoader.LoadTexture(this.m_booster.pngKey, this.m_booster);
		while (this.m_booster.BoosterIllu == null)
		{
			yield return new WaitForSeconds(0.1f);
		}
		this.Picture.mainTexture = this.m_booster.BoosterIllu;
		TweenAlpha.Begin(this.Picture.gameObject, 0.3f, 1f);
		UIPanel[] componentsInChildren2 = base.GetComponentsInChildren<UIPanel>();
		for (int j = 0; j < componentsInChildren2.Length; j++)
		{
			UIPanel uIPanel2 = componentsInChildren2[j];
			TweenAlpha.Begin(uIPanel2.gameObject, 0.3f, 1f);
		}
		yield break;
	}

	/// <summary>
	/// Returns whether the article is sellable (affordable, in stock, not locked), independent of
	/// AllowEnable. With AllowEnable false, as sent by EnableAllBooster, the button and the cell's
	/// collider go off even for a sellable article. With true, the collider comes back and the
	/// button is enabled only if the article is sellable.
	/// </summary>
	public bool CheckSaleEnable(bool AllowEnable = true)
	{
		bool flag = this.CheckMoneySold();
		bool flag2 = flag && !this.IsOutOfStock && !this.UnknownTechno;
		bool isEnabled = flag2 && AllowEnable;
		this.m_buyButtonComponent.isEnabled = isEnabled;
		base.collider.enabled = AllowEnable;
		if (this.BuyButton.GetComponentInChildren<UIButton>() != null)
		{
			// The cost text takes the button's disabled colour whenever the button is off, whether
			// the cause is the article or AllowEnable.
			this.CostLabel.color = ((!isEnabled) ? this.BuyButton.GetComponentInChildren<UIButton>().disabledColor : Color.white);
		}
		return flag2;
	}

	/// <summary>
	/// Soft prices compare against Gold and hard prices against Diamond, for example price 300
	/// HardCy with Diamond 299 gives false. Real-money and None articles count as affordable
	/// whenever a player exists; with no player, nothing is affordable.
	/// </summary>
	private bool CheckMoneySold()
	{
		if (GameTools.Player == null)
		{
			return false;
		}
		bool result = true;
		switch (this.m_booster.currencyType)
		{
		case ShopInfo.EN_Currency.SoftCy:
			result = (DataCenter.Instance.itemData.Gold >= this.m_booster.price);
			break;
		case ShopInfo.EN_Currency.HardCy:
			result = (DataCenter.Instance.itemData.Diamond >= this.m_booster.price);
			break;
		}
		return result;
	}

	public void Buy()
	{
		AudioController.Play("Gui_Click_Gen");
		if (this.m_booster.currencyType == ShopInfo.EN_Currency.RMB)
		{
			Debug.Log("TRY to buy Someting");
		}
		else
		{
			// All cells in the grid are locked first, so nothing else can be tapped while the
			// bounce and confirmation play.
			NGUITools.FindInParents<ShopGridManager>(base.gameObject).EnableAllBooster(false);
			base.StartCoroutine(this.PlayShopConfirmation());
		}
	}

	/// <summary>
	/// Builds an "Order" array with one entry keyed by the subtitle, whose value is an object
	/// holding quantity 1 and the article id.
	/// </summary>
	public JSONArray CreateOrderArray()
	{
		JSONArray jSONArray = new JSONArray();
		jSONArray.Name = "Order";
		jSONArray.AddBracket = false;
		JSONClass value = this.BoosterToNode();
		jSONArray.Add(this.m_booster.subtitle, value);
		return jSONArray;
	}

	private JSONClass BoosterToNode()
	{
		return new JSONClass
		{
			{
				"quantity",
				new JSONData(1)
			},
			{
				"id",
				new JSONData(this.m_booster.ArticleID)
			}
		};
	}

	/// <summary>
	/// On an error, every cell in the grid is unlocked again. On success, the cell bounces and all
	/// cells stay locked after 0.3 s.
	/// </summary>
	private void OrderCreationHandler(HttpServiceJSONCall.ConnectionState connectionState, JSONNode jsonNode)
	{
		if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
		{
			NGUITools.FindInParents<ShopGridManager>(base.gameObject).EnableAllBooster(true);
			return;
		}
		base.StartCoroutine(this.TryBuyWithRealCurrency());
	}

	private IEnumerator TryBuyWithRealCurrency()
	{
		GenericTool.TweenBumpBounce(base.gameObject, 0.15f, 1f, 0.9f, true);
		yield return new WaitForSeconds(0.3f);
		NGUITools.FindInParents<ShopGridManager>(base.gameObject).EnableAllBooster(false);
		yield break;
	}

	private IEnumerator PlayShopConfirmation()
	{
		GenericTool.TweenBumpBounce(base.gameObject, 0.15f, 1f, 0.9f, true);
		yield return new WaitForSeconds(0.3f);
		// ShopRootUI takes over only after the 0.3 s bounce, with this cell as the article to
		// confirm.
		this.m_shopRoot.CallForConfirmation(this);
		yield break;
	}

	public void BuyFakeCurrencyPack()
	{
		// A zero or negative price sends nothing; otherwise BuyManager receives a one-item list
		// with this article's id.
		if (this.m_booster.price <= 0)
		{
			return;
		}
		BuyManager instance = BuyManager.Instance;
		List<int> list = new List<int>();
		list.Add(this.m_booster.ArticleID);
		instance.Buy(list);
	}

	/// <summary>
	/// Rolls 0 to 100 and counts how many cumulative thresholds it reaches. The first threshold is
	/// 0, so the result is 1 to 3, and probaList needs at least three entries. With [50, 30, 20], a
	/// roll of 10 gives 1, 60 gives 2 and 85 gives 3; the third entry only raises the threshold
	/// after the last comparison.
	/// </summary>
	private int GetBoosterUpgrade(List<int> probaList)
	{
		int upgradeLevel = 0;
		int roll = (int)(UnityEngine.Random.value * 100f);
		int threshold = 0;
		for (int i = 0; i < 3; i++)
		{
			if (roll >= threshold)
			{
				upgradeLevel++;
			}
			threshold += probaList[i];
		}
		return upgradeLevel;
	}

	/// <summary>
	/// Ends the lock shake started in OnSingleClick after one 0.3 s tween cycle.
	/// </summary>
	private IEnumerator RestLockCoroutine()
	{
		yield return new WaitForSeconds(0.3f);
		this.ResetLock();
		yield break;
	}

	/// <summary>
	/// Puts TechTreeLock back at rest and removes its tweens, which stops a looping shake. It also
	/// runs on every enable, so a shake cut short by deactivation does not leave the lock scaled.
	/// </summary>
	private void ResetLock()
	{
		this.TechTreeLock.transform.localScale = Vector3.one;
		this.TechTreeLock.GetComponent<UISprite>().alpha = 1f;
		UnityEngine.Object.Destroy(this.TechTreeLock.GetComponent<TweenScale>());
		UnityEngine.Object.Destroy(this.TechTreeLock.GetComponent<TweenAlpha>());
	}

	/// <summary>
	/// The info button's collider is on only for this raycast and is switched off again on both
	/// paths, so at other times it takes no hits. A hit sends the info button its release and
	/// returns true, so the same tap is not also treated as a purchase attempt.
	/// </summary>
	private bool HasHitInfo()
	{
		this.InfoButton.collider.enabled = true;
		Ray ray = base.GetComponentInParent<Camera>().ScreenPointToRay(InputsManager.Instance.InputScreen0.Position);
		RaycastHit raycastHit;
		if (Physics.Raycast(ray, out raycastHit) && raycastHit.collider == this.InfoButton.collider)
		{
			this.InfoButton.GetComponent<ShopInfoPackButton>().OnPress(false);
			this.InfoButton.collider.enabled = false;
			return true;
		}
		this.InfoButton.collider.enabled = false;
		return false;
	}

	/// <summary>
	/// A refused tap plays the error sound. A locked technology also shakes the lock, and a short
	/// balance flashes the price red and tweens it back to its previous colour over 0.3 s. An
	/// article that is only out of stock gets the sound alone.
	/// </summary>
	public void OnSingleClick()
	{
		if (this.HasHitInfo())
		{
			return;
		}
		if (this.CheckSaleEnable(true))
		{
			this.Buy();
		}
		else
		{
			AudioController.Play("Gui_Wrong_Gen");
			if (this.UnknownTechno)
			{
				// The curve 0, 1, -1, 0 played in a loop makes the lock swell toward 1.1 in x and
				// dip below 1; RestLockCoroutine stops it after 0.3 s.
				TweenScale tweenScale = TweenScale.Begin(this.TechTreeLock, 0.3f, new Vector3(1.1f, 1f, 1f));
				List<Keyframe> keyframes = new List<Keyframe>();
				keyframes.Add(new Keyframe(0f, 0f));
				keyframes.Add(new Keyframe(0.5f, 1f));
				keyframes.Add(new Keyframe(0.75f, -1f));
				keyframes.Add(new Keyframe(1f, 0f));
				tweenScale.animationCurve.keys = keyframes.ToArray();
				tweenScale.style = UITweener.Style.Loop;
				base.StartCoroutine(this.RestLockCoroutine());
			}
			else if (!this.CheckMoneySold())
			{
				Color color = this.CostLabel.color;
				this.CostLabel.color = Color.red;
				TweenColor.Begin(this.CostLabel.gameObject, 0.3f, color);
			}
		}
	}
}
