/*
 * Colors and sizes a shop ribbon and its promotion badges. On its first Update it tints Ribbon and
 * BonusCountToColor with the player color from DataCenter. After that, each frame with non-empty
 * RibbonText sets the ribbon width to the text width plus SizeMargin and re-applies the last
 * promotion.
 */
using UnityEngine;

public class ShopBranchRibbon : MonoBehaviour {
	public GameObject SoftSprite = null;
	public GameObject HardSprite = null;
	public UILabel RibbonText = null;
	public UISprite Ribbon = null;
    public UILabel PromoLabel = null;
    public UISprite BonusCountToColor = null;

	// Promotion count
	public GameObject PromoCountPatch = null;
	public GameObject PromoCountSoft = null;
	public GameObject PromoCountHard = null;
	public UILabel PromoCountText = null;

    public int SizeMargin = 80;
    
    private Promotion m_promotion = null;
	private bool m_softCurrency = false;
	
	bool m_initialise = false;

    // Use this for initialization
    void Initialise () {
        Ribbon.color = DataCenter.Instance.player.color;
        BonusCountToColor.color = DataCenter.Instance.player.color;
        m_initialise = true;
	}
	// Update is called once per frame
	void Update () {
        if (!m_initialise)
            Initialise();
        if (RibbonText.text.Length == 0) return;
        Ribbon.width = RibbonText.width + SizeMargin;
		if(m_promotion != null) {
			SetPromotion(m_promotion, m_softCurrency);
		}
	}

	
	/// <summary>
	/// Stores promo so Update can re-apply it. A percent promotion shows "-value%", and a count
	/// promotion shows "+value" on a patch at x = ribbon width - 25. For example, text width 120
	/// and margin 80 give a ribbon of 200 and a patch at 175.
	/// </summary>
	public void SetPromotion(Promotion promo, bool softCurrency) {
		m_promotion = promo;
		m_softCurrency = softCurrency;
		
		// Currency
		PromoCountSoft.SetActive(softCurrency);
		PromoCountHard.SetActive(!softCurrency);

        if (PromoLabel != null)
        {
            PromoLabel.gameObject.SetActive(promo.PromoType == Promotion.PromotionType.PERCENT);
            if(promo.PromoType == Promotion.PromotionType.PERCENT)
            {
                PromoLabel.text = "-"+promo.PromoValue+"%";
            }
        }

        if (PromoCountPatch != null)
        {
            PromoCountPatch.gameObject.SetActive(promo.PromoType == Promotion.PromotionType.COUNT);
            PromoCountPatch.transform.localPosition = new Vector3(Ribbon.width - 25, 0, 0);

            if (promo.PromoType == Promotion.PromotionType.COUNT)
            {
                PromoCountText.text = "+"+promo.PromoValue;
            }
        }
	}

    /// <summary>
    /// Hides only the percent label; the SetPromotion call that Update repeats each frame shows it
    /// again for a percent promotion.
    /// </summary>
    public void SetPromoDisable()
    {
        PromoLabel.gameObject.SetActive(false);
    }
}
