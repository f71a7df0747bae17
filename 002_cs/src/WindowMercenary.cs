/*
 * Shows a chosen mercenary's details and lets the player buy its uncollected parts with diamonds.
 * SetMercInfo fills the labels and a team-tinted, masked texture, then either pulses an already
 * visible window or starts Show to reveal it. TryBuy checks diamonds and opens either a
 * currency-pack popup or a validation window whose Validate runs AcceptBuy. A zero price unlocks
 * at once; otherwise a server unlock request comes first, and UnlockMercenary runs on success.
 * SetMercInfo must run first, because it sets m_item, which the pricing and unlocking methods
 * read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WindowMercenary : MonoBehaviour
{

	public enum State
	{
		None,
		Owned,
		Selected
	}

	public MercenaryInfos MercenaryInfos;
	public UILabel LabelTitle;
	public UILabel LabelDescription;
	public UILabel LabelPrice;
	public UITexture SpriteMercenary;
	public MercenarySelector CurrentSelector;
	public GameObject ButtonBuy;
	public GameObject ButtonValidate;
	public GameObject MercsWindow;
	public ShopValidationWindow ValidationWindow;
	public GameObject SpriteMercenaryAvailable;

	public WindowMercenary.State CurrentState;

	CollectionItem m_item;
	GameObject m_openShopObject;
	bool m_isInitialized;

	void Awake()
	{
		// The panel starts transparent; SetMercInfo treats alpha >= 1 plus m_isInitialized as the
		// window already being shown.
		this.GetComponent<UIPanel>().alpha = 0;
	}

	public void SetMercInfo(MercenarySelector mercSelector, bool available)
	{
		MercenaryInfos = mercSelector.MercenaryInfos;

		// Picking the same selector again only refreshes MercenaryInfos and leaves the labels,
		// texture and price as they are.
		if (CurrentSelector == mercSelector)
		{
			return;
		}

		m_item = CollectionManager.GetCollectionItem(MercenaryInfos.Index);
		SpriteMercenaryAvailable.GetComponent<UISprite>().color = DataCenter.Instance.player.color;


		if (available == true)
		{
			SpriteMercenaryAvailable.SetActive(true);
			ButtonBuy.SetActive(false);
		}
		else
		{
			SpriteMercenaryAvailable.SetActive(false);
			ButtonBuy.SetActive(true);
		}

		TweenScale scale;
		// Already shown: a 0.15 s pulse from 0.975 scale, with curve keys rising to 1.025 and
		// dipping to 0.975 before settling at 1.
		if (this.GetComponent<UIPanel>().alpha >= 1 && m_isInitialized == true)
		{

			this.gameObject.SetActive(true);
			MercsWindow.transform.localScale = Vector3.one * 0.975f;
			scale = TweenScale.Begin(MercsWindow, 0.15f, Vector3.one);
			scale.animationCurve.AddKey(0.6f, 1.025f);
			scale.animationCurve.AddKey(0.9f, 0.975f);
		}
		else
		{
			// First display: the flag is set here, and alpha stays 0 until Show has waited 0.2 s.
			m_isInitialized = true;
			this.gameObject.SetActive(true);	
			StartCoroutine(Show());

		}

		LabelTitle.text = MercenaryInfos.Name;
		LabelDescription.text = MercenaryInfos.Description;

		var textureReferencial = Resources.Load<Texture2D>(MercenaryInfos.UITextureName);
		// The mask uses the same resource name under the "Mask/" folder.
		var textureMask = Resources.Load<Texture2D>("Mask/"+MercenaryInfos.UITextureName);

	

		SpriteMercenary.material.SetColor("_MyColor", GameTools.EnemyColor);		
		SpriteMercenary.material.SetColor("_TheirColor", DataCenter.Instance.player.color );
		SpriteMercenary.material.SetTexture("_MaskTex", textureMask);
		SpriteMercenary.mainTexture = textureReferencial;


		// Turning the widget off and on again makes it pick up the new material values and
		// texture.
		SpriteMercenary.enabled = false;
		SpriteMercenary.enabled = true;


	

		CurrentSelector = mercSelector;
		LabelPrice.text = GetPrice().ToString();
	}

	IEnumerator Show()
	{
		yield return new WaitForSeconds(0.2f);
		MercsWindow.transform.localScale = Vector3.one * 0.75f;
		TweenScale scale = TweenScale.Begin(MercsWindow, 0.15f, Vector3.one);
		scale.animationCurve.AddKey(0.6f, 1.05f);
		scale.animationCurve.AddKey(0.9f, 0.95f);
		this.GetComponent<UIPanel>().alpha = 1;
	}

	public int GetPrice()
	{
		int price = 0;
		// A part adds its price only while its state, keyed as item ID, underscore, part ID, is
		// false. Example: parts priced 10, 20 and 30 with the second collected give 40.
		for (int i = 0; i < m_item.Parts.Count; i++)
		{
			if (GlobalsVariables.Collection.GetPartState(m_item.ID + "_" + m_item.Parts[i].ID) == false)
			{
				price += CollectionBoard.GetPartPrice(m_item.Parts[i]);
			}
		}

		return price;
	}

	public void TryBuy()
	{
		if (CheckMoney() == false)
		{
			return;
		}

		ValidationWindow.gameObject.SetActive(true);
		ValidationWindow.ChangeText(string.Empty, "SCA1");
		ValidationWindow.SetMoneySprite(false);
		ValidationWindow.SetMoneyButton(true);
		ValidationWindow.SetMoneyLabel(GetPrice().ToString());
		// This runs when the player confirms in the validation window.
		ValidationWindow.Validate = AcceptBuy;
		ValidationWindow.Bump();

	}

	void AcceptBuy()
	{
		int price = GetPrice();
		// When every part is already collected, the mercenary is unlocked locally without a server
		// call.
		if (price == 0)
		{
			UnlockMercenary();
		}
		else
		{
			// The window and buy button hide at once; the unlock itself waits for UnlockReceived
			// to report success.
			NetworkWrapper.Instance.UnlockItem(m_item.ID.ToString(), UnlockReceived);
			ValidationWindow.gameObject.SetActive(false);
			ButtonBuy.SetActive(false);
		}
	}


	void UnlockReceived(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
	{
		if (Util.IsNetworkPHPSuccess(connectionState))
		{
			UnlockMercenary();
		}
	}

	void BuyReceived(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
	{
		if (connectionState.Status == HttpServiceJSONCall.ConnectionStateStatus.Error)
		{
			// The reason's string form keeps its JSON quotes, so the comparison includes them.
			string _reason = jsonNode["reason"].ToString();

			if (_reason == "\"PAIDFAILED\"")
			{
				Logger.LogError(" ! PAIDFAILED !");
			}
		}
		else
		{
			UnlockMercenary();
		}
	}

	void UnlockMercenary()
	{

		GlobalsVariables.Collection.UnlockFullItem(m_item);
		foreach (CollectionPart p in m_item.Parts)
		{
			GlobalsVariables.Collection.CollectPart(m_item.ID, p.ID);
		}

		CurrentSelector.Available = true;
		SpriteMercenaryAvailable.SetActive(true);
		GenericTool.TweenBumpBounce(SpriteMercenaryAvailable, 0.15f, 1f, 0.9f, true);
	}

	public bool CheckMoney()
	{
		int price = GetPrice();

		if (DataCenter.Instance.itemData.Diamond < price)
		{
			Logger.Log("uiuiiuii" + Time.frameCount);
			OpenShopPopup();
			return false;
		}

		return true;
	}

	void OpenShopPopup()
	{
		// The popup is named so that DestroyShopPopup can find it with GameObject.Find.
		m_openShopObject = Instantiate(Resources.Load("Shop/OpenShopCurrencyPack")) as GameObject;
		m_openShopObject.name = "OpenShopCurrencyPack";
		m_openShopObject.GetComponent<OpenShopCurencyPage>().Initialise(0, 0, null, false);
		m_openShopObject.GetComponent<OpenShopCurencyPage>().RefuseAction = DestroyShopPopup;
		m_openShopObject.GetComponent<OpenShopCurencyPage>().ValidateAction = OnShopCall;
	}

	public void DestroyShopPopup()
	{
		Destroy(GameObject.Find("Popup"));
		Destroy(GameObject.Find("OpenShopCurrencyPack"));
	}


	public void OnShopCall()
	{
		DisabledManager.Instance.DisableObject("Root_Front");

		m_openShopObject.GetComponent<OpenShopCurencyPage>().OnOpenShop(InitialAction);

		StartCoroutine(DestroyPopupCoroutine());
	}

	IEnumerator DestroyPopupCoroutine()
	{
		// Two end-of-frame waits give OnOpenShop time to act before "Mercs" is disabled and the
		// popups are destroyed.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		DisabledManager.Instance.DisableObject("Mercs");
		DestroyShopPopup();
	}

	void InitialAction(ShopRootUI root)
	{
		// The listener is added only if it is missing, so opening the shop again does not stack
		// duplicates.
		if (root.GetComponent<MercenaryShopListener>() == null)
		{
			root.gameObject.AddComponent<MercenaryShopListener>();
		}
		root.Grey.GetComponent<UISprite>().enabled = true;
		CreationCameraUpdater.DisableCamera = true;
	}

}
