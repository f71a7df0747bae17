/*
 * Drives the skills institute dialog. OnCreate turns off the level camera, places the bars and
 * item grid at their start positions, sets the title and subscribes to skill-data and item-change
 * messages. OnContext sizes the scroll panel's clip from the anchor point, requests fresh data and
 * builds views from what the manager already holds. Each data-complete message rebuilds the views
 * and tweens the grid and bars into place. Views are cloned from a template and reused by index,
 * and OnClose restores the camera and removes both listeners.
 */
using System.Collections.Generic;
using Framework;
using UnityEngine;
using dataconfig;

public class SkillsInstituteUI : UIDialog
{
    public GameObject bannerBar;
    public GameObject bottomBar;
    public UIGrid attackView;
    public UISkillUnitItemView attackItem;
    public UISkillUnitDialog unitDialog;
    public UILabel lbDmdCount;
    public UILabel lbHonorCount;
    public UILabel lbTitle;
    public Transform anchorPoint;

    private InstituteType _type;
    private SkillsInstituteManager _unitMgr;
    private UIPanel panel;
    /// <summary>
    /// Pool of cloned views indexed by position among displayed skills. It grows as needed and
    /// never shrinks.
    /// </summary>
    private List<UISkillUnitItemView> _lstAttackItem = new List<UISkillUnitItemView>();

    void Start()
    {
    }

    /**
	 * Update is called every frame, if the 
	 * MonoBehaviour is enabled.
	 */
    void Update()
    {
    }

    public void OnCreate(InstituteType type)
    {
        // The level camera stays off while the dialog is open, and OnClose enables it again.
        LevelCreation.Instance.CameraObject.GetComponent<Camera>().enabled = false;
        _type = type;

        // Start points for the tweens in OnBattleUnitComplete, which move the banner from y 50 to
        // -36 and the bottom bar from -50 to 36.
        bannerBar.transform.localPosition = new Vector3(0, 50, 0);
        bottomBar.transform.localPosition = new Vector3(0, -50, 0);

        // The grid stays hidden at x 1000 until items are built, then tweens to an x derived from
        // the anchor.
        attackView.gameObject.SetActive(false);
        attackView.transform.localPosition = new Vector3(1000, -23, 0);

        switch (_type)
        {
            case InstituteType.Skill:
                lbTitle.text = GameTools.GetText("building142");
                break;
        }
        unitDialog.InitDialog(this);
        UpdatePlayerRes();
        // Added on every OnCreate and removed in OnClose, so each open must be paired with a close
        // to avoid duplicate handlers.
        Messenger.AddListener(MSG_DEFINE.MSG_BATTLE_SKILL_DATA_COMPLETE, this.OnBattleUnitComplete);
        Messenger.AddListener<int, int, int>(MSG_DEFINE.MSG_DATACENTER_ITEM_CHANGED, this.OnItemResChanged);
        _unitMgr = GameKernel.Get<SkillsInstituteManager>();
        base.OnCreate();
    }

    protected override void OnContext()
    {
        panel = attackView.transform.parent.GetComponent<UIPanel>();
        // The clip is twice the anchor's local x distance from the panel centre, so an anchor at x
        // -400 gives a clip 800 wide and 1000 high.
        float view = Mathf.Abs(panel.transform.InverseTransformPoint(anchorPoint.position).x * 2);
        panel.clipRange = new Vector4(0, 0, view, 1000);
        SpringPanel.Begin(panel.gameObject, Vector3.zero, 0f);
        // The request is asynchronous. The direct call below shows the current dictionary, and the
        // data-complete message refreshes the views when the reply arrives.
        _unitMgr.InitUnitData();
        OnBattleUnitComplete();
        base.OnContext();
    }
    protected override void OnFinal()
    {
        base.OnFinal();
        float view = Mathf.Abs(panel.transform.InverseTransformPoint(anchorPoint.position).x * 2);
        panel.clipRange = new Vector4(0, 0, view, 1000);
        SpringPanel.Begin(panel.gameObject, Vector3.zero, 0f);
    }

