/*
 * When the shop closes, buys a retry if the diamond balance covers the "retry" price read in
 * Initialise; otherwise it destroys the persistent "OpenShopCurrencyPack" object and loads
 * "CreationMap".
 */
using UnityEngine;

public class ScoringShopListener : ShopCurrencyPageListener
{
    int m_retryPrice;
	public void Initialise(int moneyToAdd, int XpToAdd, GameStoreDatas gamedata)
    {
        m_retryPrice = ResBinData.Instance.GetSinglePriceByKey("retry").price;
	}
	
	public override void OnClose()
	{
		// 关商店的时候做点什么
        if (DataCenter.Instance.itemData.Diamond >= m_retryPrice)
        {
            NetworkWrapper.Instance.BuyRetry(BuyReceived);
        }
        else
        {
            Destroy(GameObject.Find("OpenShopCurrencyPack"));
            SceneSwitch.StartLoading("CreationMap");
        }
	}
    void BuyReceived(HttpServiceJSONCall.ConnectionState connectionState, SimpleJSON.JSONNode jsonNode)
    {
        // Only a successful reply broadcasts MSG_RETRY_AFTER_BUY; a failed one does nothing here.
        if (Util.IsNetworkPHPSuccess(connectionState))
        {
            Messenger.Broadcast("MSG_RETRY_AFTER_BUY");
        }
    }

    bool IsReloading;
}
