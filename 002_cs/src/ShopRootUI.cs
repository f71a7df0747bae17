/*
 * Runs a shop menu made of pages stacked by depth, with CurrentPageIndex as the current depth.
 * Navigation shows only the pages whose PageDepth matches that depth, toggles the back button and
 * snaps the drag panel back to its origin. Opening the shop plays scale-in tweens on the category
 * grids, and each tween briefly disables the grid's collider. The two dictionaries make sure that
 * overlapping tweens restore the original collider state only once. Closing resets the depth to 0
 * and releases unused assets after a short delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;


using UnityEngine;

using Framework;

/// <summary>
/// A class that keeps track of the shop pages, their depth and their associated asset
/// </summary>
[System.Serializable]
public class ShopPageUI // public only for inspector
{
    /// <summary>
    /// Root object of the page; navigation switches it on or off by comparing PageDepth with
    /// CurrentPageIndex.
    /// </summary>
    public GameObject Item = null;
    /// <summary>
    /// Several pages may share a depth; they are shown and hidden together.
    /// </summary>
    public int PageDepth = 0;	
}


/// <summary>
/// A class that allows the ShopUI to... control the shop :/
/// </summary>
public class ShopRootUI : MonoBehaviour
{
    // Iterates on each type of shop. 
    // Will spawn each page one by one, expand or hide each one and scroll to left or reverse
    public List<ShopPageUI> ShopPages = new List<ShopPageUI>();

    // The current level of depth (0 on root page, negative when going back, positive when adding)
    // kinda quick and dirty but it does the trick. 

    public int CurrentPageIndex = 0;

    /// <summary>
    /// Shown at any depth other than 0.
    /// </summary>
    public GameObject PreviousItem = null; // back button    
    public GameObject QuitButton; // Exit button

    public UIDraggablePanel DragPanel;
    public GameObject DefenseGrid;
    public GameObject CustomGrid;
    public GameObject MercGrid;
    public GameObject BoosterGrid;
    public GameObject TresorGrid;

    public UILabel SoftCurrencyLabel;
    public UILabel HardCurrencyLabel;

    public ShopValidationWindow ValidationWindow;

    public GameObject NavRibbon;
    public GameObject NavRibbonShort;
    public GameObject Grey;

    private string m_apiKey;

    /// <summary>
    /// Collider state saved by the first pending tween on each object and restored once the latest
    /// tween's wait ends.
    /// </summary>
    private Dictionary<GameObject, bool> m_colliderStates = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Per-object counter raised by every tween; only the tween holding the latest value restores
    /// the collider.
    /// </summary>
    private Dictionary<GameObject, int> m_colliderTokens = new Dictionary<GameObject, int>();
    

    /// <summary>
    /// Awake runs before any open call, so ShopInfo data is ready for the booster counts used in
    /// the tweens.
    /// </summary>
    private void Awake() {
        ShopInfo info = Framework.GameKernel.Get<ShopInfo>();

        info.InitData();
    }

    public void OnOpenShop()
    {
        OnOpenShop(true);
    }

    /// <summary>
    /// Navigating back passes false, so the new-item list is kept.
    /// </summary>
    public void OnOpenShop(bool clearlist)
    {
        NavRibbon.SetActive(true);
        NavRibbonShort.SetActive(false);
        AudioController.Play("Gui_Shop_Opening");

        // The quit button, grid colliders and currency labels are set up only once a player
        // exists.
        if (GameTools.Player != null) 
        {
            QuitButton.SetActive(true);

            CustomGrid.collider.enabled = true;
            MercGrid.collider.enabled = true;
            BoosterGrid.collider.enabled = true;
            TresorGrid.collider.enabled = true;

            SoftCurrencyLabel.text = DataCenter.Instance.itemData.Gold.ToString();
            HardCurrencyLabel.text = DataCenter.Instance.itemData.Diamond.ToString();
        }

        // Clears the new-item list only on a real open.
        if (clearlist)
            GetComponent<MenuDisableOtherTask>().ClearNewItemList();

        // Play some expanding tweens

        PlayOpenTween(DefenseGrid, true);
        PlayOpenTween(CustomGrid, true);
        PlayOpenTween(MercGrid, true);
        PlayOpenTween(BoosterGrid, true);
        PlayOpenTween(TresorGrid, true);
    }

    private void PlayOpenTween(GameObject obj, bool allowEnable)
    {
        StartCoroutine(PlayOpenTweenEnumerator(obj, allowEnable));
    }

    /// <summary>
    /// Grows obj from half size to full size over 0.2s after a 0.2s delay. The extra curve keys
    /// overshoot to 1.05 at 56% and dip to 0.98 at 94%. Ignoring the time scale lets the tween run
    /// while the game is paused.
    /// </summary>
    private IEnumerator PlayOpenTweenEnumerator(GameObject obj, bool allowEnable)
    {
        obj.transform.localScale = Vector3.zero;

		Destroy(GetComponent<TweenScale>());
        TweenScale scale = TweenScale.Begin(obj, 0.2f, Vector3.one);
        scale.delay = 0.2f;
        
        scale.from = Vector3.one * 0.5f;
        scale.animationCurve.AddKey(0.56f, 1.05f);
        scale.animationCurve.AddKey(0.94f, 0.98f);

        scale.ignoreTimeScale = true;

        ShopCategoryButton branchButton = obj.GetComponentInChildren<ShopCategoryButton>();
        // Objects without a category button skip the collider guard entirely.
        if (branchButton == null)
            yield break;

        ShopInfo.ShopCategory branchCategory = branchButton.Category;
        bool branchEnable = true;

        // The Vungle category stays enabled whatever its boosters; any other category needs at
        // least one booster.
        if (branchCategory == ShopInfo.ShopCategory.Vungle)
            branchButton.EnableCategory(allowEnable && branchEnable);
        else
            branchButton.EnableCategory(allowEnable && Framework.GameKernel.Get<ShopInfo>().GetBoosterInCategory(branchCategory).Count > 0 && branchEnable);

        // Prevent spam from double call because LDLCN/SDLC    I like this KISS implementation
        bool oldCollider = false;
        int token = 0;
        if (obj.collider != null)
        {
            // Example: call A sets the token to 1 and saves true. Call B, 0.1s later, sets the
            // token to 2 and reads the saved true, not the false that A set. When A wakes, 2≠1, so
            // it does nothing. B then restores true and clears the entry.
            if (!m_colliderStates.ContainsKey(obj))
                m_colliderStates[obj] = obj.collider.enabled;
            oldCollider = m_colliderStates[obj];
            int current;
            m_colliderTokens.TryGetValue(obj, out current);
            token = current + 1;
            m_colliderTokens[obj] = token;
        }

        if (obj.collider != null)
            obj.collider.enabled = false;
        // 0.4s covers the tween's 0.2s delay plus its 0.2s duration.
        yield return new WaitForSeconds(0.4f);
        if (obj.collider != null && m_colliderTokens.ContainsKey(obj) && m_colliderTokens[obj] == token)
        {
            obj.collider.enabled = oldCollider;
            m_colliderStates.Remove(obj);
        }
    }

    public void OnPreviousPressed()
    {
        AudioController.Play("Gui_Shop_GoBack");
        // Example: going from depth 2 to depth 1 shows the depth-1 pages and hides every other
        // page.
        CurrentPageIndex--;

        foreach (ShopPageUI page in ShopPages)
        {
            page.Item.SetActive(page.PageDepth == CurrentPageIndex);
           
        }
        PreviousItem.SetActive(CurrentPageIndex == 0 ? false : true);

        RecenterPanel();
        // Replays the opening tweens without clearing the new-item list.
        OnOpenShop(false);

		StartCoroutine(UnloadAssets());
    }

	/// <summary>
	/// Waits 0.6s, then releases assets that nothing references any more.
	/// </summary>
	IEnumerator UnloadAssets()
	{		
		yield return new WaitForSeconds(0.6f);		
		Resources.UnloadUnusedAssets();
	}

    public void SetSpecificPage(string pageName, bool setPreviousActive)
    {
        foreach (ShopPageUI page in ShopPages)
        {
            // Pages are matched by GameObject name. If several pages match, the last one sets the
            // depth.
            if (page.Item.name == pageName)
            {
                page.Item.SetActive(true);
                ShopGridManager grid = page.Item.GetComponent<ShopGridManager>();
                if (grid != null)
                {
                    // The panel starts fully transparent before the grid animation plays.
                    page.Item.GetComponentInParent<UIPanel>().alpha = 0;
                    grid.PlayAnimation();
                }
                CurrentPageIndex = page.PageDepth;
            }
            else
                page.Item.SetActive(false);
        }
        PreviousItem.SetActive(setPreviousActive);
        RecenterPanel();
    }

    /// <summary>
    /// Hides only the pages at the current depth before raising it; no page at the new depth is
    /// activated here.
    /// </summary>
    public void OnNextPagePressed()
    {
        AudioController.Play("Gui_Shop_ItemSelection");
        // Deactivate all items that are on the current depth
        foreach (ShopPageUI page in ShopPages)
        {
            if (page.PageDepth == CurrentPageIndex)
                page.Item.SetActive(false);
        }
        
        CurrentPageIndex++;
        PreviousItem.SetActive(true);
        RecenterPanel();
    }

    void RecenterPanel()
    {        
        // Stopping the panel first keeps its momentum from moving it after the reset. The clip x
        // and the position x are zeroed together so the content stays aligned with its clipping
        // window.
        DragPanel.StopPanel();

        // Clip
        Vector4 nclip = DragPanel.GetComponent<UIPanel>().clipRange;
        nclip.x = 0;
        DragPanel.GetComponent<UIPanel>().clipRange = nclip;
        // Scrolling
        Vector3 newPosition = DragPanel.transform.localPosition;
        newPosition.x = 0.0f;
        DragPanel.transform.localPosition = newPosition;

    }

    public void OnShopClose()
    {
        if( GetComponent<ShopCurrencyPageListener>() != null)
			GetComponent<ShopCurrencyPageListener>().OnClose();

        AudioController.Play("Gui_Menu_Closing_Gen");
        // Resets the depth to 0 so the next open starts on the root pages.
        CurrentPageIndex = 0;
        foreach (ShopPageUI page in ShopPages)
        {
            page.Item.SetActive(page.PageDepth == CurrentPageIndex);
        }
        PreviousItem.SetActive(false);
        RecenterPanel();

		StartCoroutine(UnloadAssets());
    }

    public void ForceQuit()
    {
        QuitButton.SetActive(true);

		GetComponent<MenuDisableOtherTask>().OnDesactivateShop();
    }

    public void CallForConfirmation(ShopBranchUI shopBranchUI)
    {
        // The window is activated before it is prepared from the branch and bumped.
        ValidationWindow.gameObject.SetActive(true);
        ValidationWindow.PreparFromBranch(shopBranchUI);
        ValidationWindow.Bump();
    }
}
