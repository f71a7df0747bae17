/*
 * Builds and drives a tech-lab screen. Precache fills TechGrid once with type headers and branch
 * widgets from the TechTreeSystem lab of m_labType, padded with empty cells at both ends. While
 * enabled, the screen listens for two messages. The tech-tree info message sets a flag that Update
 * turns into one refresh of the gold and diamond labels and every branch. The exhibit message
 * scrolls the panel across the tree and back. Two lookup methods search the built node widgets for
 * the one upgrading or the one with a given tech id.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using dataconfig;
using cs;


public class TechLabGraphic : MonoBehaviour
{
    /* Member Variables */
	[SerializeField]
	private BuildingType m_labType;

	public GameObject m_typeGraphic;
	public GameObject m_branchGraphic;
	public GameObject m_emptyGraphic;

	public UILabel GoldLabel;
    public UILabel DiamondLabel;

	public GameObject CloseButton;
	public UIDraggablePanel DragPanel;
	public GameObject TechGrid;

	[HideInInspector]
	public bool m_isPrecache = false;
	
	/// <summary>
	/// Set by the info message and cleared in Update, so several messages in one frame cause a
	/// single refresh.
	/// </summary>
	public bool m_isUpdate = false;

    /* Member Functions */
	void OnEnable()
	{
		Messenger.AddListener("MSG_TECHTREE_UPDATEINFO", SetUpdateTrue);

		Messenger.AddListener("MSG_TECH_TREE_EXHIBIT_START", OnExhibitTechTree);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("MSG_TECHTREE_UPDATEINFO",  SetUpdateTrue);

		Messenger.RemoveListener("MSG_TECH_TREE_EXHIBIT_START", OnExhibitTechTree);
	}

	void Update()
	{
		if (m_isUpdate)
		{
            UpdatePlayerInfo();
            m_isUpdate = false;
		}
    }
	
	void SetUpdateTrue()
	{
		m_isUpdate = true;	
	}

    public void Precache()
    {
        // Builds only once. A missing lab returns before the flag is set, so a later call tries
        // again.
        if (m_isPrecache)
        {
            return;
        }

        var lab = Framework.GameKernel.Get<TechTreeSystem>().GetLabByType(m_labType);

        if (lab == null)
        {
            return;
        }

        // Two empty cells before and two after the real entries pad both ends of the scrolled
        // grid.
        AddEmpty();
        AddEmpty();

        int nameIndex = 99;
        foreach (var tech in lab.Sons)
        {
            var typeGraphic = Instantiate(m_typeGraphic) as GameObject;
            // Names count down from Type99. Branch names restart at Branch99 for each type, so
            // branch names repeat across types.
            typeGraphic.name = "Type" + (nameIndex--).ToString("D2");
            typeGraphic.transform.parent = TechGrid.transform;
            typeGraphic.transform.localScale = Vector3.one;
            typeGraphic.transform.localPosition = Vector3.zero;

            // The header text comes from the first branch's first child, so each type needs at
            // least one branch with at least one child.
            typeGraphic.GetComponent<TechTypeGraphics>().SetTypeName(tech.Sons[0].Sons[0].m_techTypeNameKey);
            int typeIndex = 99;
            foreach (var branch in tech.Sons)
            {
                var branchGrapgic = Instantiate(m_branchGraphic) as GameObject;
                branchGrapgic.name = "Branch" + (typeIndex--).ToString("D2");
                branchGrapgic.transform.parent = TechGrid.transform;
                branchGrapgic.transform.localScale = Vector3.one;
                branchGrapgic.transform.localPosition = Vector3.zero;
                
                branchGrapgic.GetComponent<TechBranchGraphic>().Initialize(branch);
                branchGrapgic.GetComponent<TechBranchGraphic>().TreeRoot = this;
            }
        }
        
        AddEmpty();
        AddEmpty();
        
        // Asks the UIGrid to lay out the newly added children.
        TechGrid.GetComponent<UIGrid>().repositionNow = true;
        
        m_isPrecache = true;
    }
    
    private void AddEmpty()
    {
        var emptyGraphic = Instantiate(m_emptyGraphic) as GameObject;
        emptyGraphic.transform.parent = TechGrid.transform;
        emptyGraphic.transform.localScale = Vector3.one;
        emptyGraphic.transform.localPosition = Vector3.zero;
    }
    
    private IEnumerator CloseTreeAfterLoading()
    {
        // Waits 0.1 s before deactivating the tech lab through MenuDisableOtherTask on this
        // object.
        yield return new WaitForSeconds(0.1f);

        GetComponent<MenuDisableOtherTask>().DesactivateTechLab(false);
    }

    public void UpdatePlayerInfo()
    {
        if (GameTools.Player == null)
        {
            return;
        }

		GoldLabel.text = DataCenter.Instance.itemData.Gold.ToString();
		DiamondLabel.text = DataCenter.Instance.itemData.Diamond.ToString();
        // GetComponentsInChildren without includeInactive skips inactive objects, so only active
        // branches are refreshed.
        foreach (var branchGraphic in GetComponentsInChildren<TechBranchGraphic>())
        {
            branchGraphic.RefreshBranch();
        }
    }

    public TechNodeGraphic GetUpgradingGraphic()
    {
        // Returns the first node graphic in hierarchy order whose node is upgrading, or null if
        // none is.
        foreach (var nodeGraphic in GetComponentsInChildren<TechNodeGraphic>())
        {
            var node = nodeGraphic.Node;
			if (node.IsUpgrading())
			{
				return nodeGraphic;
			}
        }

        return null;
    }
    
    public TechNodeGraphic GetGraphicById(TechNode node)
    {
        if (node == null)
        {
            return null;
        }

        foreach (var nodeGraphic in GetComponentsInChildren<TechNodeGraphic>())
        {
            var tNode = nodeGraphic.Node;
            // Matches by m_techId rather than by reference, so a different TechNode object with
            // the same id still finds its graphic.
            if (tNode.m_techId == node.m_techId)
            {
                return nodeGraphic;
            }
        }
        
        return null;
    }

	public void OnExhibitTechTree()
	{
		// When skipped, MSG_TECH_TREE_EXHIBIT_END is never broadcast.
		if (!DragPanel.gameObject.activeInHierarchy)
		{
			return;
		}

        StartCoroutine(ExhibitTechTree());
    }

    public IEnumerator ExhibitTechTree()
    {
		float exhibitTime = 0;
		float endPos = 0;
		
    	// Only the attack and defence labs scroll. Any other type keeps time 0 and position 0, so
    	// the first tween goes straight to x 0.
    	switch (m_labType)
		{
			case BuildingType.AttackStudy:
				exhibitTime = 2;
				endPos = -600;
				break;
			case BuildingType.DefenceStudy:
				exhibitTime = 3.5f;
				endPos = -1300;
				break;
		}

		var tween = TweenPosition.Begin(DragPanel.gameObject, 
			exhibitTime, new Vector3(
			endPos,
			DragPanel.transform.localPosition.y, 
			DragPanel.transform.localPosition.z));
		// Adds a curve key so that 80% of the time covers 85% of the distance, shaping the easing
		// of the scroll.
		tween.animationCurve.AddKey(0.8f,0.85f);
		yield return new WaitForSeconds(exhibitTime);
		
		yield return new WaitForSeconds(0.5f);
		
		tween = TweenPosition.Begin(DragPanel.gameObject,
			0.7f, new Vector3(
			0,
			DragPanel.transform.localPosition.y, 
			DragPanel.transform.localPosition.z));
		tween.animationCurve.AddKey(0.8f,0.95f);
		yield return new WaitForSeconds(0.7f);
		
		// Sent after exhibitTime, a 0.5 s pause and the 0.7 s return. That makes 3.2 s for
		// AttackStudy and 4.7 s for DefenceStudy.
		Messenger.Broadcast("MSG_TECH_TREE_EXHIBIT_END");
	}
}
