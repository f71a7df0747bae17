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

	public void BuyReceived(HttpServiceJSONCall.ConnectionState connectionState, JSONNode jsonNode)
	{
		// A successful purchase response has no handling here.
		if (Util.IsNetworkPHPSuccess(connectionState))
		{
		}
	}
}
