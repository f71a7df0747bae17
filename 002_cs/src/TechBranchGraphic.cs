/*
 * Draws one branch of a tech tree as a column of node widgets and animates it between a narrow and
 * a wide state. Initialize builds a node per son plus one closing threshold node, then records
 * each visual sprite's width. Selecting a node selects the branch, tells parents through
 * SendMessageUpwards and raises target scales. Update then steps m_CollidBoxScale between 1 and 2,
 * resizing the collider, shifting panels, fading the grey background and widening sprites. The
 * buy, rapid and go-to handlers all act on m_curentNode, the node selected last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TechBranchGraphic : MonoBehaviour {

	[HideInInspector]
	public TechBranch m_techBranch;

	public GameObject Visual;
	public GameObject BranchPanel;
	public GameObject ScrollBar;
	public GameObject NodeDescriptionPanel;

	public bool HalfSizeBoxMarge = false;

	public GameObject BranchNodePrefab;
	public GameObject BranchNodeSeuilPrefab;

	[HideInInspector]
	public GameObject CloseButton;
	[HideInInspector]
	public TechLabGraphic TreeRoot;
	[HideInInspector]
	public GameObject DragPanel;

	public GameObject UpgradePastille;

    public Color BranchColor;

    public Transform BranchTitle;

	public GameObject Colck;

    public UISprite Illu;

	bool m_ForceUpdate = false;
	Vector3 m_InitialPosition = Vector3.zero;
	Vector3 m_LastScale = Vector3.one;

	Dictionary<UISprite,int> SpriteToBaseSize;

	UIPlayTween m_tweener;

	public float AnimationSpeed = 4;
	float m_transitionStepTime = 0.25f;
	float m_CollidBoxScale = 1;
	float m_CollidExpectedBox = 1;
	float m_CollidExpectedBoxAnticipation = 1;
	int BoxWidth = 200;
	int BoxWidthWide = 450;
	int BoxMargin = 30;

	public void Initialize(TechBranch _branch)
	{
		m_techBranch = _branch;

		// Title and icon come from the first son, so Sons needs at least one entry here.
		BranchTitle.GetComponent<UILabel>().text = m_techBranch.Sons[0].m_branchNameKey;
        Illu.spriteName = m_techBranch.Sons[0].m_branchIconImg;


        BranchColor = DataCenter.Instance.player.color;

		CloseButton = transform.FindChild("TweenGOPosition/NodeDesc/Close").gameObject;
		// The grandparent is the drag panel that GoToPreTech moves and clips.
		DragPanel = transform.parent.parent.gameObject;
		m_LastScale = transform.localScale;
		// The collider width at setup becomes the narrow width that ComputeBoxSize and
		// GetBoxWidthAnticipation lerp from.
		BoxWidth = (int)(collider as BoxCollider).size.x;

		CreateTree();

		NodeDescriptionPanel.SetActive(false);

		// SetVisualSize adds its growth to these stored widths, so widths do not compound from
		// frame to frame.
		SpriteToBaseSize = new Dictionary<UISprite, int>();
		
		List<UISprite> sprites = GenericTool.GetComponentsInChildren<UISprite>(Visual.transform);

		foreach(UISprite sprite in sprites)
		{
			if(!SpriteToBaseSize.ContainsKey(sprite)) SpriteToBaseSize.Add(sprite,sprite.width);
		}

		m_tweener = this.GetComponent<UIPlayTween>();

		GreyBG = Visual.transform.FindChild("GreyBG").GetComponent<UISprite>();


	}

	public void RefreshBranch()
	{

		// Refreshes lock view, upgrade badge and graphic of every node graphic under this branch,
		// then the open description and the clock icon.
		IEnumerator it = GenericTool.GetComponentsInChildren<TechNodeGraphic>(transform).GetEnumerator();

		while(it.MoveNext())
		{
			TechNodeGraphic node = (TechNodeGraphic)it.Current;
			node.SetUnLockView();

			node.SetUpgradePastille();

			node.RefreshGraphic();
		}

		if(m_curentNode!=null)
		{
			TechNodeDescriptor desc = NodeDescriptionPanel.GetComponent<TechNodeDescriptor>();
			desc.SetDescription(m_curentNode.Node);
		}

		SetUpgradePastille();
	}

	void SetUpgradePastille()
	{
		// Hidden first so it clears when no son is upgrading; shown as soon as any son is.
		Colck.SetActive(false);
		for(int i=0;i<m_techBranch.Sons.Count;i++)
		{
			TechNode node = m_techBranch.Sons[i];

			if(node.IsUpgrading())
			{
				Colck.SetActive(true);
				break;
			}
		}
	}

	void CreateTree()
	{

		BranchGrid = GenericTool.GetComponentInChildren<UIGrid>(BranchPanel.transform);


        // Each node gets a distinct two-digit name counting down: three sons become node99,
        // node98, node97, and the threshold node node96.
        int index = 99;
		foreach(TechNode node in m_techBranch.Sons)
		{

			GameObject nodeObject = Instantiate(BranchNodePrefab) as GameObject;
			nodeObject.name = "node" + (index--).ToString("D2");
			PrepareTreeNode(nodeObject, node);
			
		}


		GameObject nodeObject1 = Instantiate(BranchNodeSeuilPrefab) as GameObject;
		nodeObject1.name = "node" + (index--).ToString("D2");
		// The threshold node gets the same vertical and horizontal drag panels as the regular
		// nodes.
		MultipleUIDragPanelContents CompNode4 = nodeObject1.GetComponent<MultipleUIDragPanelContents>();
		CompNode4.VerticaldraggablePanel = BranchPanel.GetComponent<UIDraggablePanel>();
		CompNode4.HorizontaldraggablePanel = NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);


		nodeObject1.transform.parent = BranchGrid.transform;
		nodeObject1.transform.localScale = Vector3.one;
		nodeObject1.transform.localPosition = Vector3.zero;

		BranchGrid.repositionNow = true;

		// With six or fewer children nothing needs scrolling, so the scrollbar and vertical drag
		// are turned off.
		if(BranchGrid.transform.childCount < 7)
		{
			ScrollBar.SetActive(false);
			BranchPanel.GetComponent<UIDraggablePanel>().enabled = false;
		}
				// StartCoroutine does not run on an inactive object, hence the check; the
				// coroutine resets the scrollbar after 0.1 seconds.
				if(gameObject.activeInHierarchy)
					StartCoroutine(EnableScrollBar());

	}

	IEnumerator EnableScrollBar()
	{
		yield return new WaitForSeconds(0.1f);
		ScrollBar.SetActive( BranchGrid.transform.childCount > 6);
	}

	void PrepareTreeNode(GameObject prefabNode, TechNode node)
	{
		
		prefabNode.transform.parent = BranchGrid.transform;
		prefabNode.transform.localScale = Vector3.one;
		prefabNode.transform.localPosition = Vector3.zero;
		
		TechNodeGraphic curNodeGraphic = prefabNode.GetComponent<TechNodeGraphic>();
		MultipleUIDragPanelContents CompNode = prefabNode.GetComponent<MultipleUIDragPanelContents>();
		
		CompNode.VerticaldraggablePanel = BranchPanel.GetComponent<UIDraggablePanel>();
		CompNode.HorizontaldraggablePanel = NGUITools.FindInParents<UIDraggablePanel>(this.gameObject);
		
		curNodeGraphic.Node = node;
		curNodeGraphic.BranchColor = BranchColor;
		curNodeGraphic.PrepareNode();
		curNodeGraphic.SetUnLockView();
		
	}

	TechNodeGraphic m_curentNode;
	/// <summary>
	/// Vertical drag is enabled only with more than six children. A previous selection is cleared
	/// and plays the focus sound, while a first selection plays the open sound.
	/// </summary>
	public void OnNodeSelected(TechNodeGraphic graphNode)
	{
		BranchPanel.GetComponent<UIDraggablePanel>().enabled = BranchGrid.transform.childCount > 6;

		OnBranchSelect(true);

		string audioName = string.Empty;

		if(m_curentNode!=null)
		{
			m_curentNode.OnSelec(false);
			
			audioName = "Gui_TechTree_Slot_Focus";
		}
		else
		{
			audioName = "Gui_TechTree_Category_Open";
		}

		AudioController.Play(audioName);

		m_curentNode = graphNode;
		
		m_curentNode.OnSelec(true);

		StartCoroutine(DrawNodePanel(m_curentNode.Node));
		

	}


	public void OnFirstGoToClicked()
	{

		if (m_curentNode.Node.GetPreTech() == null)
		{
			/// 如果没有前置科技，则需要前置建筑
			GoToPreBuild();
		}
		else
		{
			/// 否则就需要前置科技
			StartCoroutine(GoToPreTech());
		}
	}
	
	public void OnSecondGoToClicked()
	{
		/// 此处请求跳转的都是前置建筑。有前置科技时，会跳转2次，每次科技或建筑txt配置，只可以有1个前置。
		GoToPreBuild();
	}


	public void GoToPreBuild()
	{
		dataconfig.BuildConfig preBuild = m_curentNode.Node.GetPreBuild();
		if(preBuild != null)
		{
			// A required level of zero or less shows the Tech8 warning instead of jumping.
			if (m_curentNode.Node.preBuildLv > 0)
			{
				Messenger.Broadcast("MSG_TECHTREE_CLOSE_TECHLAB_IMMEDIATLY");

				// The building is looked up by the name Building_ plus the config type, so that
				// object must exist in the scene.
				GameObject buildingObject = GameObject.Find("Building_" + preBuild.type);

	            
				CreationCameraUpdater.Instance.SetDestination(buildingObject.transform.position);

				Messenger.Broadcast<int>("MSG_BUILDING_CALL_MENU",preBuild.type);
			}
			else
			{
				MessageTips.CreateWarningTips(GameTools.GetText("Tech8"), null);
			}
		}
	}

	public IEnumerator GoToPreTech()
	{
		// The clip x is zeroed before measuring and restored unchanged when the prerequisite has
		// no graphic.
		Vector4 cliprange = DragPanel.GetComponent<UIPanel>().clipRange;
		DragPanel.GetComponent<UIPanel>().clipRange = new Vector4(0,cliprange.y,cliprange.z,cliprange.w);

		Vector3 to = Vector3.zero;

		TechNodeGraphic Graphic = TreeRoot.GetGraphicById(m_curentNode.Node.GetPreTech());
		if(Graphic != null)
		{
			// The panel moves by the negative of the target's local x so the prerequisite lands at
			// the origin: a node at x 300 gives to.x -300 and a clip x of 300.
			Vector3 pos = DragPanel.transform.InverseTransformPoint( Graphic.transform.position );
			to.x -= pos.x;
		}
		else
		{
			DragPanel.GetComponent<UIPanel>().clipRange = cliprange;
			yield break;
		}

		TweenPosition UITweener = DragPanel.GetComponent<TweenPosition>();
		
		UITweener.duration = 0.1f;
		UITweener.from = new Vector3( DragPanel.transform.localPosition.x,0,0);
		UITweener.to = to;
		UITweener.Reset();
		UITweener.enabled = true;

		DragPanel.GetComponent<UIPanel>().clipRange = new Vector4(-to.x,cliprange.y,cliprange.z,cliprange.w);

		// Dragging and auto-centring pause during the 0.1 second tween and resume before the
		// prerequisite node is clicked.
		DragPanel.GetComponent<UIDraggablePanel>().forceItemOnCenter = false;
		DragPanel.GetComponent<UIDraggablePanel>().enabled = false;
		
		yield return new WaitForSeconds(0.1f);
		
		DragPanel.GetComponent<UIDraggablePanel>().forceItemOnCenter = true;
		DragPanel.GetComponent<UIDraggablePanel>().enabled = true;


		Graphic.OnSingleClick();



	}

	IEnumerator DrawNodePanel(TechNode node)
	{
		// An anticipated scale of 2 lets the drag panel centre on the wide width right away; the
		// box itself grows only after m_transitionStepTime, when m_CollidExpectedBox becomes 2.
		m_CollidExpectedBoxAnticipation = 2;

		if(m_CollidBoxScale!=m_CollidExpectedBoxAnticipation)
		{
			UIDragPanelContents panelContent = this.GetComponent<UIDragPanelContents>();
			panelContent.draggablePanel.ForceItemOnCenter(panelContent,GetBoxWidthAnticipation());
		}

		RecenterTimer=0.25f;
		
		yield return new WaitForSeconds(m_transitionStepTime);

		// Each wait is followed by a selection check, so unselecting the branch mid-animation
		// stops the description from opening.
		if(!m_Selected) yield break;

		m_CollidExpectedBox = 2;
		RecenterTimer = 0.25f;

		TechNodeDescriptor desc = NodeDescriptionPanel.GetComponent<TechNodeDescriptor>();
		desc.SetDescription(node);

		yield return new WaitForSeconds(1/AnimationSpeed);

		if(!m_Selected) yield break;

		if(m_curentNode!=null)
		{
			NodeDescriptionPanel.SetActive(true);

			yield return new WaitForSeconds(0.01f);
		}

	}

	public void OnNodeBuy()
	{
		// Every blocker clears gogogo but all are still checked, so low money, a running tech
		// upgrade and a lab upgrade can each show their feedback on one click.
		bool gogogo = true;

		if(!m_curentNode.Node.IsMoneyEnough())
		{
			gogogo = false;

			TechNodeDescriptor desc = NodeDescriptionPanel.GetComponent<TechNodeDescriptor>();
			StartCoroutine(PlayLabelAnimations(desc.m_studyText.gameObject));
			StartCoroutine(PlayLabelAnimations(m_curentNode.Cost.gameObject));

		}

		TechNode upgrade = Framework.GameKernel.Get<TechTreeSystem>().GetCurUpgradTechByLab((BuildingType)m_curentNode.Node.m_labId);
		if(upgrade!=null)
		{
			gogogo = false;

			int diaForRapid = AccelerateFormule.GetDiamondByFormule((int)upgrade.timePro.m_curSec, AccelerateFormule.FormuleType.TechUpgrade);

			// A diamond cost of zero or less picks a different prompt text.
			string promptString = diaForRapid <= 0 ? "Tech7" : "Tech1";

			MessageValidationDlg.CreatePayValidation(string.Empty, string.Format(GameTools.GetText(promptString), GameTools.GetText(upgrade.m_nameKey),diaForRapid), MessageValidationDlg.PurchaseType.Diamond, diaForRapid , upgrade.SendRapidMsg );
		}

		// The lab building must be present in dicBuidings under the node's lab id.
		BuildingData curBuild = Framework.GameKernel.Get<BuildingsManager>().dicBuidings[m_curentNode.Node.m_labId];
		if(curBuild.status == BuildingStatus.Upgrade)
		{
			gogogo = false;
			int diaForRapid = AccelerateFormule.GetDiamondByFormule((int)curBuild.UpProgress.m_curSec, AccelerateFormule.FormuleType.BuildingUpgrade);

			string stringFormula = diaForRapid <= 0 ? "building290" : "building288";
			
			string title = GameTools.GetText("building13");
			string message = string.Format(GameTools.GetText(stringFormula), diaForRapid, curBuild.name);
			
			MessageValidationDlg.CreatePayValidation(title,message,MessageValidationDlg.PurchaseType.Diamond,diaForRapid,()=>{curBuild.DoAccelerate(1);});
		}

		if(gogogo)
		{
			cs.CSUpgradeTechReq UpgradeRequire = new cs.CSUpgradeTechReq();
			UpgradeRequire.TechKey = m_curentNode.Node.m_techId.ToString();
			Framework.GameKernel.Get<Network.BussicnessServer>().SendMsg(10505u, UpgradeRequire, UpgradeTechReceive);
		}
		else
		{
			AudioController.Play("Gui_Wrong_Gen");
		}
	}
	
	public void UpgradeTechReceive(uint cmdId, uint uSeqID, cs.EnmStatusCode result, byte[] RecvMsg, byte[] SendMsg)
	{
		// Only a success status carrying tech info starts the node's timer, from the server's
		// remaining time; other results change nothing.
		if(result == cs.EnmStatusCode.ENM_STATUS_CODE_SUCC)
		{
			cs.CSUpgradeTechRes UpgradeRespond = Network.PackCodec.Deserialize<cs.CSUpgradeTechRes>(RecvMsg);
			
			if (UpgradeRespond.PlayerTechInfo != null)
			{
				TechNode node = Framework.GameKernel.Get<TechTreeSystem>().GetTechNodeByTechId(UpgradeRespond.PlayerTechInfo.TechKey);
				node.Upgrade(UpgradeRespond.PlayerTechInfo.RemainTime);
			}
		}
	}

	public void OnNodeRapid()
	{
		m_curentNode.Node.Rapid();
	}

	IEnumerator PlayButtosnAnimations(GameObject button)
	{

		GenericTool.TweenBumpBounce( button, 0.15f, 1f, 0.9f);

		yield return new WaitForSeconds(0.5f);

		UIWidget[] widgets = button.GetComponentsInChildren<UIWidget>();
		foreach(UIWidget wid in widgets)
		{
			TweenAlpha.Begin(wid.gameObject,0.5f,0);
		}

		yield return new WaitForSeconds(0.5f);

	}
	
	IEnumerator PlayLabelAnimations(GameObject label)
	{
		// The label jumps to 1.2 times its scale and tweens back over 0.5 seconds while its colour
		// fades from red to grey over 1 second; both tweens share group 10.
		Vector3 baseScale = label.transform.localScale;
		label.transform.localScale = label.transform.localScale * 1.2f;
		TweenScale ts = TweenScale.Begin(label,0.5f, baseScale);
		ts.tweenGroup = 10;

		label.GetComponent<UILabel>().color = Color.red;
		TweenColor tc = TweenColor.Begin(label, 1, new Color(0.33f,0.33f,0.33f));
		tc.tweenGroup = 10;

		yield return new WaitForSeconds(1f);
	}

	public void OnNodeUnSelected()
	{
		if(m_curentNode!=null)
		{
			m_curentNode.OnSelec(false);
			
			AudioController.Play("Gui_TechTree_Category_Close");
		}

		m_curentNode = null;

		NodeDescriptionPanel.SetActive(false);

		// Forces at least one more Update pass while the box is still wider than 1, so it shrinks
		// back.
		m_ForceUpdate = (m_CollidBoxScale>1);
		m_CollidExpectedBox = 1;
		m_CollidExpectedBoxAnticipation = 1;
	}

	public void OnUnSelect()
	{
		// A negative timer ends the recentring window at once, so NeedRefresh stops asking to
		// recentre.
		RecenterTimer = -1;
		OnNodeUnSelected();

		useBoxMargin = false;
		ComputeBoxSize();

		m_tweener.Play(false);
	}
	
	public void OnBranchSelect(bool Select)
	{
		if(Select)
		{
			m_Selected = true;
			OnSelectMyself();
			// Parents receive OnBranchSelected with this branch as argument.
			SendMessageUpwards("OnBranchSelected",this);
		}
		else
		{
			m_tweener.Play(Select);

			m_Selected  =false;
			OnUnSelect();
		}
	}


	bool m_Selected = false;

	float m_CallNeedRefresh = 0;

	bool useBoxMargin = false;

	float RecenterTimer = 0;

	void OnSelectMyself()
	{
		m_tweener.Play(true);
		
		// useBoxMargin is false until the branch is selected, so the switch sound plays only on
		// the first selection.
		if(!useBoxMargin)
		{
			AudioController.Play("Gui_TechTree_Category_Swich");
		}

		// Both timers make Update keep sending NeedRefresh for half a second.
		RecenterTimer = 0.5f;
		m_CallNeedRefresh = 0.5f;

		useBoxMargin=true;
		ComputeBoxSize();

	}
	
	IEnumerator SetWideActive()
	{
		yield return new WaitForSeconds(0.5f);
	}


	UIGrid BranchGrid;
	UISprite GreyBG;



	public void Update()
	{
		if(GameTools.Player == null)
			return;

		RecenterTimer -= Time.deltaTime;

		// The first frame with a player stores the starting position used by
		// GetBoxWidthAnticipation.
		if(m_InitialPosition == Vector3.zero)
		{
			m_InitialPosition = transform.localPosition;
		}

		// The argument is true while a node is selected or the recentring timer runs.
		if(m_LastScale != transform.localScale
		   || m_CallNeedRefresh>0)
		{
			SendMessageUpwards("NeedRefresh", (m_curentNode!=null || RecenterTimer > 0 ));
			m_LastScale = transform.localScale;
		}

		m_CallNeedRefresh-= Time.deltaTime;

		// Stops here once the scale has reached its target, unless forced.
		if(m_CollidBoxScale == m_CollidExpectedBox && !m_ForceUpdate) return;

		m_ForceUpdate = false;

		m_LastScale = transform.localScale;

		SendMessageUpwards("NeedRefresh",(m_curentNode!=null));

		float dec = 0;

		// Moves toward the target at AnimationSpeed per second; at 4, going from 1 to 2 takes 0.25
		// seconds, and the clamp stops any overshoot at the bound.
		if(m_CollidBoxScale>m_CollidExpectedBox)
		{
			dec= - Time.deltaTime * AnimationSpeed;
		}
		else
		{
			dec= Time.deltaTime * AnimationSpeed;
		}

		m_CollidBoxScale+= dec;

		m_CollidBoxScale = Mathf.Clamp(m_CollidBoxScale,1,2);

		ComputeBoxSize();

		// Offsets are linear in scale: at 2 the branch panel sits at x -128, the title at -210 and
		// the scrollbar at 125.
		BranchPanel.transform.localPosition = new Vector3(-3-125 * (m_CollidBoxScale-1),BranchPanel.transform.localPosition.y);
		BranchTitle.localPosition = new Vector3(-85-125 * (m_CollidBoxScale-1),BranchTitle.localPosition.y);


		if(ScrollBar != null)
			ScrollBar.transform.localPosition = new Vector3(125 * (m_CollidBoxScale-1), ScrollBar.transform.localPosition.y);

		// Alpha runs from 0 when narrow to 1 when wide.
		GreyBG.alpha = m_CollidBoxScale-1;

		SetVisualSize();
	}



	void ComputeBoxSize()
	{
		int boxmargin = HalfSizeBoxMarge?BoxMargin/2:BoxMargin;

		BoxCollider box = collider as BoxCollider;
		if(box!=null)
		{
			// With a BoxWidth of 200 at scale 1.5 the lerp gives 325; with full margin 45 is
			// added, for 370.
			float sizeToApply = Mathf.Lerp(BoxWidth,BoxWidthWide,m_CollidBoxScale-1);

			if(useBoxMargin)
			{
				sizeToApply += boxmargin * m_CollidBoxScale;

				// The centre shifts by half the width beyond 202 + 250 × (scale - 1), so the
				// collider's left edge stays with the visual's.
				if(HalfSizeBoxMarge)
					box.center = new Vector3( (sizeToApply-(202+250*(m_CollidBoxScale-1)))/2	,0,0	);
			}
			else
			{
				box.center = Vector3.zero;
			}

			box.size = new Vector3(sizeToApply,760,1);
		}
	}

	Vector3 GetBoxWidthAnticipation ()
	{
		int boxmargin = HalfSizeBoxMarge?BoxMargin/2:BoxMargin;

		float boxWidth = boxmargin * m_CollidExpectedBoxAnticipation +	Mathf.Lerp(BoxWidth,BoxWidthWide,m_CollidExpectedBoxAnticipation-1);
		// With full margin at scale 2 the width is 60 + 450 = 510, giving an offset of 510 / 2 ×
		// 1.55 - 100 = 295.25.
		return m_InitialPosition+new Vector3(boxWidth/2 * 1.55f - 100,0,0);
	}

	void SetVisualSize()
	{

		UISprite[] sprites = Visual.GetComponentsInChildren<UISprite>();
		foreach(UISprite sprite in sprites)
		{
			// Each sprite grows by 250 per unit of scale over its stored width, so a 100-wide
			// sprite becomes 350 when wide; every sprite found here needs an entry from
			// Initialize.
			sprite.width = (int)(SpriteToBaseSize[sprite] + 250 * (m_CollidBoxScale-1)  );
		}


	}


}
