/*
 * A shop catalogue service fetched through GameKernel. InitData turns each row of the binary shop
 * table into a Booster, starts preloading its picture into an ImageCache and sorts the list, and
 * later calls do nothing. Grid pages read Boosters to create branches, and the branches take the
 * same ImageCache from GetIlluLoader to fetch their illustrations. Lookups by category and by
 * article id scan that list.
 */
using dataconfig;
using Framework;
using SimpleJSON;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopInfo : IInitializeable
{
	/// <summary>
	/// Table integers are cast straight to this enum and to ShopCategory, so member order is the
	/// stored numbering: None 0, SoftCy 1, HardCy 2, RMB 3, and Defence 0 through None 6.
	/// </summary>
	public enum EN_Currency
	{
		None,
		SoftCy,
		HardCy,
		RMB
	}

	public enum EN_referenceType
	{
		Undefined,
		MacroItem,
		SoftCurrency,
		HardCurrency,
		UnknowCard,
		Special,
		Random_Pack
	}

	public enum ShopCategory
	{
		Defence,
		Promotion,
		Tresor,
		Customise,
		Booster,
		Vungle,
		None
	}

	/// <summary>
	/// The base address for the ImageCache; it must be set before InitData, which is when the cache
	/// is created.
	/// </summary>
	public string ImagesBaseUrl = string.Empty;

	[SerializeField]
	public List<Booster> Boosters = new List<Booster>();

	private ImageCache m_imageCache;

	private bool m_isInitialize;

	public void Initialize()
	{
	}

	public void UnInitialize()
	{
	}

	public void InitData()
	{
		if (this.m_isInitialize)
		{
			return;
		}
		this.m_imageCache = new ImageCache(this.ImagesBaseUrl);
		ShopArray shopArray = ResBinData.Instance.GetShopArray();
		foreach (Shop shop in shopArray.items)
		{
			Booster booster = this.CreateNewBooster(shop);
			if (booster != null)
			{
				// Rows are inserted at the front, and the Sort below then sets the final order by
				// Booster's own comparison.
				this.Boosters.Insert(0, booster);
				this.m_imageCache.PreLoadTexture(booster.pngKey, booster);
			}
		}
		this.Boosters.Sort();
		this.m_isInitialize = true;
	}

	/// <summary>
	/// Enum values are cast without range checks. Among the reference entries, only soft and hard
	/// currency quantities are kept, and a later entry of the same type replaces an earlier one.
	/// Promotion boosters also get meta 131 holding 5, which ShopCategoryButton checks for its
	/// best-price badge.
	/// </summary>
	private Booster CreateNewBooster(Shop singleShop)
	{
		Booster booster = new Booster();
		booster.ArticleID = singleShop.id;
		booster.ShopCategory = (ShopInfo.ShopCategory)singleShop.cateagory;
		booster.CostRealID = singleShop.CostRealId;
		booster.subtitle = singleShop.subtitle;
		booster.Description = singleShop.description;
		booster.currencyType = (ShopInfo.EN_Currency)singleShop.currency;
		booster.price = singleShop.price;
		booster.pngKey = singleShop.PNGKey;
		booster.pictureURL = singleShop.picturesURL;
		booster.Promo = new Promotion(singleShop.promo);
		foreach (Shop.InternalType_reference reference in singleShop.reference)
		{
			switch ((ShopInfo.EN_referenceType)reference.type)
			{
			case ShopInfo.EN_referenceType.SoftCurrency:
				booster.SoftPurse = reference.quantity;
				break;
			case ShopInfo.EN_referenceType.HardCurrency:
				booster.HardPurse = reference.quantity;
				break;
			}
		}
		if (booster.ShopCategory == ShopInfo.ShopCategory.Promotion)
		{
			booster.metas = new Dictionary<int, BoosterMeta>();
			BoosterMeta boosterMeta = new BoosterMeta();
			boosterMeta.metadata.Add(5);
			boosterMeta.ID = 131;
			booster.metas.Add(131, boosterMeta);
		}
		return booster;
	}

	private Booster CreateNewBooster(JSONNode node)
	{
		return null;
	}

	/// <summary>
	/// Returns a new list, empty when nothing matches.
	/// </summary>
	public List<Booster> GetBoosterInCategory(ShopInfo.ShopCategory category)
	{
		List<Booster> categoryBoosters = new List<Booster>();
		if (this.Boosters != null)
		{
			using (List<Booster>.Enumerator enumerator = this.Boosters.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Booster current = enumerator.Current;
					if (current.ShopCategory == category)
					{
						categoryBoosters.Add(current);
					}
				}
			}
		}
		return categoryBoosters;
	}

	/// <summary>
	/// Returns the first booster with that id, or null.
	/// </summary>
	public Booster GetBoosterByArticleID(int shopItemID)
	{
		using (List<Booster>.Enumerator enumerator = this.Boosters.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Booster current = enumerator.Current;
				if (current.ArticleID == shopItemID)
				{
					return current;
				}
			}
		}
		return null;
	}

	public ImageCache GetIlluLoader()
	{
		return this.m_imageCache;
	}

	/// <summary>
	/// Any other name gives None.
	/// </summary>
	private ShopInfo.ShopCategory CategoryFromString(string categoryName)
	{
		switch (categoryName)
		{
		case "Defenses":
			return ShopInfo.ShopCategory.Defence;
		case "Tresor":
			return ShopInfo.ShopCategory.Tresor;
		case "Promotions":
			return ShopInfo.ShopCategory.Promotion;
		}
		return ShopInfo.ShopCategory.None;
	}

	/// <summary>
	/// Any unmatched string gives Undefined.
	/// </summary>
	private ShopInfo.EN_referenceType StrToEnum(string str)
	{
		if (str == "MacroItem")
		{
			return ShopInfo.EN_referenceType.MacroItem;
		}
		if (str == "SoftCurrency")
		{
			return ShopInfo.EN_referenceType.SoftCurrency;
		}
		if (str == "HardCurrency")
		{
			return ShopInfo.EN_referenceType.HardCurrency;
		}
		if (str == "UnkonwCard")
		{
			return ShopInfo.EN_referenceType.UnknowCard;
		}
		if (str == "Special")
		{
			return ShopInfo.EN_referenceType.Special;
		}
		if (!(str == "Random_Pack"))
		{
			return ShopInfo.EN_referenceType.Undefined;
		}
		return ShopInfo.EN_referenceType.Random_Pack;
	}
}
