/*
 * Shop article record filled from the shop config, holding price, currency, purse amounts,
 * promotion and illustration state; sorted lists of these feed the shop grids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Booster : IComparable<Booster>
{
	public ShopInfo.ShopCategory ShopCategory;

	public int ArticleID;

	public string CostRealID;

	public string subtitle;

	public string Description;

	public ShopInfo.EN_Currency currencyType;

	public int price;

	public string pictureURL;

	public string pngKey;

	public int SoftPurse;

	public int HardPurse;

	public ImageCache ImageLoader;

	public Promotion Promo;

	public List<int> UBItem_upgrade;

	public bool IsOutOfStock;

	public string OutOfStockReason;

	public Texture2D BoosterIllu;

	private DateTime m_pictureUpdateDate;

	public DateTime PictureUpdateDate;

	public Dictionary<int, BoosterMeta> metas;

	public Booster()
	{
		this.UBItem_upgrade = new List<int>();
	}

	/// <summary>
	/// Orders by ArticleID when both are nonzero (3 before 7, since 3 - 7 = -4); otherwise by
	/// currency enum order, then by price.
	/// </summary>
	public int CompareTo(Booster other)
	{
		if (this.ArticleID != 0 && other.ArticleID != 0)
		{
			return this.ArticleID - other.ArticleID;
		}
		if (this.currencyType != other.currencyType)
		{
			return (int)(this.currencyType - other.currencyType);
		}
		return this.price - other.price;
	}
}
