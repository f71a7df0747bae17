/// <summary>
/// Booster promotion, built from config promo data or set to NONE when the config has none.
/// </summary>
public class Promotion
{
	public enum PromotionType
	{
		NONE,
		PERCENT,
		COUNT
	}

	public string Name;

	public string Description;

	public Promotion.PromotionType PromoType;

	public int PromoValue;

	public Promotion(dataconfig.Shop.InternalType_promo promo)
	{
		if (promo != null)
		{
			this.PromoType = (Promotion.PromotionType)promo.type;
			// int.Parse throws on non-numeric values.
			this.PromoValue = int.Parse(promo.value);
		}
		else
		{
			this.PromoType = Promotion.PromotionType.NONE;
		}
	}
}
