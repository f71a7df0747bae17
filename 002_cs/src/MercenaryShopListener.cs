/*
 * On close, re-enables the objects "Root_Front" and "Mercs" through DisabledManager and lets the
 * creation camera update again.
 */
using UnityEngine;

/// <summary>
/// 专门处理Mercenary的Shop逻辑.所以这里只有OnClose的内容
/// </summary>
public class MercenaryShopListener:ShopCurrencyPageListener
{
    public override void OnClose()
    {
        DisabledManager.Instance.EnabledObject("Root_Front");
        DisabledManager.Instance.EnabledObject("Mercs");
        CreationCameraUpdater.DisableCamera = false;

    }
}