    /// <summary>
    /// Fills views only for skills of the dialog's type. index counts matching skills, so the views
    /// stay contiguous. An empty list returns before any tween starts.
    /// </summary>
    void OnBattleUnitComplete()
    {
        List<SkillTypeData> lstView = GameKernel.Get<SkillsInstituteManager>().GetBattleUnitBySort();
        int size = lstView.Count;
        if (size == 0)
        {
            return;
        }

        SkillTypeData data;
        int index = 0;
        for (int i = 0; i < size; i++)
        {
            data = lstView[i];
            if (data.instituteType == _type)
            {
                this.CreateItemView(data, index);
                index += 1;
            }
        }

        // The grid's target x is 130 units right of the anchor in panel space.
        float playerPointX = panel.transform.InverseTransformPoint(anchorPoint.position).x + 130;
        switch (_type)
        {
            case InstituteType.Skill:
                attackView.gameObject.SetActive(true);
                attackView.Reposition();
                TweenPosition.Begin(attackView.gameObject, 0.3f, new Vector3(playerPointX, -23, 0)).delay = 0.1f;
                break;
        }
        TweenPosition.Begin(bannerBar, 0.2f, new Vector3(0, -36, 0)).delay = 0.1f;
        TweenPosition.Begin(bottomBar, 0.2f, new Vector3(0, 36, 0)).delay = 0.1f;
    }

    /// <summary>
    /// Reuses the view at index. When the pool is short, it clones the template under the same
    /// parent at that sibling position, then renames the view with the skill id and refreshes it.
    /// </summary>
    void CreateItemView(SkillTypeData data, int index)
    {
        List<UISkillUnitItemView> lst = null;
        UISkillUnitItemView item = null;

        switch (data.instituteType)
        {
            case InstituteType.Skill:
                lst = _lstAttackItem;
                item = attackItem;
                break;
        }

        if (lst != null)
        {
            UISkillUnitItemView view;
            if (lst.Count <= index)
            {
                GameObject obj = (GameObject)GameObject.Instantiate(item.gameObject);
                obj.transform.parent = item.transform.parent;
                obj.transform.localPosition = item.transform.localPosition;
                obj.transform.localScale = item.transform.localScale;
				obj.transform.SetSiblingIndex(index);
                view = obj.GetComponent<UISkillUnitItemView>();

                lst.Add(view);
            }
            view = lst[index];
            view.name = "ItemView_" + data.type;
            view.SetView(data);
        }
    }

    /// <summary>
    /// Listeners are removed before base.OnCloseImmediate, so no message reaches the closed dialog.
    /// </summary>
    public override void OnClose()
    {
        LevelCreation.Instance.CameraObject.GetComponent<Camera>().enabled = true;
        Messenger.RemoveListener<int, int, int>(MSG_DEFINE.MSG_DATACENTER_ITEM_CHANGED, this.OnItemResChanged);
        Messenger.RemoveListener(MSG_DEFINE.MSG_BATTLE_SKILL_DATA_COMPLETE, this.OnBattleUnitComplete);
        base.OnCloseImmediate();
    }

    /// <summary>
    /// panel is assigned in OnContext, so this must be called after that.
    /// </summary>
    public void SetVisible(bool b)
    {
        bannerBar.SetActive(b);
        bottomBar.SetActive(b);
        panel.gameObject.SetActive(b);
    }

    void OnItemResChanged(int type, int subType, int num)
    {
        UpdatePlayerRes();
    }

    void UpdatePlayerRes()
    {
        ItemData itemData = DataCenter.Instance.itemData;
        // Negative balances show as 0.
        lbDmdCount.text = Mathf.Max(itemData.Diamond, 0).ToString();
        lbHonorCount.text = Mathf.Max(itemData.Honor, 0).ToString();
    }

    /// <summary>
    /// Instantiates a new copy of the prefab on each call; the manager keeps and reuses the one it
    /// gets.
    /// </summary>
    public static SkillsInstituteUI Create()
    {
        GameObject prefab = (GameObject)Resources.Load("Prefab/Dialog/SkillsInstituteUI");
        GameObject obj = (GameObject)GameObject.Instantiate(prefab);
        return obj.GetComponent<SkillsInstituteUI>();
    }
}
