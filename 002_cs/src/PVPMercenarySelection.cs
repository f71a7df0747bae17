/*
 * Runs a PVP lineup screen where the player moves unlocked soldier and skill cards from two tabbed
 * 3×4 grids into five bottom slots, then hands the chosen list back through a callback. ShowViews
 * is the entry point: it builds the views if InitViews has not run yet, groups the caller's cards
 * by a type string read from config, orders the rows and cards, binds data to grid keys and draws
 * the current tab. Each card GameObject is named by its position, and that name is the shared key
 * across CardsDic, CardsDataDic and CardsStateDic, while selectedCardsNameDic links each bottom
 * slot to the grid card it came from. OnClick routes every tap by the tapped child's name and
 * keeps selectedMercenary and those maps in step. CloseAndSaveData is reached from the close
 * button or handed to the countdown; it rebuilds the list in slot order, invokes the callback and
 * destroys the screen.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using cs;
using dataconfig;

/// <summary>
/// Grid cards are named "soldier{row}_{col}" or "skill{row}_{col}", where the row is the type index
/// and the column is the card index within that type; bottom slots are named "select0" to
/// "select4".
/// </summary>
public class PVPMercenarySelection : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened screen.
    /// </summary>
    public static PVPMercenarySelection Instance;
    private Color BtnPressColor = new Color(0.7f, 1f, 0.2f);
    /// <summary>
    /// Label tint for the tab that is not active; the active tab's label is white.
    /// </summary>
    private Color BtnLbPressColor = new Color(0.78f, 0.78f, 0.78f);
    /// <summary>
    /// Guards InitViews, so ShowViews can build the views itself when it is called before Start.
    /// </summary>
    private bool IsInited = false;
    //是否已经创建过对应tab的按钮
    private bool IsInitSoldier = false;
    private bool IsInitSkill = false;

    /// <summary>
    /// SetCardView records one state per card key in CardsStateDic and shows the matching children.
    /// Empty and DisOpen hide the icon, and Selected turns off the icon collider.
    /// </summary>
    public enum CardState
    {
        Empty = 0,
        Normal = 1,
        //当前选中的
        Selecting = 2,
        //已选中
        Selected = 3,
        //当前选中的选中状态
        Select_Selected = 4,
        //已经拖到下边的
        Deleting = 5,
        //还未开启技能
        DisOpen = 6	
    }

    public enum SoldierType
    {
        Call=0,
        Hurt = 1,
        Assist = 2
    }

    public enum SelectTpye
    {
        Soldier = 0,
        Skill = 1
    }

    /// <summary>
    /// Chosen cards in slot order: IsCardSelected links index j to slot "select"+j. ShowViews makes
    /// this field refer to the caller's list, so every Add, Remove and Clear here changes that same
    /// list object.
    /// </summary>
    private List<CSBattleCard> selectedMercenary;
    public GameObject TransitionHexaParent;
    public GameObject ContainerColorWar;
    public GameObject cardPrefab;
    public GameObject selectcardPrefab;
    public GameObject SoldierBtn;
    public GameObject SkillBtn;
    public GameObject SaveConfigBtn;
    public GameObject CloseBtn;
    public GameObject SoldierPanel;
    public GameObject SkillPanel;
    //加上显示下部分的一屏的格子，包括其中可能拖到的符文和文章
    public GameObject SelectedPanel;

    private SelectTpye CurSelectedType = SelectTpye.Soldier;
    /// <summary>
    /// Key of the grid card last put into Selecting by ShowCardsList, or empty. ShowCardsList and
    /// TryAgaint read it.
    /// </summary>
    private string CurSoldier = String.Empty;

    /// <summary>
    /// Maps a type key to that type's cards. ShowViews sorts the input by descending Id before
    /// grouping, so each list is in descending Id order. soldiersTypeList holds the same keys
    /// sorted by SortByNum, and its index is the grid row.
    /// </summary>
    private Dictionary<string ,List<CSBattleCard>> SoldierCardsListDic;
    private List<string> soldiersTypeList;

    //技能列表
    private Dictionary<string, List<CSBattleCard>> SkillCardsListDic;
    private List<string> skillsTypeList;

    //已经拥有的按钮，以位置为key
    private Dictionary<string, CSBattleCard> CardsDataDic;
    //按钮的所有gameobject，以标志为key,原个preview状态整合进去的拟话，会减轻管理
    private Dictionary<string, GameObject> CardsDic;
    //按钮的当前状态
    private Dictionary<string, CardState> CardsStateDic;
    //已经选中的卡牌对应的位置
    private Dictionary<string, string> selectedCardsNameDic;

    /// <summary>
    /// Row title labels for each tab, filled once by InitCardsList from the panel's call, hurt and
    /// assist children.
    /// </summary>
    private List<UILabel> soldierTitles;
    private List<UILabel> skillTitles;

    //用于创立信息的延时加载以及内部对象
    public GameObject InfoGrid;
    public GameObject InfoItem;
    /// <summary>
    /// Set by ShowViews and invoked with the final list by CloseAndSaveData.
    /// </summary>
    private Action<List<CSBattleCard>> OverFun;
    //时间框
    public UILabel m_lbTime;
    /// <summary>
    /// Countdown created by ShowViews only when its time argument is above zero.
    /// </summary>
    private TimeProgress SelectTime;

    public UILabel infoName;
    public UILabel infoDes;
    public GameObject lifeGo;
    public GameObject typeGo;
    public GameObject defenceGo;
    public GameObject hitGo;
    public GameObject energyGo; 
    List<GameObject> infos;
    public Camera msCamera;
    public List<GameObject> GuideObject;
    public GameObject msMask;
    #region 卡牌信息
    /// <summary>
    /// Created on the first info tap and reused after that.
    /// </summary>
    MerSelectionCardInrfoDialog mInfoDialog = null;
    #endregion

    /// <summary>
    /// Runs each second through InvokeRepeating, which ShowViews starts together with the
    /// countdown.
    /// </summary>
    private void UpdateTime()
    {
        m_lbTime.text = SelectTime.ToStringWithFormat1();
    }

    /// <summary>
    /// Registers the camera, both tab buttons and every GuideObject entry with the guide helper.
    /// msMask is shown only when a guide manager exists.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        if (GuideManage.Instance != null)
        {
            GuideManage.Instance.GuideFinderHelper.MSelectMatchCam = this.msCamera;
            GuideManage.Instance.GuideFinderHelper.MSelectButtons.Add(this.SoldierBtn);
            GuideManage.Instance.GuideFinderHelper.MSelectButtons.Add(this.SkillBtn);
            this.msMask.SetActive(true);
            foreach (GameObject item in GuideObject)
            {
                GuideManage.Instance.GuideFinderHelper.MSelectButtons.Add(item);
            }
        }
        else
        {
            this.msMask.SetActive(false);
        }
    }
	// Use this for initialization
	void Start () {

        // Tab, save and close clicks all go to OnClick. InitViews returns at once here if
        // ShowViews has already run it.
        UIEventListener.Get(SoldierBtn).onClick = OnClick;
        UIEventListener.Get(SkillBtn).onClick = OnClick;
        UIEventListener.Get(SaveConfigBtn).onClick = OnClick;
        UIEventListener.Get(CloseBtn).onClick = OnClick;
        InitViews();
	}

    #region variable destroy
    /// <summary>
    /// Clears every collection and resets IsInited, so a later InitViews call creates fresh
    /// collections.
    /// </summary>
    void Destroy()
    {
        CardsDic.Clear();
        CardsDataDic.Clear();
        CardsStateDic.Clear();
        SoldierCardsListDic.Clear();
        SkillCardsListDic.Clear();
        soldiersTypeList.Clear();
        skillsTypeList.Clear();
        selectedCardsNameDic.Clear();
        soldierTitles.Clear();
        skillTitles.Clear();
        selectedMercenary.Clear();
        infos.Clear();
        IsInited = false;
    }
    #endregion
    #region onclick

    /// <summary>
    /// Every clickable child is routed here and told apart by its GameObject name. For icon,
    /// selected_shader and info taps, the card itself is the tapped child's parent.
    /// </summary>
    private void OnClick(GameObject go)
    {

        string btnName = go.name;
        switch (btnName)
        {
            // A tap on the tab that is already active does nothing.
            case "TabSoldiers":
                {
                    if (CurSelectedType == SelectTpye.Soldier)
                    {
                        return;
                    }
                    AudioController.Play("switch_selection");
                    GotoTab(SelectTpye.Soldier, false);
                }
                break;
            case "TabSkills":
                {
                    if (CurSelectedType == SelectTpye.Skill)
                    {
                        return;
                    }
                    AudioController.Play("switch_selection");
                    GotoTab(SelectTpye.Skill, false);
                }
                break;
            // Broadcasts the guide message first, then builds the result and closes the screen.
            case "CloseButton":
                {
                    Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", "CloseButtonReal");
                    CloseAndSaveData();
                }
                break;
            case "icon":
                {
                    /*
                    * 点击按钮，上屏
                    */
                    GameObject parentParentGO = go.transform.parent.gameObject;
                    // Grid card names contain "soldier" or "skill", and slot names contain
                    // neither, so this test splits grid taps from slot taps.
                    string parentGOName = parentParentGO.name;
                    //卡牌模式优化情况下，因为物体和尺寸都差不多，所以点击的时候需要进行判断是从上面的按过来的还是已经选中的上面选过去的
                    //这里是从上面，也就是除了选择好的部分，两部分内容简直一模一样
                    if (parentGOName.Contains("soldier") ||
                        parentGOName.Contains("skill"))
                    {
                        
                        Messenger.Broadcast<string>("MSG_GUIDE_BUTTON_CLICKED", parentGOName);

                        //寻找第一个可能为空的位置
                        string emptyKey = GetTheFirstEmptyKey();
                        
                        // An empty string means all five slots hold a card.
                        if (emptyKey == string.Empty)
                        {
                            MessageTips.CreateNormalTips("阵容已满，请先下阵1个兵种或技能", null);
                            return;
                        }

                        AudioController.Play("select_pvp_pigments");
                        // The slot may still hold a link left from an earlier card, so the link is
                        // overwritten rather than added twice.
                        if (selectedCardsNameDic.ContainsKey(emptyKey))
                        {
                            selectedCardsNameDic[emptyKey] = parentGOName;
                        }
                        else
                        {
                            selectedCardsNameDic.Add(emptyKey, parentGOName);
                        }
                        CSBattleCard data = CardsDataDic[parentGOName];
                        
                        // A type of 1 appends the card unless its Id is already in
                        // selectedMercenary.
                        DeleteOrAddSelected(1, data);
                        //点击上部卡牌，下边将一个变为选中状态
                        SetCardView(CardsDic[parentGOName], CardState.Selected);
                        // The slot takes the grid card's data in Normal state, and SetCardView
                        // records that state, so GetTheFirstEmptyKey skips this slot from now on.
                        SetCardView(CardsDic[emptyKey], CardState.Normal, false, data);
                    }
                    //这个是从下边的部分点击上去
                    else
                    { 
                        // Slot tap: empty the slot, drop the card and its link, then bring back
                        // the tab that owns the returned grid card.
                        AudioController.Play("unselect_pvp_pigments");
                        SetCardView(parentParentGO, CardState.Empty);
                        // CardsDataDic only holds grid keys, so the slot's link is needed to reach
                        // the card data.
                        string upBtnName = selectedCardsNameDic[parentGOName];
                        //从已选的最精纪删除掉，会重新排序
                        DeleteOrAddSelected(0, CardsDataDic[upBtnName]);
                        //删除选中的牌以向后
                        selectedCardsNameDic.Remove(parentGOName);
                        // The grid card is set to Normal only after GotoTab. The tab redraw paints
                        // cells from CardsStateDic, where this card is still Selected, and would
                        // otherwise cover the change.
                        if (upBtnName.Contains("soldier"))
                        {
                            if (CurSelectedType != SelectTpye.Soldier)
                            {
                                GotoTab(SelectTpye.Soldier, false);
                            }
                        }
                        else if (upBtnName.Contains("skill"))
                        {
                            if (CurSelectedType != SelectTpye.Skill)
                            {
                                GotoTab(SelectTpye.Skill, false);
                            }
                        }
                        SetCardView(CardsDic[upBtnName], CardState.Normal);
                    }
                }
                break;
            // Taps on the add and delete children are accepted but do nothing.
            case "add":
                {
                    break;
                }
            case "delete":
                {
                    break;
                }
            // A Selected grid card has its icon collider off, so the selected_shader overlay
            // receives the tap. This returns the card to Normal and clears the slot that held it.
            case "selected_shader":
                {
                    AudioController.Play("unselect_pvp_pigments");
                    GameObject parentGo = go.transform.parent.gameObject;
                    string parentName = parentGo.name;
                    SetCardView(parentGo, CardState.Normal);
                    DeleteOrAddSelected(0, CardsDataDic[parentName]);
                    // Reverse lookup from the grid key to the slot key. It must run before the
                    // link is removed on the next line.
                    string upBtnName = GetSelectedCardName(parentName);
                    selectedCardsNameDic.Remove(upBtnName);
                    SetCardView(CardsDic[upBtnName], CardState.Empty);
                    break;
                }
            case "info":
                {
                    GameObject parentGo = go.transform.parent.gameObject;
                    string parentName = parentGo.name;
                    //如果是选中状态
                    if (parentName.Contains("select"))
                    {
                        // A slot is swapped for its linked grid key, because card data is stored
                        // only under grid keys.
                        parentName = selectedCardsNameDic[parentName];  
                    }
                    if (mInfoDialog == null)
                    {
                        // OnCreate and SetViews run on every info tap, even when the dialog object
                        // is reused.
                        mInfoDialog = MerSelectionCardInrfoDialog.Create(null, null);
                    }
                    mInfoDialog.OnCreate();
                    mInfoDialog.SetViews(CardsDataDic[parentName]);
                    break;
                }
            default:
                break;
        }
    }

    /// <summary>
    /// 返回最前边的一个空的按钮位置，当不存在为空的按钮，则返回string.Empty
    /// </summary>
    /// <returns></returns>
    private string GetTheFirstEmptyKey()
    {
        string emptyKey = string.Empty;
        // Slots are checked from select0 to select4 by their recorded state. For example, with
        // select0 and select1 filled and select2 Empty, select2 is returned.
        for (int i = 0; i < 5; i++)
        {
            emptyKey = "select" + i;
            if (CardsStateDic.ContainsKey(emptyKey) && CardsStateDic[emptyKey] == CardState.Empty)
            {
                return emptyKey;
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Reverse lookup of the slot key whose linked grid key equals _value. Only select0 to select4
    /// are checked, and an empty string means no slot holds that card.
    /// </summary>
    private string GetSelectedCardName(string _value)
    {
        string key = string.Empty;
        for (int i = 0; i < 5; i++)
        {
            key = "select" + i;
            if (selectedCardsNameDic.ContainsKey(key) && (selectedCardsNameDic[key] == _value))
            {
                return key;
            }
        }
        return string.Empty;
    }
    #endregion

    #region 数据管理
    /// <summary>
    /// A _type of 0 removes the card by Id, and any other value adds it if its Id is absent. The
    /// list is created on demand for an add.
    /// </summary>
    private void DeleteOrAddSelected(byte _type, CSBattleCard card)
    {
        int index = -1;
        if (selectedMercenary != null)
        {
            // The loop does not stop at a match, so index ends on the last entry with that Id.
            for (int i = 0; i < selectedMercenary.Count; i++)
            {
                if (selectedMercenary[i].Id == card.Id)
                {
                    index = i;
                }
            }
        }
        //从已选名单中删除
        if (_type == 0)
        {
            if (index > -1)
            {
                selectedMercenary.RemoveAt(index);
            }
        }
        //增加进已选名单中
        else
        {
            if (index == -1)
            {
                if (selectedMercenary == null)
                {
                    selectedMercenary = new List<CSBattleCard>();
                }
                selectedMercenary.Add(card);
            }
        }
    }
    #endregion

    #region init
    /// <summary>
    /// 设置二级父目录，这就是整体根目录，没有数据，因为数据要在打开页面的时候再赋值也就是ShowViews之后
    /// </summary>
    private void InitViews()
    {
        if (IsInited)
        {
            return;
        }
        // All collections are created before InitSelectedCardView and GotoTab run, because both
        // write into CardsDic and CardsStateDic.
        CardsDataDic = new Dictionary<string, CSBattleCard>();
        SoldierCardsListDic = new Dictionary<string, List<CSBattleCard>>();
        soldiersTypeList = new List<string>();

        SkillCardsListDic = new Dictionary<string, List<CSBattleCard>>();
        skillsTypeList = new List<string>();
        CardsDic = new Dictionary<string, GameObject>();
        CardsStateDic = new Dictionary<string, CardState>();

        selectedMercenary = new List<CSBattleCard>();
        selectedCardsNameDic = new Dictionary<string, string>();

        soldierTitles = new List<UILabel>();
        skillTitles = new List<UILabel>();

        infos = new List<GameObject>();

        //初始化下边部分物体
        InitSelectedCardView();

        InitInfosView();

        // Builds the grid of the current tab only; the other tab's grid is built on its first
        // visit through GotoTab.
        GotoTab(this.CurSelectedType, false);

        IsInited = true;
    }
    #endregion
    #region externel
    /// <summary>
    /// overFun receives the final list, unlockedSolders supplies the cards for the grids, and
    /// selectedMercenary seeds the slots in order. A time above zero starts a countdown; otherwise
    /// the timer label's parent is hidden.
    /// </summary>
    public void ShowViews(Action<List<CSBattleCard>> overFun, List<CSBattleCard> unlockedSolders, List<CSBattleCard> selectedMercenary, int time)
    {
        this.OverFun = overFun;

        if (IsInited == false)
        {
            InitViews();
        }
        // Only the grid data map is reset and states are kept. RefreshDatas sets Normal only for
        // keys it adds, and after this clear that is every key it binds.
        CardsDataDic.Clear();

        this.selectedMercenary = selectedMercenary;

        unlockedSolders = SortListData(unlockedSolders);

        for (int i = 0; i < unlockedSolders.Count; i++)
        {
            // A card with Id 712 is skipped and never grouped or shown.
            if (unlockedSolders[i].Id == 712) continue;
            BattleCardType cardType = unlockedSolders[i].CardType;
            if (cardType == BattleCardType.CARD_SOLDIER)
            {
                // Soldiers are grouped by DesType from their level-1 corps config, and every other
                // card by skillType from its PVP skill info. AddDataToDic drops keys that contain
                // neither "Unit" nor "Skill".
                corpsConfig config = ResBinData.Instance.GetCorpsConfig(unlockedSolders[i].Id, 1);
                AddDataToDic(unlockedSolders[i], config.DesType);
            }
            else
            {
                PvpSkillInfo skillInfo = ResBinData.Instance.GetPvpSkillInfoById(unlockedSolders[i].Id);
                AddDataToDic(unlockedSolders[i], skillInfo.skillType);
            }
        }

        SortTypeListData();

        if (time > 0)
        {
            // CloseAndSaveData is passed to the countdown as its callback, and UpdateTime starts
            // at once and repeats every second.
            SelectTime = TimeProgress.Create(time, time, CloseAndSaveData, false, true);    
            InvokeRepeating("UpdateTime", 0, 1f); 
        }
        else
        {
            m_lbTime.transform.parent.gameObject.SetActive(false);
        }
        // RefreshDatas binds the data and, through IsCardSelected, fills the slot links. This must
        // happen before the slots and the tab are drawn from that state.
        RefreshDatas();

        ShowSelectedCardView();

        // The grid is redrawn with the new data in its stored and selected states, without
        // auto-focusing a card.
        GotoTab(CurSelectedType, false);
    }

    // 每个类型对应的列表进行排序
    void SortTypeListData()
    {
        // Row order is the order of the type keys after this sort, so a type's row follows its
        // numeric suffix and not the order in which its cards arrived.
        soldiersTypeList.Sort(SortByNum);
        skillsTypeList.Sort(SortByNum);
    }

    /// <summary>
    /// Orders type keys by the integer in their last two characters, with nulls first. For example,
    /// keys ending "07" and "12" compare as 7 &lt; 12, which gives -1. A key shorter than two
    /// characters, or not ending in two digits, makes Substring or int.Parse throw.
    /// </summary>
    int SortByNum(string key1, string key2)
    {
        if (key1 == null && key2 == null)
        {
            return 0;
        }
        if (key1 != null && key2 == null)
        {
            return 1;
        }
        if (key1 == null && key2 != null)
        {
            return -1;
        }

        int result = 0;

        int suffix1 = int.Parse(key1.Substring(key1.Length - 2));
        int suffix2 = int.Parse(key2.Substring(key2.Length - 2));

        if (suffix1 > suffix2)
        {
            result = 1;
        }
        else if (suffix1 < suffix2)
        {
            result = -1;
        }

        return result;
    }

    //刷新数据，主要是刷新看得到的按钮的预览数据
    private void RefreshDatas()
    {
        string key = "";

        string skillKey = "";
        // Only 3 types and 4 cards per type fit, with i as the row and type index and j as the
        // column and card index. For example, with two soldier types holding 5 and 2 cards,
        // soldier0_0 to soldier0_3 and soldier1_0 to soldier1_1 get data, while the fifth card and
        // row 2 stay unbound.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                key = "soldier" + i + "_" + j;
                // Testing i against the dictionary count first keeps soldiersTypeList[i] in range.
                if ((i < SoldierCardsListDic.Keys.Count) && (j < SoldierCardsListDic[soldiersTypeList[i]].Count))
                {
                    if (CardsDataDic.ContainsKey(key))
                    {
                        CardsDataDic[key] = SoldierCardsListDic[soldiersTypeList[i]][j];
                    }
                    else
                    {
                        CardsDataDic.Add(key, SoldierCardsListDic[soldiersTypeList[i]][j]);
                        CardsStateDic[key] = CardState.Normal;
                    }
                    // Called for its side effect. If the card's Id is in selectedMercenary, the
                    // slot at that index is linked to this key and the selected entry's Level is
                    // updated.
                    IsCardSelected(key,SoldierCardsListDic[soldiersTypeList[i]][j]);
                }

                
                skillKey = "skill" + i + "_" + j;
                if ((i < SkillCardsListDic.Keys.Count) && (j < SkillCardsListDic[skillsTypeList[i]].Count))
                {
                    if (CardsDataDic.ContainsKey(skillKey))
                    {
                        CardsDataDic[skillKey] = SkillCardsListDic[skillsTypeList[i]][j];
                    }
                    else
                    {
                        CardsDataDic.Add(skillKey, SkillCardsListDic[skillsTypeList[i]][j]);
                        CardsStateDic[skillKey] = CardState.Normal;
                    }
                    IsCardSelected(skillKey,SkillCardsListDic[skillsTypeList[i]][j]);
                } 
            }
        }
    }

    //整理后台数据
    private void AddDataToDic(CSBattleCard data, string _type)
    {
        
        // Keys containing "Unit" go to the soldier tab and keys containing "Skill" to the skill
        // tab; any other key is dropped. A key's first card creates its list and appends the key
        // to the type list.
        if (_type.Contains("Unit"))
        {
            if (SoldierCardsListDic.ContainsKey(_type))
            {
                SoldierCardsListDic[_type].Add(data);
            }
            else
            {
                List<CSBattleCard> newList = new List<CSBattleCard>();
                newList.Add(data);
                SoldierCardsListDic.Add(_type, newList);
                soldiersTypeList.Add(_type);
            }
        }
        else if (_type.Contains("Skill"))
        {
            if (SkillCardsListDic.ContainsKey(_type))
            {
                SkillCardsListDic[_type].Add(data);
            }
            else
            {
                List<CSBattleCard> newList = new List<CSBattleCard>();
                newList.Add(data);
                SkillCardsListDic.Add(_type, newList);
                skillsTypeList.Add(_type);
            }
        }

    }

    /// <summary>
    /// List.Sort works in place, so the caller's list is reordered and the same object is returned.
    /// </summary>
    List<CSBattleCard> SortListData(List<CSBattleCard> orignalData)
    {
        orignalData.Sort(SortCardById);
        return orignalData;
    }

    /// <summary>
    /// Sorts by descending Id, with nulls first. For example, Ids 5 and 9 give 1, so the card with
    /// Id 9 comes before the one with Id 5.
    /// </summary>
    int SortCardById(CSBattleCard card1, CSBattleCard card2)
    {
        if (card1 == null && card2 == null)
        {
            return 0;
        }
        if (card1 != null && card2 == null)
        {
            return 1;
        }
        if (card1 == null && card2 != null)
        {
            return -1;
        }

        int result = 0;

        if (card1.Id > card2.Id)
        {
            result = -1;
        }
        else if (card1.Id < card2.Id)
        {
            result = 1;
        }

        return result;
    }
    #endregion
    #region button clicked


    private void CloseAndSaveData()
    {
        TimeProgress.Destroy(ref SelectTime);

        // The list is rebuilt from the slots rather than kept in click order, because removals
        // shift the later indexes.
        selectedMercenary.Clear();

        string slotName;
        CSBattleCard card;
        for (int i = 0; i < 5; i++)
        {
            slotName = "select" + i;
            if (selectedCardsNameDic.ContainsKey(slotName))
            {
                // IsCardSelected now checks against the list being rebuilt, so a card whose Id was
                // already added from an earlier slot is skipped. The result follows slot order
                // from select0 to select4.
                if(!IsCardSelected(selectedCardsNameDic[slotName], CardsDataDic[selectedCardsNameDic[slotName]]))
                {
                    card = CardsDataDic[selectedCardsNameDic[slotName]];
                    selectedMercenary.Add(card);
                }
            }
        }

        // ShowViews must have run before this point, because it is the only place that sets
        // OverFun.
        OverFun(selectedMercenary);
        
        // The whole screen object is destroyed after the callback returns.
        GameObject.Destroy(gameObject);
    }

    //选择卡的类型，是士兵还是技能
    private void GotoTab(SelectTpye _type, bool autoSelectOne = true)
    {
        // The Label and Selected children of both tab buttons are looked up on every call.
        UILabel soldierWidget = SoldierBtn.transform.FindChild("Label").GetComponent<UILabel>();
        UILabel skillWidget = SkillBtn.transform.FindChild("Label").GetComponent<UILabel>();
        GameObject soldierSelectedGo = SoldierBtn.transform.FindChild("Selected").gameObject;
        GameObject skillSelectedGo = SkillBtn.transform.FindChild("Selected").gameObject;
        if (_type == SelectTpye.Soldier)
        {
            skillWidget.color = BtnLbPressColor;
            soldierWidget.color = Color.white;
            soldierSelectedGo.SetActive(true);
            skillSelectedGo.SetActive(false);
            SoldierPanel.SetActive(true);
            SkillPanel.SetActive(false);
            // A tab's 12 grid cards are created on its first visit only.
            if (IsInitSoldier == false)
            {
                InitCardsList(_type);
                IsInitSoldier = true;
            }
        }
        else if (_type == SelectTpye.Skill)
        {
            soldierWidget.color = BtnLbPressColor;
            skillWidget.color = Color.white;
            skillSelectedGo.SetActive(true);
            soldierSelectedGo.SetActive(false);
            SoldierPanel.SetActive(false);
            SkillPanel.SetActive(true);
            if (IsInitSkill == false)
            {
                InitCardsList(_type);
                IsInitSkill = true;
            }
        }
        //更新列表，包涵标题和列表
        ShowCardsList(_type,autoSelectOne);

        // CurSelectedType is updated after the redraw. OnClick uses it to ignore taps on the
        // active tab and to decide when a returned card needs a tab switch.
        CurSelectedType = _type;

        // Broadcast once the tab has been drawn.
        Messenger.Broadcast("MSG_PVPMATCH_MS_GOTOTAB_END");
    }

    /// <summary>
    /// Redraws the row titles and all 12 cells of one tab from CardsStateDic and CardsDataDic. With
    /// autoSelectOne, the first Normal cell that is not selected becomes Selecting and is kept in
    /// CurSoldier. Every call in this class passes false, so cells are drawn in their stored or
    /// selected state.
    /// </summary>
    private void ShowCardsList(SelectTpye _type, bool autoSelectOne = true)
    {
        //更新所用按钮的状态
        string carName = string.Empty;
        string defaultParentName = _type == SelectTpye.Soldier ? "soldier" : "skill";
        bool IfSelectedOne = false;
        if (_type == SelectTpye.Soldier)
        {
            // Row i shows the localised text of the i-th sorted type key, and rows with no type
            // get an empty title.
            for (int i = 0; i < soldierTitles.Count; i++)
            {
                if (i < soldiersTypeList.Count)
                {
                    soldierTitles[i].text = GameTools.GetText(soldiersTypeList[i]);
                }
                else
                {
                    soldierTitles[i].text = string.Empty;
                }
            }
        }
        //技能标题
        else
        {
            for (int i = 0; i < skillTitles.Count; i++)
            {
                if (i < skillsTypeList.Count)
                {
                    skillTitles[i].text = GameTools.GetText(skillsTypeList[i]);
                }
                else
                {
                    skillTitles[i].text = string.Empty;
                }
            }
        }
        //逻辑略复杂
        //1.1如果是进入当前页面，那么全部变为默认状态
        if (CurSoldier.Length == 0 || !CurSoldier.Contains(defaultParentName))
        {
            //如果之前已经选中了目录之类的卡牌但是切换了，还是要上一个改变状态为默认
            if (CurSoldier.Length > 0)
            {
                // The previously focused card is reset when it belongs to the other tab, because
                // only this tab's cells are redrawn below.
                SetCardView(CardsDic[CurSoldier], CardState.Normal);
            }
        }

        // The order of the && tests matters. A cell that is not Normal, or any cell when
        // autoSelectOne is false, stops before CardsDataDic[carName] is read.
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 4; j++)
            {
                carName = defaultParentName + i + "_" + j;
                //是第一个
                if(CardsStateDic[carName] == CardState.Normal && !IfSelectedOne && autoSelectOne != false && 
                    !IsCardSelected(carName,CardsDataDic[carName]))
                {
                    if (CardsDataDic.ContainsKey(carName))
                    {
                        SetCardView(CardsDic[carName], CardState.Selecting, false, CardsDataDic[carName]);
                    }
                    else
                    {
                        SetCardView(CardsDic[carName], CardState.Selecting);
                    }
                    // Only the first matching cell is focused; IfSelectedOne turns the remaining
                    // cells to the else branch.
                    CurSoldier = carName;
                    IfSelectedOne = true;
                }
                else
                {
                    if (CardsDataDic.ContainsKey(carName))
                    {
                        // A bound cell whose card Id is in selectedMercenary is drawn Selected
                        // whatever its stored state. The IsCardSelected call also relinks its
                        // slot.
                        if (IsCardSelected(carName, CardsDataDic[carName]))
                        {
                            SetCardView(CardsDic[carName], CardState.Selected, false, CardsDataDic[carName]);
                        }
                        else
                        {
                            SetCardView(CardsDic[carName], CardsStateDic[carName], false, CardsDataDic[carName]);
                        }
                    }
                    else
                    {
                        // An unbound cell keeps its stored state and draws without data, which is
                        // DisOpen for a cell that was never bound.
                        SetCardView(CardsDic[carName], CardsStateDic[carName]);
                    }
                }

            }
        }

        //如果刚进来的时候，没有自动设置的时候，需要进行一下符文的修正
        if (!IfSelectedOne)
        {
            if (autoSelectOne)
            {
                // When nothing could be focused and cell 0_0 is already selected, it gets the
                // combined Select_Selected look, which also fills the info panel.
                carName = defaultParentName + 0 + "_" + 0;
                if (CardsDic.ContainsKey(carName) && CardsStateDic[carName] == CardState.Selected)
                {
                    SetCardView(CardsDic[carName], CardState.Select_Selected, false, CardsDataDic[carName]);
                }
            }
            
        }
    }
    #endregion
    #region generate cards in cardslist
    /// <summary>
    /// 创建对应的目录列表，有2个目录，每个目录有12个按钮
    /// </summary>
    private void InitCardsList(SelectTpye _type)
    {
        GameObject root = null;
        string adjustName = String.Empty;
        if (_type == SelectTpye.Soldier)
        {
            // Each tab panel supplies a CardsContent sprite to lay cards on and three labels,
            // call, hurt and assist, which become row titles 0 to 2 in that order.
            root = SoldierPanel.transform.FindChild("CardsContent").gameObject;
            UILabel callLabel = SoldierPanel.transform.Find("call").GetComponent<UILabel>();
            UILabel hurtLabel = SoldierPanel.transform.Find("hurt").GetComponent<UILabel>();
            UILabel assistLabel = SoldierPanel.transform.Find("assist").GetComponent<UILabel>();
            soldierTitles.Add(callLabel);
            soldierTitles.Add(hurtLabel);
            soldierTitles.Add(assistLabel);
            adjustName = "soldier";
        }
        else
        {
            root = SkillPanel.transform.FindChild("CardsContent").gameObject;
            UILabel callLabel = SkillPanel.transform.Find("call").GetComponent<UILabel>();
            UILabel hurtLabel = SkillPanel.transform.Find("hurt").GetComponent<UILabel>();
            UILabel assistLabel = SkillPanel.transform.Find("assist").GetComponent<UILabel>();
            skillTitles.Add(callLabel);
            skillTitles.Add(hurtLabel);
            skillTitles.Add(assistLabel);
            adjustName = "skill";
        }
        int realPanelWidth = root.GetComponent<UISprite>().width;
        int realPanelHeight = root.GetComponent<UISprite>().height;
        // The column step is width/3 and the row step is height/2, even though the grid is 4
        // columns by 3 rows. For example, a 600×400 sprite puts column 3 at x = 600 and row 2 at y
        // = −400.
        float cardWidth =realPanelWidth / 3f;
        float cardHeight =realPanelHeight / 2f;
        GameObject tmpCardGo = null;
        string tmpBtnName = string.Empty;
        //三行
        for (int i = 0; i < 3; i++)
        {
            //四列
            for (int j = 0; j < 4; j++)
            {
                tmpCardGo = CreateOneCard(root.transform);
                tmpCardGo.transform.localPosition = new Vector3(j * cardWidth, -i * cardHeight,0);
                tmpBtnName = adjustName + i + "_" + j;
                tmpCardGo.name = tmpBtnName;
                // Only cell 0_0 of each tab is registered with the guide.
                if (GuideManage.Instance != null)
                {
                    if (adjustName == "soldier" && i == 0 && j == 0)
                    {
                        GuideManage.Instance.GuideFinderHelper.MSelectButtons.Add(tmpCardGo);
                    }
                    if (adjustName == "skill" && i == 0 && j == 0)
                    {
                        GuideManage.Instance.GuideFinderHelper.MSelectButtons.Add(tmpCardGo);
                    }
                }
                // A cell that RefreshDatas has already given a state keeps it; otherwise it starts
                // as DisOpen. The click listeners are attached here, once per card.
                if (CardsStateDic.ContainsKey(tmpBtnName))
                {
                    SetCardView(tmpCardGo, CardsStateDic[tmpBtnName], true);
                }
                else
                {
                    SetCardView(tmpCardGo, CardState.DisOpen, true);
                }
                CardsDic.Add(tmpCardGo.name, tmpCardGo);
            }
        }
    }
    #endregion

    #region exist card data
    /// <summary>
    /// 判断当前这张牌是否已经选择
    /// </summary>
    public bool IsCardSelected(string name,CSBattleCard card)
    {
        
        // Finds the card by Id in selectedMercenary. On a hit at index j, it links slot "select"+j
        // to name unless name is already linked to a slot, copies the card's Level onto the
        // selected entry and returns true. For example, with a selected list of [A, B] and
        // soldier1_2 holding B, select1 is linked to soldier1_2.
        if (selectedMercenary != null && selectedMercenary.Count > 0)
        {
            for (int j = 0; j < selectedMercenary.Count; j++)
            {
                if (selectedMercenary[j].Id == card.Id)
                {
                    string key = "select" + j;
                    if (selectedCardsNameDic.ContainsKey(key) && (!selectedCardsNameDic.ContainsValue(name)))
                    {
                        selectedCardsNameDic[key] = name;
                    }
                    else if (!selectedCardsNameDic.ContainsValue(name))
                    {
                        selectedCardsNameDic.Add(key, name);
                    }
                    
                    selectedMercenary[j].Level = card.Level;
                    return true;
                }
            }
        }
        return false;     
    }
    #endregion
    #region selected cards
    /// <summary>
    /// 整个下面存储的东西一共5个格子
    /// </summary>
    private void InitSelectedCardView()
    {
        // Five slots are placed width/4 apart; for example, an 800-wide panel gives x = 0, 200,
        // 400, 600 and 800. They start Empty with listeners attached and are stored in CardsDic,
        // so CardsDic must exist before this runs.
        int realPanelWidth = this.SelectedPanel.GetComponent<UISprite>().width;
        float cardWidth =realPanelWidth / 4f;

        GameObject cardGo;
        for (int i = 0; i < 4; i++)
        {
            cardGo = CreateOneCard(SelectedPanel.transform, true);
            cardGo.transform.localPosition = new Vector3(i * cardWidth, 0, 0);
            cardGo.name = "select" + i;
            SetCardView(cardGo, CardState.Empty, true);
            CardsDic.Add(cardGo.name, cardGo);
        }

        // Slot 4 is created outside the loop with the same spacing and setup as slots 0 to 3.
        cardGo = CreateOneCard(SelectedPanel.transform, true);
        cardGo.transform.localPosition = new Vector3(4 * cardWidth, 0, 0);
        cardGo.name = "select" + 4;
        SetCardView(cardGo, CardState.Empty, true);
        CardsDic.Add(cardGo.name, cardGo);
    }

    /// <summary>
    /// 在对应的下方的列表上显示对应的名字，
    /// </summary>
    private void ShowSelectedCardView()
    {
        string key = "";
        for (int i = 0; i < 5; i++)
        {
            key = "select" + i;
            // Slot i shows selectedMercenary[i], and slots past the end of the list are Empty, so
            // the caller's first five cards fill the slots in list order.
            if (selectedMercenary != null && (i < selectedMercenary.Count))
            {
                SetCardView(CardsDic[key], CardState.Normal, false, selectedMercenary[i]);
            }
            else
            {
                SetCardView(CardsDic[key], CardState.Empty, false, null);
            }
        }
    }
    #endregion

    #region Common

    #region Card
    /// <summary>
    /// Instantiates the grid prefab, or the slot prefab when IfSelected is true, then activates it
    /// and parents it at unit local scale. The caller sets its position and name.
    /// </summary>
    private GameObject CreateOneCard(Transform parent, bool IfSelected = false)
    {
        GameObject go = null;
        if (!IfSelected)
        {
            go = Instantiate(cardPrefab) as GameObject;
        }
        else
        {
            go = Instantiate(selectcardPrefab) as GameObject;
        }
        go.SetActive(true);
        go.transform.SetParent(parent);

        go.transform.localScale = new Vector3(1, 1, 1);
        return go;
    }

    /// <summary>
    /// Finds the card's children by fixed names, records the new state, updates the icon and level
    /// when data is given, and shows the children for that state. A card that gets no entry in
    /// CardsStateDic here is added with the requested state.
    /// </summary>
    private void SetCardView(GameObject card, CardState _state, bool IsAddListener = false, CSBattleCard data = null)
    {
        
        GameObject add = card.transform.FindChild("add").gameObject;
        GameObject emptyBg = card.transform.FindChild("empty_bg").gameObject;
        GameObject background = card.transform.FindChild("background").gameObject;
        GameObject selectBg = card.transform.FindChild("select_bg").gameObject;
        UISprite icon = card.transform.FindChild("icon").GetComponent<UISprite>();
        GameObject icon_light = card.transform.FindChild("icon_light").gameObject;
        GameObject lvGo = card.transform.FindChild("lv").gameObject;
        UILabel lvLb = lvGo.transform.FindChild("Label").GetComponent<UILabel>();
        GameObject selected_shader = card.transform.FindChild("selected_shader").gameObject;
        GameObject select = card.transform.FindChild("select").gameObject;
        GameObject delete = card.transform.FindChild("delete").gameObject;
        GameObject info = card.transform.FindChild("info").gameObject;

        // The background is tinted with the player's color on every redraw.
        background.GetComponent<UISprite>().color = DataCenter.Instance.player.color;

        // All overlays start hidden, so each state below only turns on what it needs.
        add.SetActive(false);
        emptyBg.SetActive(false);
        selectBg.SetActive(false);
        selected_shader.SetActive(false);
        select.SetActive(false);
        delete.SetActive(false);
        icon_light.SetActive(false);
        info.SetActive(false);

        string btnName = card.name;
        if (!CardsStateDic.ContainsKey(btnName))
        {
            CardsStateDic.Add(btnName, _state);
        }
        else if (CardsStateDic[btnName] == CardState.Select_Selected && _state == CardState.Normal)
        {
            // Asking a Select_Selected card to go Normal leaves it Selected, so losing focus does
            // not clear the selected look.
            CardsStateDic[btnName] = CardState.Selected;
            _state = CardState.Selected;
        }
        else
        {
            CardsStateDic[btnName] = _state;
        }

        // The icon and level change only when data is passed and the state is not Empty. Calls
        // without data keep the previous icon and label.
        if (_state != CardState.Empty && data != null)
        {
            if (data.CardType == BattleCardType.CARD_SOLDIER)
            {
                string thumbName = ResBinData.Instance.GetCorpsConfig(data.Id, 1).thumbName;
                CardsStateDic[card.name] = _state;
                icon.spriteName = thumbName;
                icon.MakePixelPerfect();
            }
            else
            {
                string thumbName = ResBinData.Instance.GetPvpSkillInfoById(data.Id).skillIcon;
                icon.spriteName = thumbName;
                icon.MakePixelPerfect();
            }
            // Slot cards show their icon at 0.8 scale.
            if (btnName.Contains("select"))
            {
                icon.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            }
            lvLb.text = "lv" + data.Level;
        }

        // Only the calls that create a card pass true, so each card's handlers are attached once.
        if (IsAddListener)
        {
            UIEventListener.Get(icon.gameObject).onClick = OnClick;
            UIEventListener.Get(add).onClick = OnClick;
            UIEventListener.Get(selected_shader).onClick = OnClick;
            UIEventListener.Get(delete).onClick = OnClick;
            UIEventListener.Get(info).onClick = OnClick;
        }

        switch (_state)
        {
            case CardState.Empty:
                add.SetActive(true);
                emptyBg.SetActive(true);
                background.SetActive(false);
                icon.gameObject.SetActive(false);
                icon_light.SetActive(false);
                lvGo.SetActive(false);
                break;
            case CardState.Normal:
                background.SetActive(true);
                icon.gameObject.SetActive(true);
                // Normal and Selecting turn the icon collider on and Selected turns it off, so a
                // selected grid card is tapped through selected_shader instead.
                icon.collider.enabled = true;
                icon_light.SetActive(true);
                lvGo.SetActive(true);
                info.SetActive(true);
                break;
            case CardState.Selecting:                
                // Selecting and Select_Selected read CardsDataDic under this card's own key, so
                // they need a bound grid card. Deleting reaches the data through the slot link
                // instead.
                SetInfosView(CardsDataDic[btnName]);
                background.SetActive(true);
                selectBg.SetActive(true);
                icon.gameObject.SetActive(true);
                icon.collider.enabled = true;
                icon_light.SetActive(true);
                lvGo.SetActive(true);
                break;
            case CardState.Selected:
                background.SetActive(true);
                icon.gameObject.SetActive(true);
                icon.collider.enabled = false;
                lvGo.SetActive(true);
                selected_shader.SetActive(true);
                icon_light.SetActive(true);
                select.SetActive(true);
                break;
            case CardState.Deleting:
                SetInfosView(CardsDataDic[selectedCardsNameDic[btnName]]);
                selectBg.SetActive(true);
                background.SetActive(true);
                icon.gameObject.SetActive(true);
                icon_light.SetActive(true);
                lvGo.SetActive(true);
                delete.SetActive(true);
                break;
            case CardState.Select_Selected:
                SetInfosView(CardsDataDic[btnName]);
                selectBg.SetActive(true);
                background.SetActive(true);
                icon.gameObject.SetActive(true);
                icon_light.SetActive(true);
                lvGo.SetActive(true);
                selected_shader.SetActive(true);
                select.SetActive(true);
                break;
            // A grid cell with no card shows only its frame.
            case CardState.DisOpen:
                background.SetActive(false);
                icon.gameObject.SetActive(false);
                lvGo.SetActive(false);
                break;
            default:
                break;
        }
    }

    #endregion
    #region infos
    /// <summary>
    /// Collects the five attribute rows in a fixed order: life, type, defence, hit and energy.
    /// </summary>
    private void InitInfosView()
    {
        infos.Add(lifeGo);
        infos.Add(typeGo);
        infos.Add(defenceGo);
        infos.Add(hitGo);
        infos.Add(energyGo);
    }

    /// <summary>
    /// Writes the name and description from config and passes the attribute id list, with the card
    /// type and Id, to PVPMercenaryInfo.
    /// </summary>
    private void SetInfosView(CSBattleCard data)
    {
        UILabel lifeLb = lifeGo.transform.FindChild("data").GetComponent<UILabel>();
        UILabel typeLb = typeGo.transform.FindChild("data").GetComponent<UILabel>();
        UILabel defenceLb = defenceGo.transform.FindChild("data").GetComponent<UILabel>();
        UILabel hitLb = hitGo.transform.FindChild("data").GetComponent<UILabel>();
        UILabel energyLb = energyGo.transform.FindChild("data").GetComponent<UILabel>();

        // Soldiers use attrs from their level-1 corps config, and skills use attrs_exhibtion from
        // their PVP skill info.
        List<int> shows = new List<int>();
        if (data.CardType == BattleCardType.CARD_SOLDIER)
        {
            corpsConfig config = ResBinData.Instance.GetCorpsConfig(data.Id, 1);
            infoName.text = config.name;
            infoDes.text = config.baseDesc;
            shows = config.attrs;
        }
        else 
        {
            PvpSkillInfo config = ResBinData.Instance.GetPvpSkillInfoById(data.Id);
            infoName.text = config.name;
            infoDes.text = config.description;
            shows = config.attrs_exhibtion;
        }
        // While PVPMercenaryInfo has no instance, TryAgaint retries after a short delay.
        if (PVPMercenaryInfo.Instance != null)
        {
            PVPMercenaryInfo.Instance.ShowList(shows, data.CardType, data.Id);
        }
        else
            StartCoroutine(TryAgaint());

    }

    /// <summary>
    /// After 0.05 s, retries with the card named by CurSoldier rather than the card first passed,
    /// and does nothing if CurSoldier is empty or unbound. Each retry that still finds no instance
    /// starts another one.
    /// </summary>
    IEnumerator TryAgaint()
    {
        yield return new WaitForSeconds(0.05f);
        if (CurSoldier.Length > 0 && CardsDataDic.ContainsKey(CurSoldier))
        {
            SetInfosView(CardsDataDic[CurSoldier]);
        }
    }
    #endregion

    #endregion
}
