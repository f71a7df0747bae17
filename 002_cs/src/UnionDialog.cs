/*
 * Dialog with a diary list of boss entries. Awake caches the list panel, and OnCreate hides it
 * with alpha 0. OnContext shows it, fills the grid with the attack category, requests a grid
 * reposition and sets the panel's clip offset and position. Awake must run before OnCreate or
 * OnContext, since both use ListPanel.
 */
using UnityEngine;

public class UnionDialog : UIDialog
{
    GameObject subPanel;
    UIPanel ListPanel;
    private void Awake()
    {
        subPanel = transform.Find("chgt/PanelDiary").gameObject;
        ListPanel = subPanel.GetComponent<UIPanel>();
    }
    public override void OnCreate()
    {
        base.OnCreate();
        ListPanel.alpha = 0;
    }
    protected override void OnContext()
    {
        ListPanel.alpha = 1;
        GameObject GridDiary = transform.Find("chgt/PanelDiary/GridDiary").gameObject;
        BossGridManager mBossGridManager = GridDiary.GetComponentInChildren<BossGridManager>();
        mBossGridManager.ShowCategory(BossCat.Attack);
        GetComponentInChildren<UIGrid>().repositionNow = true;

        Vector4 v = ListPanel.clipRange;
        v.y = -15;
        ListPanel.clipRange = v;

     

        ListPanel.transform.localPosition = new Vector3(20,-460,0);
    }

    public static UnionDialog Create()
    {
        return UIDialog.Create<UnionDialog>("Prefab/Dialog/UnionTweenDialog");
    }






}
