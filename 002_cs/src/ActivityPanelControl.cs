/*
 * Dialog that hosts the activity list. The list panel is made transparent on create and shown in
 * OnContext, which opens the category chosen by ActivitySystem.GetPastilleType and then sets the
 * clip range and position. On close, the sub panel fades out over 0.1 seconds.
 */
using UnityEngine;

using cs;
using Framework;

public class ActivityPanelControl : UIDialog
{
    GameObject subPanel;
    UIPanel ListPanel;

    void Awake()
    {
        // Caches the panel that OnCreate and OnContext rely on, so this path must exist in the
        // prefab.
        subPanel = transform.Find("chgt/PanelDiary").gameObject;
        ListPanel = subPanel.GetComponent<UIPanel>();
    }

    public override void OnCreate()
    {
        base.OnCreate();
        ListPanel.alpha = 0;
    }

    public override void OnClose()
    {
        TweenAlpha.Begin(subPanel, 0.1f, 0f);
        base.OnClose();
    }

    protected override void OnContext()
    {
        ListPanel.alpha = 1;
        GameObject GridObj = transform.Find("chgt/PanelDiary/GridDiary").gameObject;
        var grid = GridObj.GetComponentInChildren<ActivityGridManager>();
        // GetPastilleType gives the type of an Unlocked activity, or 1 when there is none, and
        // that value is cast to a category here.
        grid.ShowCategory((EnmActConType)GameKernel.Get<ActivitySystem>().GetPastilleType());
        GetComponentInChildren<UIGrid>().repositionNow = true;

        Vector4 range = ListPanel.clipRange;
        range.y = -15;
        ListPanel.clipRange = range;
        ListPanel.transform.localPosition = new Vector3(20, -460, 0);
    }

    public static ActivityPanelControl Create()
    {
        return Create<ActivityPanelControl>("Prefab/Dialog/ActivityTweenPanel");
    }

}
