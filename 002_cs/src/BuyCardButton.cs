/*
 * Handles the buy button of a collection board. A click bounces the button, waits, then either
 * shows a gatling popup or starts a purchase through the parent CollectionRoot; SetButtonState
 * hides the price sprites once the item is complete.
 */
using UnityEngine;
using System.Collections;

public class BuyCardButton : MonoBehaviour
{
	public CollectionBoard ItemParent;
	//Visual
	public GameObject BuySprites;
	public GameObject Feedback;
	public UISprite SpritePrism;

	private bool m_completed = false;

	public void ButtonClic()
	{
		GenericTool.TweenBumpBounce(gameObject, 0.15f, 1.0f, 0.9f, true);
		StartCoroutine(ClicBuyCoroutine());
	}

	IEnumerator ClicBuyCoroutine()
	{
		yield return new WaitForSeconds(0.3f);

		// Item "02", when exactly two gatling cards are owned, goes to the simulated gatling popup
		// and never reaches the money check.
		if(ItemParent.Item.ID == "02" && GlobalsVariables.Collection != null && GlobalsVariables.Collection.GetGatlingCardCount() == 2)
		{
			GetComponentInParent<CollectionRoot>().SimulateGatlingPopup(ItemParent);
			yield break;
		}

		if (ItemParent.CheckMoneyAmong())
		{
			GetComponentInParent<CollectionRoot>().PlayShop(ItemParent);
		}
	}

	public void SetButtonState(bool Complete)
	{
		m_completed = Complete;
		BuySprites.SetActive(!Complete);

		if (!Complete)
		{
			// m_completed was already updated above, so GetButtonText reads the new state.
			BuySprites.GetComponentInChildren<UILabel>().text = GetButtonText();
		}

		m_completed = Complete;
	}

	public string GetButtonText()
	{
		return ItemParent.GetButtonText(m_completed);
	}
}
