/*
 * Drives one first-level button of a shop menu. A click first bounces the button and locks the
 * sibling buttons' colliders. It then hides the first menu, shows the second and third menu panels
 * on the shared ShowingMallMgr, and measures their clip widths from the manager's left and right
 * anchors. Finally it fills a grid of MallItem children from the manager's second-level rows whose
 * categoryId equals CategoryId. CategoryType picks the layout: 1 fills one grid with one child per
 * row, and 2 groups rows through the manager, fills a second grid with one child per group, and
 * hands the fill to the manager as a callback taking a defense list. Grid children are pooled:
 * extra ones are hidden, missing ones are instantiated, and none are destroyed, while each fill
 * snaps the grid to a start x and slides it to the left anchor position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using dataconfig;
using Framework;
public class MallBaseType : MonoBehaviour {

    /// <summary>
    /// Reused buffer of the rows whose categoryId matches CategoryId; SetSecondMenu rebuilds it on
    /// each call.
    /// </summary>
    private List<shopSencondCategory> shopSecondCategoryMenu = new List<shopSencondCategory>();

    /// <summary>
    /// Groups built for CategoryType 2. It is a field because SetCombatItemDataTypeTwo reads it
    /// both right away and when the manager calls it back, so it sees the latest grouping.
    /// </summary>
    private List<List<shopSencondCategory>> shopSecondCategoryMenuList = new List<List<shopSencondCategory>>();
    
    public enum ButtonStat
    {
        OnClick,
        OutClick,
    }
    public ButtonStat state;

    /// <summary>
    /// 一级菜单图标
    /// </summary>
    public UISprite MallTypePic;

    /// <summary>
    ///  一级菜单的 显示 名字
    /// </summary>
    public UILabel MallTypeItemName;


    /// <summary>
    /// 该按钮的 唯一 typeName 
    /// </summary>
    public string MallTypeName;

    /// <summary>
    /// 菜单子类别 类型
    /// </summary>
    public int MallTypeChilItemType;

    /// <summary>
    /// 分类  1:一级组合层级  2:二级组合层级（即为防御 层级）
    /// </summary>
    public int CategoryType;


    /// <summary>
    /// 分类Id
    /// </summary>
    public int CategoryId;

    /// <summary>
    /// 新手装备Id
    /// </summary>
    public int SourceID;

    /// <summary>
    /// 新手装备可使用开关  1：使用 其他： 不使用
    /// </summary>
    public int SourceSwitch;

    /// <summary>
    /// Fetched in Start, so Start must run before any handler here. It holds the menus, grids,
    /// prefabs, anchors and the last clicked first-level button, which all buttons share.
    /// </summary>
    private ShowingMallMgr showingMallMgr;

    public void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnClickOneMenu;

        showingMallMgr = GameKernel.Get<ShowingMallMgr>();
    }

    #region NGUI ListerNer and CoRoutine
    /// <summary>
    /// Opens the menu only when the clicked object differs from the one stored on the manager.
    /// Because that slot is shared, clicking A and then A again only bumps and warns, while
    /// clicking B afterwards opens B.
    /// </summary>
    public void OnClickOneMenu(GameObject go)
    {
        if (showingMallMgr.OnClickOb == null||showingMallMgr.OnClickOb!=go)
        {
            AudioController.Play("Gui_Click_Gen");
            
            showingMallMgr.OnClickOb = go;
            // The 0.5 second value is how long WaitRun keeps the sibling colliders disabled before
            // switching menus.
            StartCoroutine(WaitRun(0.5f));
        }
        else if (showingMallMgr.OnClickOb == go)
        {
            StopCoroutine(WaitForSencondTime());
            StartCoroutine(WaitForSencondTime());
        }
    }

    /// <summary>
    /// Bumps this button back to full scale and shows the Shop_error5 text; the single yield ends
    /// the coroutine on the next frame.
    /// </summary>
    private System.Collections.IEnumerator WaitForSencondTime()
    {
        TweenBumpBounce(gameObject, Vector3.one,0.15f,1.0f, 0.9f, true);
        MessageTips.CreateWarningTips(GameTools.GetText("Shop_error5"), null);
        yield return null;
    }

    /// <summary>
    /// Builds a scale tween from zero to targetTarget over tweenTiming. Since from is zero, the
    /// scale is the curve value times the target: with the defaults it starts at full size, dips to
    /// 0.9 at a quarter of the duration, then follows the curve's remaining keys.
    /// </summary>
    public TweenScale TweenBumpBounce(GameObject target, Vector3 targetTarget, float tweenTiming = 0.15f, float initialKey = 1.0f, float mediumKey = 0.9f, bool ignoreTimeScale = true)
    {

        Vector3 targetVector3 = targetTarget;

        TweenScale tween = TweenScale.Begin(target, tweenTiming, targetVector3);
        tween.delay = 0f;
        tween.from = Vector3.zero;
        // Removing the first key before adding one at time 0 lets initialKey take its place
        // instead of sitting beside an old key at the same time.
        tween.animationCurve.RemoveKey(0);
        tween.animationCurve.AddKey(0, initialKey);
        tween.animationCurve.AddKey(0.25f, mediumKey);
        tween.ignoreTimeScale = ignoreTimeScale;
        return tween;
    }

    /// <summary>
    /// Opens this category without the repeat-click check and with no delay; OnClickOb on the
    /// manager is left unchanged.
    /// </summary>
    public void OnClickOneMenuByItemType(GameObject go)
    {
        AudioController.Play("Gui_Click_Gen");

        StartCoroutine(WaitRun(0));
    }

    /// <summary>
    /// Shared open path for both click handlers. The UI steps run only when SourceSwitch is 1, and
    /// they end in GenerateMallItem.
    /// </summary>
    private System.Collections.IEnumerator WaitRun(float time)
    {
        GenericTool.TweenBumpBounce(gameObject,0.15f,1.0f,0.9f,true);
        if (SourceSwitch == 1)
        {
            int totalChildCount = gameObject.transform.parent.childCount;
            // Every child of the parent, this button included, must carry a BoxCollider. Disabling
            // them blocks taps on all first-level buttons until the wait ends.
            for (int i = 0; i < gameObject.transform.parent.childCount; i++)
            {
                gameObject.transform.parent.GetChild(i).GetComponent<BoxCollider>().enabled = false;
            }

            yield return new WaitForSeconds(time);

            for (int i = 0; i < gameObject.transform.parent.childCount; i++)
            {
                gameObject.transform.parent.GetChild(i).GetComponent<BoxCollider>().enabled = true;
            }


            showingMallMgr.FirstShowMenu.SetActive(false);
            showingMallMgr.SecondShowMenu.SetActive(true);
            showingMallMgr.ThridShowMenu.SetActive(true);
            showingMallMgr.TopLabel.text = MallTypeItemName.text;
            UIPanel SecondMenuPanel = showingMallMgr.SecondShowMenu.transform.GetComponent<UIPanel>();

            SpringPanel.Begin(showingMallMgr.SecondShowMenu.gameObject, Vector3.zero, 0);

            // Width is twice the left anchor's distance from the panel origin. For example, an
            // anchor at local x = -320 gives sizeX = 640 and posX = -320.
            float sizeX = Mathf.Abs(SecondMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorLeft.position).x * 2);
            float posX = SecondMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorLeft.position).x;

            float sizeXR = Mathf.Abs(SecondMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorRight.position).x * 2);
            // Unlike posX, posXR is twice the right anchor's local x. An anchor at x = 320 gives
            // 640, which the fills use as the start x of the slide.
            float posXR = SecondMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorRight.position).x * 2;

            showingMallMgr.sizeX = sizeX;
            showingMallMgr.posX = posX;
            showingMallMgr.sizeXR = sizeXR;
            showingMallMgr.posXR = posXR;
            // Clip region centered on the panel origin, sizeX wide and 1000 tall.
            SecondMenuPanel.clipRange = new Vector4(0, 0, sizeX, 1000);



            // Same measurement for the third panel. The results go into the manager's fields
            // ending in 1, which SetCombatItemDataTypeTwo uses.
            UIPanel ThridMenuPanel = showingMallMgr.ThridShowMenu.transform.GetComponent<UIPanel>();

            SpringPanel.Begin(showingMallMgr.ThridShowMenu.gameObject, Vector3.zero, 0);

            float sizeX1 = Mathf.Abs(ThridMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorLeft.position).x * 2);
            float posX1 = ThridMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorLeft.position).x;

            float sizeXR1 = Mathf.Abs(ThridMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorRight.position).x * 2);
            float posXR1 = ThridMenuPanel.transform.InverseTransformPoint(showingMallMgr.AnchorRight.position).x * 2;
            showingMallMgr.sizeX1 = sizeX1;
            showingMallMgr.posX1 = posX1;
            showingMallMgr.sizeXR1 = sizeXR1;
            showingMallMgr.posXR1 = posXR1;

            ThridMenuPanel.clipRange = new Vector4(0, 0, sizeX1, 1000);

            // Must come after the measurements, since the fills read posX, posXR, posX1 and posXR1
            // from the manager.
            GenerateMallItem();
        }
        else
        {
            // When SourceSwitch is not 1, no menu opens: the warning shows and the coroutine only
            // waits out the delay.
            MessageTips.CreateWarningTips(GameTools.GetText("Shop_error5"), null);

            yield return new WaitForSeconds(time);
            
        }
    }


    #endregion

    #region 点解一级  显示 二级 等级 列表信息

    /// <summary>
    /// 二级菜单按钮点击 判断
    /// </summary>
    /// <param name="itemTypeId">Item type identifier.</param>
    /// <param name="ItemId">Item identifier.</param>
    private void ItemTypeSelection(int itemTypeId, int ItemId = 0)
    {
        // Searches whichever grid is active for the child whose parsed defencesubType equals the
        // target id, moves the grid and clicks that child. Nothing happens if neither grid is
        // active or no child matches, and int.Parse throws FormatException on a non-numeric
        // defencesubType.
        GameObject GridItem = null;
		
        if (showingMallMgr.ParentSecondMenuOneGrid.activeSelf)
        {
            GridItem = showingMallMgr.ParentSecondMenuOneGrid;
            int itemCount = GridItem.transform.childCount;
            int ItemIndex = 0;
            for (int ChildNum = 0; ChildNum < itemCount; ChildNum++)
            {
                int defencesubItemTypeId = int.Parse(GridItem.transform.GetChild(ChildNum).GetComponent<MallItem>().defencesubType);
                                
                // In the first grid the target always comes from the item type lookup; the ItemId
                // argument is not used here.
                int defenceSubId = ResBinData.Instance.GetMallItemTypeInfoByID((uint)itemTypeId).itemId;


                if (defenceSubId == defencesubItemTypeId)
                {
                    MallItem ItemForOut = GridItem.transform.GetChild(ChildNum).GetComponent<MallItem>();

                    // Subtracting the child's local x puts that child at the grid origin. For
                    // example, a child at x = 300 moves the grid 300 to the left.
                    GridItem.transform.localPosition -= new Vector3(ItemForOut.transform.localPosition.x, 0, 0);

                    ItemForOut.OnClickSelf(GridItem.transform.GetChild(ChildNum).gameObject);
                    break;
                }
                ItemIndex++;
            }
        }
        else if (showingMallMgr.ParentSecondMenuTwoGrid.activeSelf)
        {
            GridItem = showingMallMgr.ParentSecondMenuTwoGrid;
            int itemCount = GridItem.transform.childCount;
            // Starts at 1 and grows by one per non-matching child, so on a match it equals the
            // child's index plus one.
            int ItemIndex = 1;
            for (int ChildNum = 0; ChildNum < itemCount; ChildNum++)
            {
                int defencesubItemTypeId = int.Parse(GridItem.transform.GetChild(ChildNum).GetComponent<MallItem>().defencesubType);
                
                int defenceSubId = 0;
                if (ItemId == 0)
                {
                    defenceSubId = ResBinData.Instance.GetMallItemTypeInfoByID((uint)itemTypeId).itemId;
                }
                else
                {
                    defenceSubId = ItemId;
                }

                if (defenceSubId == defencesubItemTypeId)
                {
                    MallItem ItemForOut = GridItem.transform.GetChild(ChildNum).GetComponent<MallItem>();

                    // A match at child index 2 or later lands one cellWidth right of the origin.
                    // For example, a child at x = 600 with cells 200 wide moves the grid by -600 +
                    // 200 = -400.
                    if (ItemIndex > 2)
                    {
                        GridItem.transform.localPosition -= new Vector3(ItemForOut.transform.localPosition.x, 0, 0);
                        GridItem.transform.localPosition += new Vector3(GridItem.GetComponent<UIGrid>().cellWidth, 0, 0);
                    }
                    else
                    {
                        GridItem.transform.localPosition -= new Vector3(ItemForOut.transform.localPosition.x, 0, 0);
                    }

                    ItemForOut.OnClickSelf(GridItem.transform.GetChild(ChildNum).gameObject);

                    break;
                }
                ItemIndex++;
            }
        }
    }

    /// <summary>
    /// Delays ItemTypeSelection by s seconds, so the grids can be filled and slid in before an
    /// entry is picked.
    /// </summary>
    public System.Collections.IEnumerator waitSecondItemType(float s, int itemTypeId, int itemId = 0)
    {
        yield return new WaitForSeconds(s);
        ItemTypeSelection(itemTypeId, itemId);
    }

    /// <summary>
    /// 加载二级菜单布局，并适当组成form
    /// </summary>
    public void GenerateMallItem()
    {
        SetSecondMenu();
    }

    /// <summary>
    /// 加载二级菜单内容
    /// </summary>
    private void SetSecondMenu()
    {
        // Cleared first because the list is reused across opens; otherwise rows from earlier
        // categories would remain.
        shopSecondCategoryMenu.Clear();
        
        for (int i = 0; i < showingMallMgr.shopSencondArr.items.Count; i++)
        {
            if (showingMallMgr.shopSencondArr.items[i].categoryId == CategoryId)
            {
                shopSecondCategoryMenu.Add(showingMallMgr.shopSencondArr.items[i]);
            }
        }

        AddSecondMenuItemChild(shopSecondCategoryMenu);
    }

    /// <summary>
    /// Adds the second menu item child.
    /// </summary>
    /// <param name="shopSecondCategoryMenu">Shop second category menu.</param>
    private void AddSecondMenuItemChild(List<shopSencondCategory> shopSecondCategoryMenu)
    {
        // A CategoryType other than 1 or 2 leaves both grids and their children untouched.
        if (CategoryType == 1)//一级菜单组合
        {
            SetShowGrid(1);
            int num = 0;
            num = shopSecondCategoryMenu.Count;

            GenerateInitTypeItem(num, showingMallMgr.ParentSecondMenuOneGrid.transform, showingMallMgr.SecondTypeOnePrefab);
            SetCombatItemDataTypeOne(shopSecondCategoryMenu, showingMallMgr.ParentSecondMenuOneGrid);
        }
        else if (CategoryType == 2)
        {
            SetShowGrid(2);
            int num = 0;

            // The grid gets one child per group returned by the manager, not one per row.
            shopSecondCategoryMenuList = showingMallMgr.ClassifyShopSencondCategory(shopSecondCategoryMenu);
            num = shopSecondCategoryMenuList.Count;

            GenerateInitTypeItem(num, showingMallMgr.ParentSecondMenuTwoGrid.transform, showingMallMgr.SecondTypeSecondPrefab);
            // Filled once now with no defense list, then passed to the manager as a callback
            // taking a List<int>, so it can run a second time for the same open.
            SetCombatItemDataTypeTwo();
            showingMallMgr.CSSGetBuyDenfenceReq(SetCombatItemDataTypeTwo);

        }
    }

    /// <summary>
    /// Shows exactly one grid: 1 selects the first, and any other value selects the second.
    /// </summary>
    private void SetShowGrid(int showNum)
    {
        if (showNum == 1)
        {
            showingMallMgr.ParentSecondMenuOneGrid.SetActive(true);
            showingMallMgr.ParentSecondMenuTwoGrid.SetActive(false);
        }
        else
        {
            showingMallMgr.ParentSecondMenuOneGrid.SetActive(false);
            showingMallMgr.ParentSecondMenuTwoGrid.SetActive(true);
        }
    }

    /// <summary>
    /// 依据二级菜单的数目，实例化相同的实体
    /// </summary>
    /// <param name="num">Number.</param>
    /// <param name="parent">Parent.</param>
    /// <param name="prefabItem">Prefab item.</param>
    private void GenerateInitTypeItem(int num, Transform parent, GameObject prefabItem)
    {
        // Leaves the parent with at least num children, the first num of them active. For example,
        // 5 children and num 3 activates 0 to 2 and hides 3 and 4. With 2 children and num 5, both
        // are activated and Entry_002 to Entry_004 are created.
        int objCount = parent.childCount;

        if (objCount == 0)
        {
            GenerateInitItem(parent, prefabItem, num);
        }
        else if (num < objCount)
        {
            OjCountMoreDirCount(objCount, num, parent);
        }
        else if (num > objCount)
        {
            OjCountlessDirCount(objCount, num, parent, prefabItem);
        }
        else
        {
            RecoveryShowItem(objCount, parent);
        }
    }

    private void GenerateInitItem(Transform Parent, GameObject PrefabItem, int num)
    {
        for (int i = 0; i < num; i++)
        {
            GameObject item = Instantiate(PrefabItem) as GameObject;
            // Three-digit zero padding keeps name order equal to index order for indexes up to
            // 999.
            item.name = "Entry_" + string.Format("{0:000}", i);
            item.transform.parent = Parent.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;

            // Only index 0 of a grid built from empty is registered with the guide helper;
            // children added later by OjCountlessDirCount are not. The camera lookup needs that
            // exact scene path, or GetComponent is called on null.
            if (i == 0)
                if (GuideManage.Instance != null)
            {
                GuideManage.Instance.GuideFinderHelper.MallCam = GameObject.Find("MallSystemDialog(Clone)/UI Root (2D)/Camera").GetComponent<Camera>();
                GuideManage.Instance.GuideFinderHelper.MallButtons.Add(item);
            }
        }
    }

    /// <summary>
    /// obj is the current child count and dir the wanted count; it is reached only when dir is
    /// below obj.
    /// </summary>
    private void OjCountMoreDirCount(int obj, int dir, Transform parent)
    {
        RecoveryShowItem(dir, parent);
        for (int i = 0; i < obj - dir; i++)
        {
            parent.GetChild(i + dir).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Reached only when dir exceeds obj. New children are named from index obj upward, so they
    /// continue the existing numbering.
    /// </summary>
    private void OjCountlessDirCount(int obj, int dir, Transform parent, GameObject prefabItem)
    {
        RecoveryShowItem(obj, parent);
        for (int i = 0; i < dir - obj; i++)
        {
            GameObject item = Instantiate(prefabItem) as GameObject;
            item.name = "Entry_" + string.Format("{0:000}", i + obj);
            item.transform.parent = parent.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Activates the first dir children; dir must not exceed the child count, or GetChild throws.
    /// </summary>
    private void RecoveryShowItem(int dir, Transform parent)
    {
        for (int i = 0; i < dir; i++)
        {
            parent.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Needs at least as many children as rows, which GenerateInitTypeItem provides just before
    /// this call.
    /// </summary>
    private void SetCombatItemDataTypeOne(List<shopSencondCategory> shopSecondCategoryMenu, GameObject parent)
    {
        GameObject item = null;

        GameObject tempFourGrids = showingMallMgr.ParentSecondMenuOneGrid;

        for (int i = 0; i < shopSecondCategoryMenu.Count; i++)
        {
            item = parent.transform.GetChild(i).gameObject;
            initilizeOne(item, shopSecondCategoryMenu[i]);
        }

        // Lays out the active children before the grid is moved.
        parent.GetComponent<UIGrid>().Reposition();

        UIPanel panel = showingMallMgr.SecondShowMenu.transform.GetComponent<UIPanel>();
        panel.transform.localPosition = Vector3.zero;

        //update the show item
        parent.SetActive(false);

        SpringPanel.Begin(showingMallMgr.SecondShowMenu.gameObject, Vector3.zero, 0);
        // A zero-length tween snaps the grid to x = posXR. The next tween then slides it to posX
        // over 0.3 seconds after a 0.1 second delay, both at y = -4.6.
        TweenPosition twoSecond = TweenPosition.Begin(showingMallMgr.ParentSecondMenuOneGrid.gameObject, 0, new Vector3((showingMallMgr.posXR), -4.6f, 0.0f));
        twoSecond.delay = 0;
        parent.SetActive(true);


        TweenPosition tween = TweenPosition.Begin(showingMallMgr.ParentSecondMenuOneGrid.gameObject, 0.3f, new Vector3((showingMallMgr.posX), -4.6f, 0));
        tween.delay = 0.1f;
        // Bound by method name, so renaming OnSetSencondMask breaks this hookup without any
        // compile error.
        tween.onFinished.Add(new EventDelegate(this, "OnSetSencondMask"));
    }

    /// <summary>
    /// Hides the manager's mask sprite once a grid has finished sliding in.
    /// </summary>
    void OnSetSencondMask()
    {
        showingMallMgr.MaskSprite.SetActive(false);
    }

    /// <summary>
    /// Reads the groups from the field rather than a parameter, so the direct call and the
    /// manager's callback with DefenseList fill the same children.
    /// </summary>
    private void SetCombatItemDataTypeTwo(List<int> DefenseList = null)
    {
        GameObject item = null;


        for (int i = 0; i < shopSecondCategoryMenuList.Count; i++)
        {
            item = showingMallMgr.ParentSecondMenuTwoGrid.transform.GetChild(i).gameObject;
            initilizeTwo(item, shopSecondCategoryMenuList[i], DefenseList);
        }

        showingMallMgr.ParentSecondMenuTwoGrid.GetComponent<UIGrid>().Reposition();

        UIPanel panel = showingMallMgr.ThridShowMenu.transform.GetComponent<UIPanel>();
        panel.transform.localPosition = Vector3.zero;
        //update the show item
        SpringPanel.Begin(showingMallMgr.ThridShowMenu.gameObject, Vector3.zero, 0);
        //清除绘图错误
        showingMallMgr.ParentSecondMenuTwoGrid.SetActive(false);
        // Same snap-then-slide as the first grid, using the third panel's positions and y =
        // 143.15.
        TweenPosition twoThrid = TweenPosition.Begin(showingMallMgr.ParentSecondMenuTwoGrid.gameObject, 0.0000f, new Vector3((showingMallMgr.posXR1), 143.15f, 0.0f));
        twoThrid.delay = 0;
        showingMallMgr.ParentSecondMenuTwoGrid.SetActive(true);
        TweenPosition tween1 = TweenPosition.Begin(showingMallMgr.ParentSecondMenuTwoGrid.gameObject, 0.3f, new Vector3((showingMallMgr.posX1), 143.15f, 0));
        tween1.delay = 0.1f;
        // Cleared because this method can run twice for one open and both runs add to the finish
        // list of the tween on the same grid object. Without it the handlers would fire once per
        // earlier run.
        tween1.onFinished.Clear();
        // Both handlers are bound by name and run in the order added: the broadcast first, then
        // the mask is hidden.
        tween1.onFinished.Add(new EventDelegate(this, "PopoutMallDialog"));

        tween1.onFinished.Add(new EventDelegate(this, "OnSetSencondMask"));
    }

    public void PopoutMallDialog()
    {
        // Tells Messenger listeners that the defense grid has finished sliding in.
        Messenger.Broadcast("MSG_MALL_DEFENCE_DIALOG_POPOUT");
    }

    /// <summary>
    /// Copies one row into the child's MallItem, then redraws it through UpdateShowOne.
    /// </summary>
    private void initilizeOne(GameObject item, shopSencondCategory shopSencondItem)
    {
        MallItem itemItem = item.GetComponent<MallItem>();
        itemItem.showingMallMgr = showingMallMgr;
        itemItem.ItemID = shopSencondItem.goodsId;
        itemItem.itemName = shopSencondItem.goodsName;
        itemItem.ItemSprite.spriteName = shopSencondItem.pic;
        itemItem.ItemDescription.text = shopSencondItem.desc;
        itemItem.ItemDescription1.text = shopSencondItem.desc1;
        itemItem.CostNumSave = shopSencondItem.price;
        itemItem.CostType = shopSencondItem.currency; ;

        itemItem.PromoteButtonVipString = shopSencondItem.dropmote;

        // A row counts as the source item only when SourceID is nonzero and equals the row's
        // categoryId; its quantity then comes from measure instead of count.
        if (shopSencondItem.categoryId == SourceID && SourceID != 0)
        {
            itemItem.MallSourceItem = true;

            // Only the first goods entry is read. With no goods, MallItemID and MallNumItem keep
            // whatever the pooled child held before.
            if (shopSencondItem.goods.Count != 0)
            {
                itemItem.MallItemID = shopSencondItem.goods[0].itemTypeId;
                itemItem.MallNumItem = shopSencondItem.goods[0].measure;
            }
        }
        else
        {
            itemItem.MallSourceItem = false;

            if (shopSencondItem.goods.Count != 0)
            {
                itemItem.MallItemID = shopSencondItem.goods[0].itemTypeId;
                itemItem.MallNumItem = shopSencondItem.goods[0].count;
            }
        }

        itemItem.defencesubType = shopSencondItem.defencesubType;
        itemItem.UpdateShowOne();
    }

    /// <summary>
    /// Shows the group entry at index PossessNum, clamped to the last entry when PossessNum equals
    /// the group size. For example, a group of 3 with a count of 1 shows entry 1 and passes 1 and 3
    /// to the defence_num_desc2 format; a count of 3 shows entry 2. The group and that entry's
    /// goods must be non-empty.
    /// </summary>
    private void initilizeTwo(GameObject item, List<shopSencondCategory> shopSencondItem, List<int> DefenseList = null)
    {
        MallItem itemItem = item.GetComponent<MallItem>();

        int PossessNum = itemItem.GetUnlockCount(shopSencondItem, DefenseList);
        itemItem.NumTip.text = string.Format(GameTools.GetText("defence_num_desc2"), PossessNum, shopSencondItem.Count);

        itemItem.showingMallMgr = showingMallMgr;
        itemItem.PossessIndex = PossessNum;
        int ItemIndex = 0;
        ItemIndex = PossessNum;
        if (PossessNum == shopSencondItem.Count)
        {
            ItemIndex = shopSencondItem.Count - 1;
        }

        itemItem.ItemID = shopSencondItem[ItemIndex].goodsId;
        itemItem.itemName = shopSencondItem[ItemIndex].goodsName;
        itemItem.ItemSprite.spriteName = shopSencondItem[ItemIndex].pic;
        itemItem.CostNumSave = shopSencondItem[ItemIndex].price;
        itemItem.CostType = shopSencondItem[ItemIndex].currency; ;
        itemItem.ItemTypeId = shopSencondItem[ItemIndex].goods[0].itemTypeId;
        itemItem.MallItemID = shopSencondItem[ItemIndex].goods[0].itemTypeId;
        itemItem.defencesubType = shopSencondItem[ItemIndex].defencesubType;

        // The whole group is handed to the item, not only the entry shown.
        itemItem.ShopSencondItem = shopSencondItem;

        /*this is the standard to show whether unlock or not*/
        itemItem.UpdateShowSecond();
    }
    #endregion
}
