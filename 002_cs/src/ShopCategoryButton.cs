/*
 * A shop tab button. A click tells ShopRootUI to move on, activates the tab's page with its parent
 * panel hidden, and starts that page's ShopGridManager intro, which fades it back in.
 * EnableCategory switches the button off and shows the out-of-stock overlay when the category is
 * unavailable.
 */
using System.Collections;
using UnityEngine;

public class ShopCategoryButton : MonoBehaviour
{
	public ShopRootUI ShopRoot;

	public GameObject PageToShow;

	public ShopInfo.ShopCategory Category;

	public UISprite BG;

	public UILabel Name;

	public UISprite Plate;

	public UISprite Illu;

	public GameObject OOSRoot;

	public GameObject BestPrice;

	private float m_lastTimeClic;

	public void ClickEvent()
	{
		AudioController.Play("Gui_Click_Gen");
		base.StartCoroutine(this.OnPressCoroutine());
	}

	public IEnumerator OnPressCoroutine()
	{
		if (this.ShopRoot != null)
		{
			this.ShopRoot.OnNextPagePressed();
		}
		if (this.PageToShow != null)
		{
			this.PageToShow.SetActive(true);
			this.PageToShow.GetComponentInParent<UIPanel>().alpha = 0f;
			this.PageToShow.GetComponent<ShopGridManager>().PlayAnimation();
		}
		yield return new WaitForSeconds(0.5f);
		yield break;
	}

	public void EnableCategory(bool enable)
	{
		base.collider.enabled = enable;
		this.OOSRoot.SetActive(!enable);
		base.GetComponent<UIButton>().isEnabled = enable;
		this.CheckBestPrice(enable);
	}

	/// <summary>
	/// The badge shows only for an enabled category with at least one booster that carries meta key
	/// 131, which ShopInfo gives every Promotion booster, or that has any promotion type other than
	/// NONE.
	/// </summary>
	private void CheckBestPrice(bool enable)
	{
		if (this.BestPrice == null)
		{
			return;
		}
		bool active = false;
		if (!enable)
		{
			this.BestPrice.SetActive(false);
			return;
		}
		foreach (Booster booster in Framework.GameKernel.Get<ShopInfo>().Boosters)
		{
			if (booster.ShopCategory == this.Category)
			{
				if (booster.metas != null && booster.metas.ContainsKey(131))
				{
					active = true;
				}
				if (booster.Promo.PromoType != Promotion.PromotionType.NONE)
				{
					active = true;
				}
			}
		}
		this.BestPrice.SetActive(active);
	}
}
