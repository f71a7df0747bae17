/*
 * Drives a PvP ranking dialog with up to three tabs (points, win percent, win streak). It hides
 * tabs switched off in the rank language table, and on each tab switch it restyles the tabs, sends
 * that tab's list request and fades in the tab's top panel. Server replies arrive in three
 * callbacks, which either show the no-one-ranked panel or pass the response to the tab's
 * PvPRankingListManager. The static Instance, the static Current_list_type, the three
 * PlayerID-keyed caches and data_count_list are shared with that manager, which reads previous
 * ranks from the caches and then refills them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using cs;
using Network;

public class PvPRankingController : UIDialog
{ 
    /// <summary>
    /// Set in Awake. PvPRankingListManager reaches the caches and data_count_list through it, so
    /// Awake must create them before any list loads.
    /// </summary>
    private static PvPRankingController _Instance;

    public static PvPRankingController Instance
    {
        get { return _Instance; }
        set { _Instance = value; }
    }

    /// <summary>
    /// Indexed by ListType value. ToggleTo matches toggles, toggle_planels and the scroll bars by
    /// the same index, so all three must be ordered points, win percent, win streak.
    /// </summary>
    public GameObject[] toggles;                                        //三个toggle
    public GameObject[] toggle_planels;                                 //三个里面的面板
	private List<bool> if_show_states;									//里面的每个值用于代表每个toggle是否需要被显示
	/// <summary>
	/// Captured in Awake from the authored layout, before any toggle is hidden, so
	/// SuitTogglesShowView can pack the visible toggles into the leftmost slots.
	/// </summary>
	private List<Vector3> show_positions;								//里面的每个Vector用来记录每个toggle的本地坐标
	private List<GameObject> show_toggles;


	/// <summary>
	/// Authored width of the line for all three tabs, read once in InitViews before any scaling.
	/// </summary>
	private int					line_width;									//线的长度，用来做线的伸缩。
	
	public List<UISprite>		render_sprites;
	
	private List<GameObject> 	TopTips;	                                    //顶部点数据

    public enum ListType
    {
        POINT_LIST = 0,
        WIN_PERCENT = 1,
        WIN_STREAK = 2,
    }

    /// <summary>
    /// Static, so it outlives a dialog instance, and
    /// PvPRankingListManager.GetRankChangeTypeOfPlayer reads it. OnCreate resets it to POINT_LIST.
    /// </summary>
    public static ListType Current_list_type = ListType.POINT_LIST;     //当前显示的Toggle
       
    public GameObject	CloseButton;
    public GameObject	InfoButton;

    public GameObject	PanelAll;										//总数据面板

    private GameObject	NoOneOnRank;									//无人上榜面板
    private GameObject	Description;									//描述面板
    private GameObject	line;

    private List<GameObject> infos;										//描述按钮
    private List<GameObject> backs;										//描述面板中的返回按钮

    private UILabel NoOneOnRank_lb;
    private UILabel Description_lb;

    private List<UILabel> userRanklbs;

    private List<GameObject> scroll_bars;								//滚动条
	
	
	
	private bool If_Inited;												//控件是否被初始化
	
	/// <summary>
	/// The last loaded list for each tab, keyed by PlayerID. PvPRankingListManager reads these for
	/// each player's previous rank and for the local player's rank, then replaces their contents
	/// with the new load.
	/// </summary>
	public Dictionary<int, PvPPointsInfo> point_data;
    public Dictionary<int, PvPWinPercentInfo> winpercent_data;
    public Dictionary<int, PvPWinStreakInfo> winstreak_data;

    /// <summary>
    /// Indexed by ListType and starts as three zeros in Awake. The reply callbacks and
    /// InitScrollview update it, and closing the description panel reads it to decide whether to
    /// reshow the no-one-ranked panel.
    /// </summary>
    public List<int> data_count_list;                                   //当期显示的数据有多少个

    void Awake()
    {
        _Instance = this;

        point_data      = new Dictionary<int, PvPPointsInfo>();
        winpercent_data = new Dictionary<int, PvPWinPercentInfo>();
        winstreak_data  = new Dictionary<int, PvPWinStreakInfo>();

        data_count_list = new List<int>();
        data_count_list.Add(point_data.Count);
        data_count_list.Add(winpercent_data.Count);
        data_count_list.Add(winstreak_data.Count);


        if_show_states = new List<bool>();
        // int.Parse throws if an entry is not a number. Only the value 1 shows a tab; any other
        // value hides it.
        int if_show_point = int.Parse(ResBinData.Instance.GetRankPvpLanguageByKey("pointInRankCondition"));
        int if_show_percent = int.Parse(ResBinData.Instance.GetRankPvpLanguageByKey("winPercentInRankCondition"));
        int if_show_streak = int.Parse(ResBinData.Instance.GetRankPvpLanguageByKey("winStreakInRankCondition"));
        if_show_states.Add(if_show_point == 1 ? true : false);
        if_show_states.Add(if_show_percent == 1 ? true : false);
        if_show_states.Add(if_show_streak == 1 ? true : false);

        show_positions = new List<Vector3>();
		show_toggles   = new List<GameObject>();
		
		for(int i=0; i<toggles.Length; i++)
        {
			show_positions.Add(toggles[i].transform.localPosition);
		}
		
		TopTips 	= new List<GameObject>();

        infos       = new List<GameObject>();
        backs       = new List<GameObject>();

        userRanklbs  = new List<UILabel>();
        scroll_bars = new List<GameObject>();
    }

    
	// Use this for initialization
    void Start()
    {
        InitViews();
    }

    /// <summary>
    /// Guarded by If_Inited, so it runs once whichever of Start or OnCreate calls it first. It
    /// calls SetActive on NoOneOnRank, which only OnCreate assigns.
    /// </summary>
    private void InitViews()
    {
        if(If_Inited)
        {
            return;
        }

		if(toggles!=null && toggles.Length>0)
        {
			for(int i=0; i<toggles.Length; i++)
            {
			    UIEventListener.Get(toggles[i]).onClick = OnClick;
			}
		}
		
		for(int i=0; i<render_sprites.Count; i++)
        {
            render_sprites[i].color = DataCenter.Instance.player.color;
		}

        UIEventListener.Get(CloseButton).onClick = OnClick;
        Description = PanelAll.transform.FindChild("RankDescript").gameObject;
        Description_lb = PanelAll.transform.FindChild("RankDescript/SpriteLabel/LabelDescript").GetComponent<UILabel>();

        // Fixed at three entries, appended in ListType order so every list built here is indexed
        // by ListType. The scroll bars are looked up under PanelAll's parent, not under PanelAll.
        for (int i = 0; i < 3; i++)
        {
            TopTips.Add(PanelAll.transform.FindChild("Top/TopPart" + i).gameObject);

            infos.Add(PanelAll.transform.FindChild("Top/TopPart" + i + "/RankDescription/info").gameObject);
            backs.Add(PanelAll.transform.FindChild("Top/TopPart" + i + "/RankDescription/back").gameObject);

            scroll_bars.Add(PanelAll.transform.parent.FindChild("Scroll Bar" + i).gameObject);
            
            userRanklbs.Add(PanelAll.transform.FindChild("Top/TopPart" + i + "/SpriteLabel/Label").GetComponent<UILabel>());

            UIEventListener.Get(infos[i]).onClick = OnClick;
            UIEventListener.Get(backs[i]).onClick = OnClick;
            
			TopTips[i].SetActive(false);
		}

        Description.SetActive(false);
        NoOneOnRank.SetActive(false);

        // The line is a sibling of the toggles. Its width is read before SuitTogglesShowView
        // scales it.
        line = toggles[0].transform.parent.FindChild("line").gameObject;
        line_width = line.GetComponent<UISprite>().width;

		SuitTogglesShowView();

        If_Inited = true;
	}
	
    /// <summary>
    /// 顶部点数据
    /// </summary>
	private void ShowTopView(bool ifShowAnimation)
    {
        for (int i = 0; i < 3; i++)
        {
            TopTips[i].SetActive(false);
        }

        if (ifShowAnimation)
        {
            UISprite[]  spList = TopTips[(int)Current_list_type].GetComponentsInChildren<UISprite>();
            UILabel[]   lbList = TopTips[(int)Current_list_type].GetComponentsInChildren<UILabel>();

            TopTips[(int)Current_list_type].SetActive(true);

            for (int i = 0; i < spList.Length; i++)
            {
                spList[i].alpha = 0;
                TweenAlpha.Begin(spList[i].gameObject, 1.0f, 1.0f);
            }

            for (int i = 0; i < lbList.Length; i++)
            {
                lbList[i].alpha = 0;
                TweenAlpha.Begin(lbList[i].gameObject, 1.0f, 1.0f);
            }
        }
    }

	/// <summary>
	/// Example: with states true, false, true, toggle 1 is hidden, toggle 0 stays in slot 0 and
	/// toggle 2 moves to slot 1.
	/// </summary>
	private void SuitTogglesShowView()
    {
		show_toggles.Clear();
        for (int i = 0; i < if_show_states.Count; i++)
        {
		    if(if_show_states[i])
            {
				show_toggles.Add(toggles[i]);
            }
            toggles[i].SetActive(if_show_states[i]);
		}

        for (int i = 0; i < show_toggles.Count; i++)
        {
            show_toggles[i].transform.localPosition = show_positions[i];
		}

		// The multiplication runs before the integer division, so an authored width of 600 with
		// two visible tabs gives 600 * 2 / 3 = 400.
		line.GetComponent<UISprite>().width = line_width * show_toggles.Count / 3;
	}

    /// <summary>
    /// 控件的OnClick
    /// </summary>
    /// <param name="go"></param>
    private void OnClick(GameObject go)
    {
        if(go == null)
        {
            return;
        }

        switch (go.name)
        {
            case "PointRank":
				ToggleTo((int)PvPRankingController.ListType.POINT_LIST);
                break;
            case "WinPercentRank":
                ToggleTo((int)PvPRankingController.ListType.WIN_PERCENT);
                break;
            case "WinStreakRank":
                ToggleTo((int)PvPRankingController.ListType.WIN_STREAK);
                break;

            case "ButtonBack":
                OnClose();
                break;
            case "info":
                OpenOrCloseDescription(go);
                break;
            case "back":
                OpenOrCloseDescription(go, true);
                break;
        }
    }

    //描述信息

    private void OpenOrCloseDescription(GameObject go, bool focus_reset = false)
    {
        if (!focus_reset)
        {
            //open
            toggle_planels[0].transform.parent.gameObject.SetActive(false);
            Description.SetActive(true);
            NoOneOnRank.SetActive(false);

            infos[(int)Current_list_type].SetActive(false);
            backs[(int)Current_list_type].SetActive(true);

            string description = string.Empty;
            if (Current_list_type == ListType.POINT_LIST)
            {
                description = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("pointRankDesc"));
            }
            else if(Current_list_type == ListType.WIN_PERCENT)
            {
                description = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winPercentRankDesc"));

            }
            else
            {
                description = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winStreakRankDesc"));
            }

            Description_lb.text = description;
        }
        else
        {
            //close
            toggle_planels[0].transform.parent.gameObject.SetActive(true);
            if(data_count_list[(int)Current_list_type] == 0)
            {
                NoOneOnRank.SetActive(true);
            }
            Description.SetActive(false);

            infos[(int)Current_list_type].SetActive(true);
            backs[(int)Current_list_type].SetActive(false);
        }
    }


    //无人上榜信息

    private void OpenOrCloseNoOneOnRank(bool if_open)
    {
        if (if_open)
        {
            //open
            toggle_planels[0].transform.parent.gameObject.SetActive(false);
            NoOneOnRank.SetActive(true);
            string description = string.Empty;
            if (Current_list_type == ListType.POINT_LIST)
            {
                description = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("pointOutRankDesc"));
                userRanklbs[0].text = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("pointInRankDesc"));
            }
            else if(Current_list_type == ListType.WIN_PERCENT)
            {
                description = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winPercenttOutRankDesc"));
                userRanklbs[1].text = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winPercentInRankDesc"));
            }
            else
            {
                description = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winStreakOutRankDesc"));
                userRanklbs[2].text = GameTools.GetText(ResBinData.Instance.GetRankPvpLanguageByKey("winStreakInRankDesc"));
            }

            NoOneOnRank_lb.text = description;
            OpenOrCloseDescription(InfoButton, true);
        }
        else
        {
            //everthing is ok
            toggle_planels[0].transform.parent.gameObject.SetActive(true);
            NoOneOnRank.SetActive(false);
            OpenOrCloseDescription(InfoButton, true);
        }
    }

    /// <summary>
    /// 三个roggle的切换
    /// </summary>
    /// <param name="order_tab"></param>
    /// <param name="ifRefreshData">是否加载数据</param>
    private void ToggleTo(int order_tab, bool ifRefreshData = true)
    {
		Current_list_type = (ListType)order_tab;

        for (int i = 0; i < toggles.Length; i++)
        {
            if (i == order_tab)
            {
                toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().depth = 1007;
                toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().color = new Color(255, 255, 255);
                toggles[i].transform.FindChild("Background/Label").GetComponent<UILabel>().color = new Color(255, 255, 255);
                toggles[i].transform.FindChild("BorderIcon/Hexa_BG").GetComponent<UISprite>().depth = 1006;
                toggles[i].transform.FindChild("BorderIcon").GetComponent<UISprite>().depth = 1005;
                toggles[i].transform.FindChild("Background").GetComponent<UISprite>().depth = 1004;
                toggles[i].transform.FindChild("Thumbnail").GetComponent<UISprite>().depth = 1003;
                toggles[i].transform.FindChild("Thumbnail/outline_BG").GetComponent<UISprite>().depth = 1002;

                scroll_bars[i].SetActive(true);
                // With ifRefreshData false, the selected panel is not activated but every other
                // panel is still hidden; StartGetData relies on this for its first pass.
                if (ifRefreshData)
                {
                    toggle_planels[i].SetActive(true);
                }
            }
            else
            {
                toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().depth = 97;
                toggles[i].transform.FindChild("BorderIcon/Icon").GetComponent<UISprite>().color = new Color(203, 203, 203);
                toggles[i].transform.FindChild("Background/Label").GetComponent<UILabel>().color = new Color(203, 203, 203);
                toggles[i].transform.FindChild("BorderIcon/Hexa_BG").GetComponent<UISprite>().depth = 96;
                toggles[i].transform.FindChild("BorderIcon").GetComponent<UISprite>().depth = 95;
                toggles[i].transform.FindChild("Background").GetComponent<UISprite>().depth = 94;
                toggles[i].transform.FindChild("Thumbnail").GetComponent<UISprite>().depth = 93;
                toggles[i].transform.FindChild("Thumbnail/outline_BG").GetComponent<UISprite>().depth = 92;

                toggle_planels[i].SetActive(false);
                scroll_bars[i].SetActive(false);
            }
        }

        if (ifRefreshData)
        {
            RefreshData();
        }

        ShowTopView(ifRefreshData);
    }
    
   
    /// <summary>
    /// Returns null when the root or its camera node is missing. An existing PvPRankingDialog child
    /// is reused. Otherwise the prefab is instantiated under the camera and renamed, so the next
    /// call finds it.
    /// </summary>
    public static PvPRankingController Create()
    {
        GameObject goRoot = GameObject.Find("PVPMatchPlayerRoot(Clone)");

        if (goRoot == null)
        {
            return null;
        }

        Transform actionPanel = goRoot.transform.FindChild("UI Root (2D)/Camera");

        if (actionPanel == null)
        {
            return null;
        }

        Transform existingDialog = actionPanel.FindChild("PvPRankingDialog");

        if (existingDialog != null)
        {
            return existingDialog.GetComponent<PvPRankingController>();
        }

        GameObject prefab = Resources.Load("Prefab/Dialog/PvPRankingDialog") as GameObject;

        GameObject node = GameObject.Instantiate(prefab) as GameObject;
        node.transform.SetParent(actionPanel);
        node.transform.name = "PvPRankingDialog";
        return node.GetComponent<PvPRankingController>();
    }

    public override void OnCreate()
    {
        // Assigned here, before InitViews, because InitViews uses NoOneOnRank.
        NoOneOnRank = PanelAll.transform.FindChild("RankNotPeople").gameObject;
        NoOneOnRank_lb = PanelAll.transform.FindChild("RankNotPeople/LabelDescript").GetComponent<UILabel>();
        NoOneOnRank.SetActive(false);

        if(NoOneOnRank != null && NoOneOnRank.activeSelf)
        {
            UISprite  nos_Sp = NoOneOnRank.transform.FindChild("Sprite").GetComponent<UISprite>();
            nos_Sp.alpha = 0.0f;
            TweenAlpha.Begin(nos_Sp.gameObject, 0.5f, 1.0f);

            NoOneOnRank_lb.alpha = 0.0f;
            TweenAlpha.Begin(NoOneOnRank_lb.gameObject, 0.5f, 1.0f);
        }

        base.OnCreate();
        InitViews();

        // Set after InitViews, so every created dialog opens on the points tab.
        Current_list_type = ListType.POINT_LIST;
        
        StartCoroutine(StartGetData());
    }


    /// <summary>
    /// The first pass styles the tabs and hides the panels and top parts without a request. After
    /// 0.8 seconds the second pass activates the panel, requests the list and fades in the top
    /// part.
    /// </summary>
    IEnumerator StartGetData()
    {
        ToggleTo((int)Current_list_type, false);
        yield return new WaitForSeconds(0.8f);
        ToggleTo((int)Current_list_type);
    }

	
    /// <summary>
    /// 加载数据分界线
    /// </summary>
    public void RefreshData()
    {
        switch (Current_list_type)
        {
            case ListType.POINT_LIST:
                GetPvPPointsList();
                break;
            case ListType.WIN_PERCENT:
                GetPvPWinPercentList();
                break;
            case ListType.WIN_STREAK:
                GetPvPWinStreakList();
                break;
        }
    }

    public override void OnClose()
    {
        base.OnClose();

        for (int i = 0; i < toggle_planels.Length; i++)
        {
            // Runs for every tab, not only the current one.
            toggle_planels[i].GetComponent<LoopScrollView>().DestroyChildrenItem();
        }

        if (NoOneOnRank != null && NoOneOnRank.activeSelf)
        {
            NoOneOnRank.SetActive(false);
        }
    }

 
    #region request detail message

    /// <summary>
    /// 请求服务器分界线
    /// </summary>
    public void GetPvPPointsList()
    {
        CSPullPvPPointsListReq req = new CSPullPvPPointsListReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_PULL_PVP_POINTS_LIST_REQ, req, PvPPointListData, string.Empty);
    }
    /// <summary>
    /// Any status other than success leaves the view unchanged. A non-empty list records its count,
    /// closes the no-one-ranked view and passes the response to tab 0's manager. isClearn is true
    /// only when the points cache already holds a load, so old rows are destroyed first. An empty
    /// or missing list opens the no-one-ranked view instead.
    /// </summary>
    private void PvPPointListData(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSPullPvPPointsListRes res = PackCodec.Deserialize<CSPullPvPPointsListRes>(RecvMsg);
            if (res != null && res.PvPPointsInfo != null && res.PvPPointsInfo.Count > 0)
            {
                data_count_list[0] = res.PvPPointsInfo.Count;
                OpenOrCloseNoOneOnRank(false);

                if (this.point_data == null || this.point_data.Count == 0)
                {
                    toggle_planels[0].GetComponent<PvPRankingListManager>().InitScrollview(false, res);
                }
                else
                {
                    toggle_planels[0].GetComponent<PvPRankingListManager>().InitScrollview(true, res);
                }
            }
            else
            {
                OpenOrCloseNoOneOnRank(true);
            }
        }
    }

    /// <summary>
    /// 请求服务器胜率
    /// </summary>
    public void GetPvPWinPercentList()
    {
        CSPullWinPercentListReq req = new CSPullWinPercentListReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_PULL_WIN_PERCENT_LIST_REQ, req, PvPWinPercentListData, string.Empty);
    }
    /// <summary>
    /// Same flow as the points callback, for tab 1 and the win percent cache.
    /// </summary>
    private void PvPWinPercentListData(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSPullWinPercentListRes res = PackCodec.Deserialize<CSPullWinPercentListRes>(RecvMsg);
            if (res != null && res.PvPWinPercentInfo != null && res.PvPWinPercentInfo.Count > 0)
            {
                data_count_list[1] = res.PvPWinPercentInfo.Count;
                OpenOrCloseNoOneOnRank(false);

                if (this.winpercent_data == null || this.winpercent_data.Count == 0)
                {
                    toggle_planels[1].GetComponent<PvPRankingListManager>().InitScrollview(false, res);
                }
                else
                {
                    toggle_planels[1].GetComponent<PvPRankingListManager>().InitScrollview(true, res);
                }
            }
            else
            {
                OpenOrCloseNoOneOnRank(true);
            }
        }
    }

    /// <summary>
    /// 请求服务器连胜次数
    /// </summary>
    public void GetPvPWinStreakList()
    {
        CSPullWinStreakListReq req = new CSPullWinStreakListReq();
        Framework.GameKernel.Get<BussicnessServer>().SendMsg((uint)EnmCmdID.CS_PULL_WIN_STREAK_LIST_REQ, req, PvPWinStreakListData, string.Empty);
    }
    /// <summary>
    /// Same flow as the points callback, for tab 2 and the win streak cache.
    /// </summary>
    private void PvPWinStreakListData(uint cmdId, uint uSeqID, EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
    {
        if (result == EnmStatusCode.ENM_STATUS_CODE_SUCC)
        {
            CSPullWinStreakListRes res = PackCodec.Deserialize<CSPullWinStreakListRes>(RecvMsg);
            if (res != null && res.PvPWinStreakInfo != null && res.PvPWinStreakInfo.Count > 0)
            {
                data_count_list[2] = res.PvPWinStreakInfo.Count;
                OpenOrCloseNoOneOnRank(false);

                if (this.winstreak_data == null || this.winstreak_data.Count == 0)
                {
                    toggle_planels[2].GetComponent<PvPRankingListManager>().InitScrollview(false, res);
                }
                else
                {
                    toggle_planels[2].GetComponent<PvPRankingListManager>().InitScrollview(true, res);
                }
            }
            else
            {
                OpenOrCloseNoOneOnRank(true);
            }
        }
    }
    #endregion


    void Destroy()
    {
        point_data.Clear();
        winpercent_data.Clear();
        winstreak_data.Clear();
        if_show_states.Clear();
    }
}
