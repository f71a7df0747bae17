/*
 * Points-shop dialog that lives under the PvP match root's UI camera: Create finds or instantiates
 * it, and OnCreate fills the grid from the shopPvp config table. Each item gets a back-reference
 * to the dialog through SetRootDlg. ShowUnlockSkillEffect briefly shows the unlocked skill's name
 * and icon with a scale bump.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 积分商店: the PvP points shop dialog. One IntegralMallItem per shopPvp row; buying a skill plays
/// the unlock effect and rebuilds the list.
/// </summary>
public class IntegralMallDlg : UIDialog
{
    public GameObject BtnBack;
    public UIGrid Grid;
    public GameObject ItemPrefab;
    public GameObject UnlockEffect;
    public UILabel UnlockName;
    public UISprite UnlockIcon;

    /// <summary>
    /// Returns the dialog under the PvP match root's camera, made on first use; null unless that
    /// root exists.
    /// </summary>
    public static IntegralMallDlg Create()
    {
        // Create returns null when the match root or its UI camera is missing, and never builds
        // either of them.
        GameObject goRoot = GameObject.Find("PVPMatchPlayerRoot(Clone)");
        if (goRoot == null)
        {
            return null;
        }

        Transform camera = goRoot.transform.FindChild("UI Root (2D)/Camera");
        if (camera == null)
        {
            return null;
        }

        Transform transform = camera.FindChild("IntegralMallDialog");
        if (transform != null)
        {
            return transform.GetComponent<IntegralMallDlg>();
        }

        // The instance is renamed IntegralMallDialog so the FindChild lookup above finds it on the
        // next Create instead of making a second one.
        GameObject node = GameObject.Instantiate(Resources.Load("Prefab/Dialog/IntegralMallDialog")) as GameObject;
        node.transform.SetParent(camera);
        node.transform.name = "IntegralMallDialog";
        return node.GetComponent<IntegralMallDlg>();
    }

    void Awake()
    {
        UIEventListener.Get(BtnBack).onClick = OnBack;
        // The effect starts hidden; only PlayUnlockEffect turns it on.
        UnlockEffect.SetActive(false);
    }

    void OnBack(GameObject go)
    {
        OnClose();
    }

    public override void OnCreate()
    {
        base.OnCreate();
        Refresh();
    }

    public void Refresh()
    {
        // Old items are destroyed before new ones are added, so each config row appears once;
        // Unity's Destroy takes effect at the end of the frame.
        for (int i = Grid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(Grid.transform.GetChild(i).gameObject);
        }

        foreach (dataconfig.shopPvp config in ResBinData.Instance.GetShopPvpArray().items)
        {
            IntegralMallItem item = NGUITools.AddChild(Grid.gameObject, ItemPrefab).GetComponent<IntegralMallItem>();
            item.SetRootDlg(this);
            item.InitData(config);
        }
        // Asks the UIGrid to lay out the new children on its next update rather than immediately.
        Grid.repositionNow = true;
    }

    public void ShowUnlockSkillEffect(string skillName, string pic)
    {
        UnlockName.text = skillName;
        UnlockIcon.spriteName = pic;
        StartCoroutine(PlayUnlockEffect());
    }

    IEnumerator PlayUnlockEffect()
    {
        UnlockEffect.SetActive(true);
        GenericTool.TweenScaleBump(UnlockEffect, Vector3.one, 0.15f, 1.2f, 0.94f);
        // WaitForSeconds uses scaled time, so the 1.5-second display stretches or stops with
        // Time.timeScale.
        yield return new WaitForSeconds(1.5f);
        UnlockEffect.SetActive(false);
    }
}
