/*
 * Shows the attack or defense unit shop as a dialog. OnCreate turns off the world camera, moves
 * both grids off-screen and subscribes to data and resource messages. OnContext sizes the clip
 * area, asks the unit manager to load data and builds the list right away. OnBattleUnitComplete
 * fills the matching grid, slides it in, then slides the bars, and the banner's finish broadcasts
 * a mall popout. OnClose restores the camera and removes both listeners, so each OnCreate needs a
 * matching OnClose.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBattleUnitShop : UIDialog
{
	public GameObject bannerBar = null;
	public GameObject bottomBar = null;
	public UIGrid attackView;
	public UIGrid defenseView;
	public UIBattleUnitItemView attackItem;
	public UIBattleUnitItemView defenseItem;
	public UIBattleUnitDialog unitDialog;
	public UILabel lbDmdCount;
	public UILabel lbGoldCount;
	public UILabel lbStoneCount;
	public UILabel lbSteelCount;
	public UILabel lbTitle;
	public Transform anchorPoint;
	public GameObject colliderMask;
    public GameObject btnClose;
    public UILayoutGroup layout;

	/// <summary>
	/// Item views are pooled per side and reused by index each time the list is rebuilt.
	/// </summary>
	private List<UIBattleUnitItemView> _lstAttackItem = new List<UIBattleUnitItemView>();
	private List<UIBattleUnitItemView> _lstDefenseItem = new List<UIBattleUnitItemView>();
	private BattleType _type;
	private UIBattleUnitManager _unitMgr;
	private UIPanel panel;

	public void OnCreate(BattleType type)
	{
        Camera cam = LevelCreation.Instance.CameraObject.GetComponent<Camera>();
        cam.enabled = false;
		_type = type;
        // Registers the close button, the mask and the container with the guide helper; the
        // collider mask blocks input except at guide step 200.
        if (GuideManage.Instance != null)
        {
            GuideManage.Instance.GuideFinderHelper.ShopButtons.Add(this.btnClose);
            GuideManage.Instance.GuideFinderHelper.ShopMasks = this.colliderMask;
            GuideManage.Instance.GuideFinderHelper.UnitShopContainer = attackView.transform.parent.gameObject;

            if (GuideManage.GuideStep != 200)
                colliderMask.SetActive(true);
            else
                colliderMask.SetActive(false);
        }
		// Start positions for the tweens in OnBattleUnitComplete: the bars sit 50 units out, the
		// grids 1000 units to the right.
		bannerBar.transform.localPosition = new Vector3(0, 50, 0);
		bottomBar.transform.localPosition = new Vector3(0, -50, 0);
		attackView.gameObject.SetActive(false);
		attackView.transform.localPosition = new Vector3(1000, -23, 0);
		defenseView.gameObject.SetActive(false);
		defenseView.transform.localPosition = new Vector3(1000, -23, 0);
		switch(_type){
		case BattleType.Attack:
			lbTitle.text = GameTools.GetText("building133");
			break;
		case BattleType.Defense:
			lbTitle.text = GameTools.GetText("building134");
			break;
		}
		unitDialog.InitDialog(this);
		Messenger.AddListener("MSG_BATTLE_UNIT_DATA_COMPLETE", OnBattleUnitComplete);
		Messenger.AddListener<int,int,int>("MSG_DATACENTER_ITEM_CHANGED", OnItemResChanged);
		_unitMgr = Framework.GameKernel.Get<UIBattleUnitManager>();
		base.OnCreate();
	}
	
	protected override void OnContext()
	{
        UpdatePlayerRes();
		panel = defenseView.transform.parent.GetComponent<UIPanel> ();
		// Clip width is twice the anchor's horizontal distance from the panel centre; for example,
		// an anchor at x -400 gives a width of 800.
		float value = Mathf.Abs(panel.transform.InverseTransformPoint(anchorPoint.position).x * 2);
		panel.clipRange = new Vector4(0, 0, value, 1000);
		SpringPanel.Begin (panel.gameObject, Vector3.zero, 0.0f);
		_unitMgr.InitUnitData (true);
		// Builds from data already held, without waiting for the complete message.
		OnBattleUnitComplete ();
		base.OnContext();
	}
	
	public override void OnClose ()
	{
	    Camera cam = LevelCreation.Instance.CameraObject.GetComponent<Camera>();
        cam.enabled = true;
		Messenger.RemoveListener<int,int,int>("MSG_DATACENTER_ITEM_CHANGED", OnItemResChanged);
		Messenger.RemoveListener("MSG_BATTLE_UNIT_DATA_COMPLETE", OnBattleUnitComplete);
		base.OnCloseImmediate ();
	}

	/// <summary>
	/// Closes the unit dialog and resets clip and scroll the same way OnContext does.
	/// </summary>
	protected override void OnFinal ()
	{
		base.OnFinal();
		unitDialog.OnClose();
		float value = Mathf.Abs(panel.transform.InverseTransformPoint(anchorPoint.position).x * 2);
		panel.clipRange = new Vector4(0, 0, value, 1000);
		SpringPanel.Begin (panel.gameObject, Vector3.zero, 0.0f);
	}

	/// <summary>
	/// Runs on open and on every data-complete message. index counts only units of this dialog's
	/// type, so views fill from 0 with no gaps.
	/// </summary>
	private void OnBattleUnitComplete()
    {
        List<BattleTypeData> lstBattle = Framework.GameKernel.Get<UIBattleUnitManager>().GetBattleUnitBySort();
        int count = lstBattle.Count;
        if (count == 0)
            return;
        BattleTypeData unit;
        int index = 0;
        for (int i = 0; i < count; ++i)
        {
            unit = lstBattle[i];
            if (unit.battleType == _type)
            {
                CreateItemView(unit, index);
                index += 1;
            }
        }	
		// The grid slides to 130 units right of the anchor in panel space, starting 0.1 s late;
		// the bars follow after 0.5 s.
		float posX = panel.transform.InverseTransformPoint(anchorPoint.position).x + 130;
		switch(_type){
		case BattleType.Attack:
			attackView.gameObject.SetActive(true);
			attackView.Reposition();
			TweenPosition tPosition0 = TweenPosition.Begin(attackView.gameObject,0.3f, new Vector3(posX, -23, 0));
            tPosition0.delay = 0.1f;
			break;
		case BattleType.Defense:
			defenseView.gameObject.SetActive(true);
			defenseView.Reposition();
			TweenPosition tPosition = TweenPosition.Begin(defenseView.gameObject,0.3f, new Vector3(posX, -23, 0));
            tPosition.delay = 0.1f;
			break;
		}
        TweenPosition tPosition1 = TweenPosition.Begin(bannerBar, 0.2f, new Vector3(0, -36, 0));
        TweenPosition tPosition2 = TweenPosition.Begin(bottomBar, 0.2f, new Vector3(0, 36, 0));
        tPosition1.delay = 0.5f;
        tPosition2.delay = 0.5f;
        // Only the banner tween triggers the popout, which NGUI's EventDelegate calls by method
        // name.
        tPosition1.onFinished.Add(new EventDelegate(this,"PopoutMallDialog"));
	}

    public void PopoutMallDialog()
    {
        Messenger.Broadcast("MSG_MALL_DEFENCE_DIALOG_POPOUT");
    }

	private void CreateItemView(BattleTypeData data, int index)
	{
		List<UIBattleUnitItemView>lstView = null;
		UIBattleUnitItemView viewItem = null;
		switch(data.battleType){
		case BattleType.Attack:
			lstView	= _lstAttackItem;
			viewItem = attackItem;
			break;
		case BattleType.Defense:
			lstView	= _lstDefenseItem;
			viewItem = defenseItem;
			break;
		}
		if(lstView != null){
			UIBattleUnitItemView itemView;
			// Clones the template beside itself only when the pool has no view at this index yet;
			// SetSiblingIndex keeps the grid order.
			if (lstView.Count <= index) {
				GameObject go = (GameObject)Instantiate (viewItem.gameObject);
				go.transform.parent = viewItem.transform.parent;
				go.transform.localPosition = viewItem.transform.localPosition;
				go.transform.localScale = viewItem.transform.localScale;
				go.transform.SetSiblingIndex (index);
				itemView = go.GetComponent<UIBattleUnitItemView> ();
				lstView.Add (itemView);
			}
		
			itemView = lstView [index];
			itemView.name = "ItemView_" + data.type;
			itemView.SetView (data);
		}
	}

	public void SetVisible(bool b)
	{
		bannerBar.SetActive(b);
		bottomBar.SetActive(b);
		panel.gameObject.SetActive(b);
	}

	private void OnItemResChanged(int type, int subType, int num)
	{
		UpdatePlayerRes();
	}

    private void UpdatePlayerRes() {
        var item = DataCenter.Instance.itemData;
        // A negative amount hides that counter's parent and shows 0; SetCenter then re-centres the
        // counters.
        lbDmdCount.transform.parent.gameObject.SetActive(item.Diamond >= 0);
        lbDmdCount.text = Mathf.Max(item.Diamond, 0).ToString();
        lbGoldCount.transform.parent.gameObject.SetActive(item.Gold >= 0);
        lbGoldCount.text = Mathf.Max(item.Gold, 0).ToString();
        lbStoneCount.transform.parent.gameObject.SetActive(item.Stone >= 0);
        lbStoneCount.text = Mathf.Max(item.Stone, 0).ToString();
        lbSteelCount.transform.parent.gameObject.SetActive(item.Steel >= 0);
        lbSteelCount.text = Mathf.Max(item.Steel, 0).ToString();
        layout.SetCenter();
    }

	/// <summary>
	/// Loads and instantiates the dialog prefab; OnCreate must still be called with a battle type.
	/// </summary>
	public static UIBattleUnitShop Create()
    {
		GameObject resObj = (GameObject)Resources.Load("Prefab/Dialog/BattleUnitShop");
		GameObject obj = (GameObject)Instantiate(resObj);
		return obj.GetComponent<UIBattleUnitShop>();
	}
}
