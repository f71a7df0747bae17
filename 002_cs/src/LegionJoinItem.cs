/*
 * A join-list row for one legion: its Join button sends AllianceJoinReq with the row's LegionID,
 * and LoopItemDataLegionJoinItem carries the LegionCreationStruct the row is built from.
 */
using UnityEngine;

public class LegionJoinItem : LoopItemObject
{
    public UILabel RemberLabel;

    public UISprite InsignalColorSprite;

    public UISprite InsignalSprite;

    public UILabel LegionName;

    public UILabel LegionNotice;

    public UILabel LegionAddtion;

    public UILabel LegionElo;

    public GameObject JoinButton;

    public int LegionID;

    public int LegionSignalIndex;

    public string SumPeople;

    void Awake()
    {
        // Fetched in Awake so the text is ready before Start or any row setup.
        SumPeople = GameTools.GetText("LegionTotalNum");
    }

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(JoinButton).onClick = OnJoinLegionClick;
	}

    private void OnJoinLegionClick(GameObject go)
    {
        // Sends whatever LegionID currently holds, so it must be set before the button can be
        // clicked.
        LegionSystemMgr.Instance().AllianceJoinReq(LegionID);
    }
}

public class LoopItemDataLegionJoinItem : LoopItemData
{
    public LegionCreationStruct LegionJoinItemData;

    public LoopItemDataLegionJoinItem(LegionCreationStruct legionJoinItemData)
    {
        LegionJoinItemData = legionJoinItemData;
    }
}
