using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class BuyManager {

	/// <summary>
	/// Created eagerly and never replaced.
	/// </summary>
	private static BuyManager m_instance = new BuyManager();
	public static BuyManager Instance {
		get { return m_instance; }
	}

	public void Buy(List<int> items)
	{
		NetworkWrapper.Instance.Buy(items, BuyReceived);
	}

	/// <summary>
	/// The purse already holds the server's answer, so the shop shows the new balances and checks its
	/// packs' prices again, which also unlocks the grid after a failed purchase.
	/// </summary>
	public void BuyReceived(HttpServiceJSONCall.ConnectionState connectionState, JSONNode jsonNode)
	{
		Messenger.Broadcast("MSG_SHOP_CHECK_PRICES");
	}
}
