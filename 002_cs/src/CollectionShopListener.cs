/*
 * On close, shows the scene object "FakeTexture" at full alpha and returns from shop to
 * collection. It then removes this listener component.
 */
using UnityEngine;

/// <summary>
/// 从collection回Shop,同时关掉所有打开的界面,回到collection
/// </summary>
public class CollectionShopListener:ShopCurrencyPageListener
{

    public override void OnClose()
    {
        UITexture fake = GameObject.Find("FakeTexture").GetComponent<UITexture>();
        fake.alpha = 1;
        fake.enabled = true;

        LevelCreation.Instance.ShopToCollection();
        GameObject.Destroy(this);
    }
}
