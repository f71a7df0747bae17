/*
 * Opens and closes two menus that share one Root object: a tech lab tree and a shop. Each can
 * slide its panels in and out with position tweens when PlayTween is set, and each hands control
 * back to the creation map when closed. Opening the tech lab subscribes to an immediate-close
 * message, parks the scrollable grid panel at x 2000 and, with PlayTween, slides it back while
 * focusing on the upgrading node. Both close paths deactivate Root and then clear
 * LevelCreation.MenuActivated after short delays. Separately, a shop message adds item counts to a
 * running per-item total, which ClearNewItemList empties.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using cs;

public class MenuDisableOtherTask : MonoBehaviour
{
    public GameObject TechGrid;
    public GameObject Root;
    public bool PlayTween;

    [HideInInspector]
    public OpenShopButton ShopButton;

    /// <summary>
    /// Filled by path lookups in Start, so Start must have run before OnDesactivateShop; a path
    /// that is not found leaves a null entry, and OnDesactivateShop skips it.
    /// </summary>
    List<GameObject> ReactivateAfterTreeClose;

    /// <summary>
    /// Running count per item; merged by AddNewItemToList and emptied only by ClearNewItemList.
    /// </summary>
    Dictionary<ItemInfos, int> newItemList = new Dictionary<ItemInfos, int>();

    void Awake()
    {
        // Subscribing here and unsubscribing in OnDestroy ties the shop message to this
        // component's lifetime.
        Messenger.AddListener<Dictionary<ItemInfos, int>>("MSG_SHOP_ADDNEWITEM_TOLIST", AddNewItemToList);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener<Dictionary<ItemInfos, int>>("MSG_SHOP_ADDNEWITEM_TOLIST", AddNewItemToList);
    }

    public void Start()
    {
        ReactivateAfterTreeClose = new List<GameObject>();
        ReactivateAfterTreeClose.Add(GameObject.Find("CreationMapRoot/Code"));
        ReactivateAfterTreeClose.Add(GameObject.Find("CreationMapRoot/Root_Gameplay"));
        ReactivateAfterTreeClose.Add(GameObject.Find("CreationMapRoot/Root_Front"));

        if (GameObject.Find("ButtonShop") != null)
        {
            ShopButton = GameObject.Find("ButtonShop").GetComponent<OpenShopButton>();
        }
    }

    public void OnActivateTechLab(TechLabGraphic treeRoot)
    {

        // This subscription is removed by both close paths, OnDesactivateTechLab and
        // DesactivateTechLabImmediately.
        Messenger.AddListener("MSG_TECHTREE_CLOSE_TECHLAB_IMMEDIATLY", DesactivateTechLabImmediately);

        StartCoroutine(ActivationCoroutine(treeRoot));
    }

    IEnumerator ActivationCoroutine(TechLabGraphic treeRoot)
    {
        GameObject target = treeRoot.gameObject;
        if (target != null)
        {
            for (int i = 0; i < target.transform.childCount; i++)
            {
                Transform t = target.transform.GetChild(i);
                t.gameObject.SetActive(true);
            }

            if (treeRoot != null)
            {
                treeRoot.UpdatePlayerInfo();

                // When PlayTween is set, the close button's panel starts 200 above its rest
                // position, and the tween brings it down. Any old tween is removed so it cannot
                // fight the new one.
                GameObject fixUIPanel = treeRoot.CloseButton.transform.parent.gameObject;

                if (PlayTween)
                {
                    fixUIPanel.transform.localPosition += new Vector3(0, 200, 0);
                }

                TweenPosition tweener = fixUIPanel.GetComponent<TweenPosition>();

                if (tweener != null)
                {
                    DestroyImmediate(tweener);
                }
            }
        }

        // The grid's scroll panel is reset to a clip offset of 0 and moved to x 2000, the same
        // point the tween below starts from.
        GameObject dragPanel = TechGrid.GetComponentInParent<UIDraggablePanel>().gameObject;
        Vector4 clipRange = dragPanel.GetComponent<UIPanel>().clipRange;
        dragPanel.GetComponent<UIPanel>().clipRange = new Vector4(0, clipRange.y, clipRange.z, clipRange.w);

        var localPos = dragPanel.transform.localPosition;
        dragPanel.transform.localPosition = new Vector3(2000, localPos.y, localPos.z);

        TechNodeGraphic Graphic = null;

        if (PlayTween)
        {
            GameObject fixUIPanel = treeRoot.CloseButton.transform.parent.gameObject;
            Vector3 fixUIBasePosition = fixUIPanel.transform.localPosition;
            TweenPosition.Begin(fixUIPanel, 0.5f, fixUIBasePosition - new Vector3(0, 200, 0));

            Vector3 to = Vector3.zero;
            Graphic = treeRoot.GetUpgradingGraphic();

            if (Graphic != null)
            {
                // Example: if the upgrading node sits at local x 350, to.x becomes -350, so the
                // panel slides left by 350 and the clip x becomes 350 to keep the visible window
                // in place. At x 150 the node is under 200, so the panel returns to zero.
                Vector3 pos = dragPanel.transform.InverseTransformPoint(Graphic.transform.position);

                if (pos.x >= 200)
                {
                    to.x -= pos.x;
                }
            }

            TweenPosition UITweener = dragPanel.GetComponent<TweenPosition>();
            UITweener.duration = 0.5f;
            UITweener.from = new Vector3(2000, 0, 0);
            UITweener.to = to;
            // Reset puts the tween back at its start, so enabling it replays the slide from 2000
            // instead of resuming an old run.
            UITweener.Reset();
            UITweener.enabled = true;

            dragPanel.GetComponent<UIPanel>().clipRange = new Vector4(-to.x, clipRange.y, clipRange.z, clipRange.w);
        }
        // Centering stays off for 0.5 seconds, the slide's duration, and is turned back on after
        // the wait.
        dragPanel.GetComponent<UIDraggablePanel>().forceItemOnCenter = false;

        yield return new WaitForSeconds(0.5f);

        dragPanel.GetComponent<UIDraggablePanel>().forceItemOnCenter = true;

        if (Graphic != null)
        {
            // After the slide, the upgrading node is clicked as if by the user.
            Graphic.OnSingleClick();
        }
    }

    /// <summary>
    /// userAction only decides whether the closing sound plays; the panel slide-out and
    /// DisablleTechLab run either way.
    /// </summary>
    public void DesactivateTechLab(bool userAction)
    {
        if (userAction)
        {
            AudioController.Play("Gui_TechTree_Closing");
        }
        if (PlayTween)
        {
            GameObject dragPanel = TechGrid.GetComponentInParent<UIDraggablePanel>().gameObject;

            dragPanel.GetComponent<UIDraggablePanel>().StopPanel();

            TweenPosition UITweener = dragPanel.GetComponent<TweenPosition>();
            UITweener.from = dragPanel.transform.localPosition;
            UITweener.to = new Vector3(2000, 0, 0);
            UITweener.Reset();
            UITweener.enabled = true;
            UITweener.duration = 0.5f;
        }

        StartCoroutine(DisablleTechLab());
    }

    public void OnDesactivateTechLab()
    {
        Messenger.RemoveListener("MSG_TECHTREE_CLOSE_TECHLAB_IMMEDIATLY", DesactivateTechLabImmediately);

        DesactivateTechLab(true);
    }

    /// <summary>
    /// Unlike DesactivateTechLab, this closes with no tween or wait: Root is hidden at once and the
    /// menu flag is cleared in the same call.
    /// </summary>
    public void DesactivateTechLabImmediately()
    {
        Messenger.RemoveListener("MSG_TECHTREE_CLOSE_TECHLAB_IMMEDIATLY", DesactivateTechLabImmediately);

        UIDraggablePanel dragPanel = TechGrid.GetComponentInParent<UIDraggablePanel>();
        dragPanel.StopPanel();

        Root.SetActive(false);
        GameObject fixUIPanel = GetComponent<TechLabGraphic>().CloseButton.transform.parent.gameObject;
        var position = fixUIPanel.transform.position;
        fixUIPanel.transform.position = position;

        // Clearing the clip x undoes the offset set while opening.
        Vector4 r = TechGrid.transform.parent.GetComponent<UIPanel>().clipRange;
        r.x = 0;
        TechGrid.transform.parent.GetComponent<UIPanel>().clipRange = r;

        LevelCreation.Instance.UnSetGreyBackGround();

        LevelCreation.MenuActivated = false;
    }

    public void ClearNewItemList()
    {
        newItemList.Clear();
    }

    public void OnDesactivateShop()
    {
        TweenPosition Tween;
        if (PlayTween)
        {
            // The target subtracts the parent's local position so TechGrid ends 1000 to the right
            // in the parent's space. ignoreTimeScale makes the tween run on real time.
            Tween = TweenPosition.Begin(TechGrid, .5f, new Vector3(1000, 0, 0) - TechGrid.transform.parent.localPosition);
            Tween.ignoreTimeScale = true;
        }

        // The creation map objects are reactivated at once, before the delayed shutdown below.
        foreach (GameObject g in ReactivateAfterTreeClose)
        {
            if (g != null)
            {
                g.SetActive(true);
            }
        }

        StartCoroutine(DisableShop());
    }

    /// <summary>
    /// Two 0.1-second waits order the shutdown: first stop the shop loop sounds, close the shop and
    /// show the creation map again, then hide Root; only after the second wait is MenuActivated
    /// cleared.
    /// </summary>
    IEnumerator DisableShop()
    {
        yield return new WaitForSeconds(.1f);

        AudioController.Stop("Gui_Shop_Account_Increment_Lp");
        AudioController.Stop("Gui_Shop_Account_Prisms_Lp");

        GetComponent<ShopRootUI>().OnShopClose();

        if (LevelCreation.Instance != null)
        {
            LevelCreation.Instance.RealCreationMapHidden = false;
        }

        Root.SetActive(false);

        yield return new WaitForSeconds(.1f);

        LevelCreation.MenuActivated = false;
    }

    public void AddNewItemToList(Dictionary<ItemInfos, int> itemToAdd)
    {
        // Example: with {A: 2} stored and {A: 3, B: 1} received, the list becomes {A: 5, B: 1}.
        foreach (KeyValuePair<ItemInfos, int> info in itemToAdd)
        {
            if (newItemList.ContainsKey(info.Key))
            {
                newItemList[info.Key] += info.Value;
            }
            else
            {
                newItemList.Add(info.Key, info.Value);
            }
        }
    }

    IEnumerator DisablleTechLab()
    {
        // Touch input is blocked under the "TechLab" key for the whole close sequence and
        // re-enabled on the last line.
        UICamera.DisableTouch("TechLab");

        GameObject fixUIPanel = GetComponent<TechLabGraphic>().CloseButton.transform.parent.gameObject;
        // The world position is saved before the panel tweens 200 up, and it is put back once Root
        // is hidden. The next opening then starts from the rest position, where
        // ActivationCoroutine adds its 200 offset.
        Vector3 fixUIBasePosition = fixUIPanel.transform.position;
        TweenPosition.Begin(fixUIPanel, 0.5f, fixUIPanel.transform.localPosition + new Vector3(0, 200, 0));

        yield return new WaitForSeconds(0.5f);

        LevelCreation.Instance.UnSetGreyBackGround();

        Root.SetActive(false);

        fixUIPanel.transform.position = fixUIBasePosition;

        Vector4 range = TechGrid.transform.parent.GetComponent<UIPanel>().clipRange;
        range.x = 0;
        TechGrid.transform.parent.GetComponent<UIPanel>().clipRange = range;

        // The extra 0.3 seconds keeps MenuActivated set and touch blocked a little beyond the
        // hide.
        yield return new WaitForSeconds(0.3f);

        LevelCreation.MenuActivated = false;

        UICamera.EnableTouch("TechLab");
    }
}
