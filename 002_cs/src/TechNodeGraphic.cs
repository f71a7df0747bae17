/*
 * Drives one hexagon tile of the tech tree for a TechNode. PrepareNode fills level, cost, icon and
 * colour once Node is set, RefreshGraphic updates level and cost, and SetUnLockView and
 * SetUpgradePastille restyle the tile from the node's lock, upgrade and level state. Clicks go
 * upward as OnNodeSelected. OnSelec shows the selector, plays the selection tweens, and remembers
 * the selection so the logo scale picks the matching size.
 */
using UnityEngine;
using Framework;

public class TechNodeGraphic : MonoBehaviour {

    public TechNode Node;
    public Color BranchColor;
    public UISprite HexaSelectorColor;
    public GameObject HexaSelector;
    public UISprite Icon;
    public UILabel CurLv;
    public UILabel Cost;
    public GameObject NewPastille;
    public GameObject UpgradePastille;
    public UISprite Exlam;

    private bool m_Selected = false;

    public Transform m_lock;

    public GameObject m_upgradeSwf;

    public void OnEnable()
    {
        if (this.Node != null)
        {
            // Only the first spot (type 1, branch 1, spot 1) of labs 1 to 3 listens for the
            // message that opens the first item, which acts as a click on that tile.
            if (this.Node.m_labId == 1 || this.Node.m_labId == 2 || this.Node.m_labId == 3)
            {
                if (this.Node.m_techTypeId == 1 && this.Node.m_branchId == 1 && this.Node.m_spotId == 1)
                {

                    Messenger.AddListener("MSG_OPEN_TECTREE_FIRST_ITEM", new Callback(OnSingleClick));
                }
            }
        }  
    }

    public void OnDisable()
    {
        // Removes the listener on every tile, including tiles that never added it.
        Messenger.RemoveListener("MSG_OPEN_TECTREE_FIRST_ITEM", new Callback(OnSingleClick));
    }

    public void PrepareNode()
    {
        // BranchColor is cached here and reused by SetUnLockView, so PrepareNode must run first.
        this.BranchColor = this.Node.m_color;
        this.CurLv.text = string.Format("{0}/{1}", this.Node.m_curLv.ToString(), this.Node.m_maxLv.ToString());
        this.Cost.text = this.Node.realCost.ToString();
        this.HexaSelectorColor.color = this.BranchColor;
        this.HexaSelector.SetActive(false);
        this.Icon.spriteName = this.Node.m_imgIcon;
    }

    public void OnSingleClick()
    {
        // Sends the tile's own component to its ancestors, whose OnNodeSelected handles the
        // selection.
        gameObject.SendMessageUpwards("OnNodeSelected", this.GetComponent<TechNodeGraphic>());
    }

    public void RefreshGraphic()
    {
        this.CurLv.text = string.Format("{0}/{1}", this.Node.m_curLv.ToString(), this.Node.m_maxLv.ToString());
        this.Cost.text = this.Node.realCost.ToString();
    }

    /// <summary>
    /// Returns false whatever Active is, and changes nothing.
    /// </summary>
    public bool SetNewNodePastille(bool Active)
    {
        if (GameTools.Player != null)
        {


            bool Activealpha = Active;
            Activealpha = false;
            return Activealpha;
        }
        else
        {
            return false;
        }
    }

    public void SetUpgradePastille()
    {
        if(Node.IsUpgrading())
        {
            m_upgradeSwf.SetActive(true);
        }
        else
        {
            m_upgradeSwf.SetActive(false);
        }

    }

    public void SetUnLockView() {

        // The lock shows only for a node that is neither unlocked nor ready to upgrade. The
        // background takes the branch colour for an unlocked node that can't upgrade now and light
        // grey for any upgradable node; a locked, non-upgradable node keeps its previous colour.
        m_lock.gameObject.SetActive(!Node.IsCanUpgrade() && !Node.IsUnlock());

        UISprite spE = base.transform.FindChild("Bg").FindChild("Sprite").GetComponent<UISprite>();
        if (!Node.IsCanUpgrade() && Node.IsUnlock())
        {
            spE.color = BranchColor;
        }
        if (Node.IsCanUpgrade())
        {
            spE.color = new Color(0.81f,0.81f,0.81f);
        }

        Transform LogoTra = base.transform.FindChild("Logo");
        TweenScale iscale = LogoTra.GetComponent<TweenScale>();
        // Logo tween ranges are 0.75 to 0.8 at level 0 and 0.85 to 0.9 once levelled; a selected
        // tile sits at the larger end.
        iscale.from = Node.m_curLv <= 0 ? new Vector3(0.75f, 0.75f, 0.75f) : new Vector3(0.85f,0.85f,0.85f);
        iscale.to = Node.m_curLv <= 0 ? new Vector3(0.8f, 0.8f, 0.8f) : new Vector3(0.9f, 0.9f, 0.9f);
        LogoTra.localScale = m_Selected ? iscale.to : iscale.from;

        GameObject spBg = base.transform.FindChild("HexaSprite").gameObject;
        GameObject spShadow = base.transform.FindChild("HexaSprite/HexaSpriteShadow").gameObject;
        if (Node.IsUnlock())
        {
            spBg.GetComponent<UISprite>().spriteName = "Tech_Tree_0001";
            spShadow.SetActive(false);
        }
        else
        {
            spBg.GetComponent<UISprite>().spriteName = "Tech_Tree_0003";
            spBg.GetComponent<UISprite>().color = Color.white;
            spShadow.SetActive(true);
        }
    }

    /// <summary>
    /// Tweens restart and play only on selection; deselecting just hides the selector and leaves
    /// the logo at its current scale until SetUnLockView runs.
    /// </summary>
    public void OnSelec(bool selected)
    {
        this.SetNewNodePastille(false);
        this.HexaSelector.SetActive(selected);

        GameObject HexaSprite = base.transform.FindChild("HexaSprite").gameObject;

        if (selected)
        {
            Transform LogoTra = base.transform.FindChild("Logo");
            LogoTra.GetComponent<TweenScale>().Reset();
            HexaSprite.GetComponent<TweenScale>().Reset();
            base.GetComponent<UIPlayTween>().Play(selected);
        }
        m_Selected = selected;
       
       
    }
}
