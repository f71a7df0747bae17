/*
 * Shows a countdown for a limited-time start pack, set up from a booster's metadata once the
 * player exists. The coroutine destroys the view if the booster is absent, reads the active day
 * count, then waits for the player. Update formats the remaining time each frame. At zero, the
 * view fades out and the booster is removed from the shop list.
 */
using System;
using UnityEngine;
using System.Collections;
using Framework;

public class StartPackMacroView : MonoBehaviour
{
	public UILabel Decompte;
	public GameObject Root;

	/// <summary>
	/// Overwritten by the coroutine; Update counts it down.
	/// </summary>
	public float RemainingSeconds = 84265f;
	private const int TIMER_LIMIT_META = 131;
	/// <summary>
	/// Article ID used to look up the start pack booster.
	/// </summary>
	public int ShopItemID = 2001;

	// wait until the remote config is loaded and the start pack is active
	IEnumerator WaitForShopinfo()
	{
		Booster boost = Framework.GameKernel.Get<ShopInfo>().GetBoosterByArticleID(ShopItemID);
		if (boost == null)	// active not active, die.
		{
			Destroy(gameObject);
			yield break;
		}

		int DayAciveTime = 0;

		// The first metadata entry is the number of days the pack stays active.
		BoosterMeta meta = boost.metas[TIMER_LIMIT_META];
		if (meta != null)
		{
			if (meta.metadata.Count > 0)
				DayAciveTime = meta.metadata[0];
		}
		
		// We have to wait for the player not to be null, since the "start pack" needs the Player to be instantiated
		while (GameTools.Player == null)
			yield return new WaitAction(0.1f);

		TimeSpan timespan = TimeSpan.Zero;

        Debug.LogError("GameTools.Player.CreateAccountTime has been deleted ,pls fix this");
		
		// Converts the timespan to seconds, then subtracts it from days × 86400. Example: 2 days
		// gives 172800 minus that value.
		RemainingSeconds = timespan.Days * 3600 * 24 + timespan.Hours * 3600 + timespan.Minutes * 60;

		//Modify 24 hour to DayAciveTime hour
		RemainingSeconds = DayAciveTime * 3600 * 24 - RemainingSeconds;
	}

	void Start()
	{
		Root.SetActive(false);
		StartCoroutine(WaitForShopinfo());
	}

	void Update()
	{
		if (GameTools.Player == null)
			return;

		Root.SetActive(true);
		RemainingSeconds -= Time.deltaTime;

		RemainingSeconds = Mathf.Max (RemainingSeconds, 0);
		// Example: 3725s gives hour 1, minutes 2, seconds 5, shown as "01:02:05".
		int hour = (int)RemainingSeconds / 3600;
		int minutes = ((int)RemainingSeconds - hour * 3600) / 60;
		int seconds = (int)RemainingSeconds - hour * 3600 - minutes * 60;

		string final = hour.ToString("00") + ":" + minutes.ToString("00") + ":" + seconds.ToString("00");

		Decompte.text = final;

		if (Mathf.Abs (RemainingSeconds) < 0.0001f) 
		{
			StartCoroutine(DeletePack());
		}
	}

	public IEnumerator DeletePack()
	{
		TweenAlpha.Begin(this.gameObject, 0.2f, 0);
		yield return new WaitForSeconds(0.2f);

		// Destroy takes effect at the end of the frame, so the booster removal below still runs.
		Destroy(this.gameObject);

		Booster boost = Framework.GameKernel.Get<ShopInfo>().GetBoosterByArticleID(ShopItemID);
		if (boost != null)
			Framework.GameKernel.Get<ShopInfo>().Boosters.Remove(boost);
	}

	public void OnClic()
	{
		GameObject shoproot = GameObject.Find("ShopRoot");

		OpenShopButton button = shoproot.GetComponent<MenuDisableOtherTask>().ShopButton;

		// Set only for this call, then cleared so later opens are not sent to that page.
		button.PageToOpen = "PromoGrid";
		button.TryOpenShop();
		button.PageToOpen = string.Empty;
	}
}
