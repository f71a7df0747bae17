/*
 * A pile of collectable resource icons over a building, whose size shows how full the building's
 * store is. Tapping it sends a collect request to the server and plays a squash-and-fade animation
 * at the same time. The shared resultCode field links the two: the network callback writes the
 * outcome, and the playAnimation coroutine polls it. On success the object is destroyed. On
 * failure or timeout the icons are restored and the state goes back to None.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cs;

public class BuildingHeap : MonoBehaviour
{
    /// <summary>
    /// Tracks a single collect request. None accepts a tap. Waiting blocks further taps and keeps
    /// playAnimation polling. The last three states choose which ending animation runs.
    /// </summary>
    public enum ResultCode
    {
        None,       //默认状态
        Waiting,    //等待服务器通知
        Success,
        Failed,
        TimeOut,    //访问超时
    }

    public UISprite fullSprite;
    public UISprite[] iconSprite;

    BuildingData _data;
    ResultCode resultCode;

    //设置显示
    public void Show(BuildingData data) 
    {
        _data = data;

        int store = _data.store;
        int maxStore = _data.maxStore;
        int iconLength = iconSprite.Length;
        //计算出显示的图标数
        float iconCount = Mathf.Lerp(1, iconLength, (float)store / (float)maxStore);

        int len = iconSprite.Length;
        for (int i = 0; i < len; i++)
        {
            UISprite icon = iconSprite[i];
            icon.enabled = i < iconCount;

            // Each icon gets the sprite of the first resource with a positive amount, checked in
            // the order gold, stone, steel.
            if (data.gold > 0)
            {
                icon.spriteName = "Money_Looting";
            }
            else if (data.stone > 0)
            {
                icon.spriteName = "stone_looting";
            }
            else if (data.steel > 0)
            {
                // Steel shows one centred icon whose scale grows with the store. A half-full store
                // gives Lerp(1.8, 3.3, 0.5) = 2.55. Every other icon is hidden.
                if (i == 0)
                {
                    //打开钢铁资源背景，设置尺寸
                    icon.spriteName = "steel_currency";
                    icon.MakePixelPerfect();
                    icon.pivot = UIWidget.Pivot.Center;
                    icon.transform.localPosition = new Vector3(0, 80, 0);
                    icon.transform.localScale = Vector3.one * Mathf.Lerp(1.8f, 3.3f, (float)store / (float)maxStore);
                }
                else
                {
                    icon.enabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Reads the player's current total for a currency. Any type not listed falls back to the gold
    /// total.
    /// </summary>
    int GetPlayerCurrencyByType(cs.EnmCurrencyType type)
    {
        switch (type)
        {
            case cs.EnmCurrencyType.GOLD:
                return DataCenter.Instance.itemData.Gold;
            case cs.EnmCurrencyType.STONE:
                return DataCenter.Instance.itemData.Stone;
            case cs.EnmCurrencyType.STEEL:
                return DataCenter.Instance.itemData.Steel;
        }

        return DataCenter.Instance.itemData.Gold;
    }

    void OnClick()
    {
        // Only one collect request can be in flight: taps are ignored until playAnimation resets
        // the state to None.
        if (resultCode != ResultCode.None)
            return;

        // Set before the coroutine starts, so that its polling loop waits for the server response.
        resultCode = ResultCode.Waiting;
        StartCoroutine(playAnimation());

        // Snapshot of the player's total before the request. The callback subtracts it from the
        // total read after the buildings are updated.
        int currency = GetPlayerCurrencyByType(_data.currencyType);

        //向服务器请求数据
        CSCollectReq sReq = new CSCollectReq();
        sReq.BuildingId = _data.id;
        Network.BussicnessServer _mgr = Framework.GameKernel.Get<Network.BussicnessServer>();
        _mgr.SendMsg((uint)cs.EnmCmdID.CS_COLLECT_REQ, sReq, (uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg) =>
        {
            if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
            {
                cs.CSCollectRes sRes = Network.PackCodec.Deserialize<CSCollectRes>(RecvMsg);
                BuildingsManager bldMgr = Framework.GameKernel.Get<BuildingsManager>();
                bldMgr.UpdateBuilding(sRes.Buildings);

                // The gain is computed after UpdateBuilding. For example, gold going from 1000 to
                // 1250 broadcasts 250. A zero or negative difference broadcasts nothing.
                currency = GetPlayerCurrencyByType(_data.currencyType) - currency;
                if (currency > 0)
                {
                    //向场景发送消息，处理飘字提示
                    Messenger.Broadcast<cs.EnmCurrencyType, int>("MSG_COLLECT_GOLD", _data.currencyType, currency);
                }

                resultCode = ResultCode.Success;
            }
            else if (result == EnmStatusCode.ENM_STATUS_CLIENT_TIMEOUT)
            {
                resultCode = ResultCode.TimeOut;
            }
            else
            {
                resultCode = ResultCode.Failed;
            }
        }, string.Empty);
    }

    //播放动画
    IEnumerator playAnimation()
    {
        //播放成功动画
        yield return StartCoroutine(playSuccessAnimation());

        //等待服务器通知缩略图消失
        while (resultCode == ResultCode.Waiting)
        {
            yield return new WaitForSeconds(0.1f);
        }

        // The switch runs after the success animation and after the server answer, whichever comes
        // later. Success removes the pile, while failure and timeout put it back.
        switch (resultCode)
        {
            case ResultCode.Success:
                Destroy(this.gameObject);
                break;
            case ResultCode.Failed:
                {
                    //执行恢复动画
                    yield return StartCoroutine(playRecoverAnimation());
                    //播放失败提示动画
                    yield return StartCoroutine(playFailedAnimation());
                }
                break;
            case ResultCode.TimeOut:
                {
                    //执行恢复动画
                    yield return StartCoroutine(playRecoverAnimation());
                }
                break;
        }

        // Resetting to None lets OnClick accept the next tap.
        resultCode = ResultCode.None;
    }

    //成功动作本身为缩小，请求到服务端函数，发送消息，消息处理函数执行资源的移动
    IEnumerator playSuccessAnimation()
    {
        Vector3 scale = transform.localScale;
        // The object is squashed to 60% height and springs back through the PingPongOnce style
        // over 0.2 seconds.
        scale.y *= 0.6f;
       TweenScale.Begin(gameObject, 0.2f, scale).style = UITweener.Style.PingPongOnce;

        yield return new WaitForSeconds(0.1f);
        int len = iconSprite.Length;
        for (int i = 0; i < len; i++)
        {
            GameObject go = iconSprite[i].gameObject;
           // Each icon rises by i*i*10 units (0, 10, 40, 90 …) while it fades out.
           TweenPosition.Begin(go, 0.3f, go.transform.localPosition + new Vector3(0, i * i * 10, 0));
           TweenAlpha.Begin(go, 0.3f, 0);
        }

        GameObject fullObj = fullSprite.transform.parent.gameObject;
        UIWidget[] widgets = fullObj.GetComponentsInChildren<UIWidget>();
        foreach (var widget in widgets)
        {
           TweenAlpha.Begin(widget.gameObject, 0.3f, 0);
        }

        // This wait outlasts the 0.3 second tweens, so the icons sit at their raised positions
        // before any recovery.
        yield return new WaitForSeconds(0.5f);
    }

    IEnumerator playRecoverAnimation()
    {
        transform.localScale = Vector3.one;

        int len = iconSprite.Length;
        for (int i = 0; i < len; i++)
        {
            GameObject go = iconSprite[i].gameObject;
            // Undoes exactly the i*i*10 offset added by the success animation, which relies on
            // that tween having finished.
            go.transform.localPosition -= new Vector3(0, i * i * 10, 0);
           TweenAlpha.Begin(go, 0, 1);
        }

        GameObject fullObj = fullSprite.transform.parent.gameObject;
        UIWidget[] widgets = fullObj.GetComponentsInChildren<UIWidget>();
        foreach (var widget in widgets)
        {
           TweenAlpha.Begin(widget.gameObject, 0, 1);
        }

       // fullSprite is among the widgets just made opaque, so it is hidden again after that loop.
       TweenAlpha.Begin(fullSprite.gameObject, 0, 0);

        yield return 0;
    }

    //失败提示动作，显示红色的缩略图遮盖，没有移动的情况，播放完成后，执行数据更新
    IEnumerator playFailedAnimation()
    {
        fullSprite.gameObject.SetActive(true);
        // The overlay starts transparent, then pulses to opaque and back over 0.5 seconds.
        fullSprite.alpha = 0;
        //透明度显示会有问题，不应该做动画
       TweenAlpha.Begin(fullSprite.gameObject, 0.5f, 1).style = UITweener.Style.PingPongOnce;

        // Yields only one frame, so the pulse keeps running after playAnimation has returned the
        // state to None.
        yield return 0;
    }

    void OnDestroy()
    {
        _data = null;
    }
}
