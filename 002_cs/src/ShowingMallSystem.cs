/*
 * Runs the mall dialog: it builds the top category menu, animates the dialog in and out, mirrors
 * the player's currencies and can jump straight to a category. The static Create(JumpShopSystem,
 * ...) keeps one instance in _showingMallSystem, disables the level camera, calls OnCreate and,
 * when the jump target matches a top category, schedules OverSecondMenuItemType. Awake hands the
 * dialog's menus and anchors to the shared ShowingMallMgr and records the second and third panels'
 * clip and position, which closing and going back restore.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Logger = UnityEngine.Logger;

public class ShowingMallSystem : UIDialog {
	public int AgeNum = 6;
	/// <summary>
	/// Number of top-menu entries GenerateInitItem builds, six categories each.
	/// </summary>
	int AgeSum = 1;
	public GameObject TopAndBottomPanel;
	public GameObject ParentOneMenuGrid;
	public GameObject ParentSecondMenuOneGrid;
	public GameObject ParentSecondMenuTwoGrid;
	public GameObject SecondTypeOnePrefab;
	public GameObject SecondTypeSecondPrefab;
	public GameObject PerfabTopNemu;
	public GameObject CloseGameObject;
	public GameObject BackGameObject;
	
	public GameObject FirstShowMenu;
	public GameObject SecondShowMenu;
	public GameObject ThridShowMenu;
	
	public UILabel GoldSurrency;
	public UILabel DiamondSurrency;
	public UILabel StoneSurrency;
	public UILabel SkeelSurrency;
	public UILabel TopLabel;
	
	ShowingMallMgr showingMallMgr;
	public static ShowingMallSystem _showingMallSystem = null;
	Vector3 MenuOneGridVector;
	public GameObject TopGameObject;
	public GameObject BottomGameObject;
	public Transform anchorLeft;
	public Transform anchorRight;

	public GameObject EffectMallItem;

	public GameObject MallGuideColliderMask;
	public GameObject quitTree;




	/// <summary>
	/// InitMall must run before the panel reads below, since they go through
	/// showingMallMgr.SecondShowMenu and ThridShowMenu, which it sets. Clip ranges and positions
	/// are captured here, before any scrolling, for OnCloseSencondWidow and OnBackSencondWidow to
	/// restore.
	/// </summary>
	void Awake(){
		showingMallMgr = Framework.GameKernel.Get<ShowingMallMgr>();
        showingMallMgr.InitData();
		showingMallMgr.MaskSprite = MaskSprite;
		Reset();
		InitMall();
		TopLabel.text = GameTools.GetText("SCMT6");
		MenuOneGridVector = ParentSecondMenuOneGrid.transform.localPosition;
		showingMallMgr.MenuOneGridVector = MenuOneGridVector;
		showingMallMgr.AnchorLeft = anchorLeft;
		showingMallMgr.AnchorRight = anchorRight;


		UIPanel panel = showingMallMgr.SecondShowMenu.transform.GetComponent<UIPanel>();
		panelTemp = panel.clipRange;
		panelTrams = panel.transform.localPosition;

		UIPanel panel1 = showingMallMgr.ThridShowMenu.transform.GetComponent<UIPanel>();
		panelTemp1 = panel1.clipRange;
		panelTrams1 = panel1.transform.localPosition;
	}
    public Vector4 panelTemp;
    public Vector3 panelTrams;

    public Vector4 panelTemp1;
    public Vector3 panelTrams1;
	/// <summary>
	/// When the guide system is present, the collider mask is shown and it and quitTree are handed
	/// to the guide helper.
	/// </summary>
	void Start () {
		UIEventListener.Get (CloseGameObject).onClick = OnCloseMall;
		UIEventListener.Get (BackGameObject).onClick = OnBackMall;
		if (GuideManage.Instance != null) {
			MallGuideColliderMask.SetActive(true);
			GuideManage.Instance.GuideFinderHelper.MallMasks=MallGuideColliderMask;
			GuideManage.Instance.GuideFinderHelper.MallButtons.Add(quitTree);
		}
	}

	/// <summary>
	/// Walks entries under ParentOneMenuGrid and then their buttons, clicking each one whose
	/// CategoryId equals id; every button is expected to carry MallBaseType.
	/// </summary>
	public void OverSecondMenu(int id) {
		int FirstMenuGridCount = ParentOneMenuGrid.transform.childCount;
		for (int i = 0; i < FirstMenuGridCount; i++) {
			int SecondMenuGridCount = ParentOneMenuGrid.transform.GetChild(i).childCount;
			GameObject entry = ParentOneMenuGrid.transform.GetChild(i).gameObject;
			for (int j = 0; j < SecondMenuGridCount; j++) {
				MallBaseType baseTypeButton = entry.transform.GetChild(j).GetComponent<MallBaseType> ();
				if (baseTypeButton.CategoryId == id) {
					baseTypeButton.OnClickOneMenu(baseTypeButton.gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Uses the item-type click and shows the mask first. The last matching button is kept, and
	/// only when itemTypeId or itemId is non-zero does it open that item after 0.5 seconds; with no
	/// match nothing is scheduled.
	/// </summary>
	public void OverSecondMenuItemType(int id, int itemTypeId, int itemId = 0) {
		int FirstMenuGridCount = ParentOneMenuGrid.transform.childCount;

		MallBaseType baseTypeButton = null;
		MaskSprite.SetActive(true);
	
		for (int i = 0; i < FirstMenuGridCount; i++) {
			int SecondMenuGridCount = ParentOneMenuGrid.transform.GetChild(i).childCount;
			GameObject entry = ParentOneMenuGrid.transform.GetChild(i).gameObject;
			for (int j = 0; j < SecondMenuGridCount; j++) {
				MallBaseType categoryButton = entry.transform.GetChild(j).GetComponent<MallBaseType> ();
				if (categoryButton.CategoryId == id) {
					baseTypeButton = categoryButton;
					categoryButton.OnClickOneMenuByItemType(categoryButton.gameObject);
				}
			}
		}
		if(baseTypeButton != null) {
			if(itemTypeId != 0 || itemId != 0) {
				StartCoroutine(baseTypeButton.waitSecondItemType(0.5f, itemTypeId, itemId));
			}
		}
	}

	/// <summary>
	/// Restores the shader name saved in OnCreate, so OnCreate must have run before closing.
	/// </summary>
	void OnCloseMall(GameObject go) {
		showingMallMgr.MaskSprite.SetActive(false);
		AtlasMateral.shader = Shader.Find(materialName);

		StartCoroutine(OnCloseSencondWidow());
	}

/// <summary>
/// After 0.3 seconds, puts both panels back to their Awake clip and position, clears the manager's
/// clicked object and resets their SpringPanel to zero before closing.
/// </summary>
IEnumerator OnCloseSencondWidow () {
        yield return new WaitForSeconds(0.3f);
		UIPanel panel = showingMallMgr.SecondShowMenu.transform.GetComponent<UIPanel>();
		panel.clipRange=panelTemp;
		panel.transform.localPosition = panelTrams;
		
		UIPanel panel1 = showingMallMgr.ThridShowMenu.transform.GetComponent<UIPanel>();
		panel1.clipRange = panelTemp1;
		panel1.transform.localPosition = panelTrams1;
		
		showingMallMgr.OnClickOb = null;
		SpringPanel.Begin (panel.gameObject, Vector3.zero, 0);
		SpringPanel.Begin (panel1.gameObject, Vector3.zero, 0);

		OnClose ();
	}

	/// <summary>
	/// After the same restore as closing, Reset returns to the first menu, which is set to alpha 0
	/// and faded to 1 over 0.1 seconds, and the entries are rebuilt with flag 0.
	/// </summary>
	IEnumerator OnBackSencondWidow () {
        yield return new WaitForSeconds(0.3f);
		UIPanel panel = showingMallMgr.SecondShowMenu.transform.GetComponent<UIPanel>();
		panel.clipRange=panelTemp;
		panel.transform.localPosition = panelTrams;
		
		UIPanel panel1 = showingMallMgr.ThridShowMenu.transform.GetComponent<UIPanel>();
		panel1.clipRange = panelTemp1;
		panel1.transform.localPosition = panelTrams1;
		
		showingMallMgr.OnClickOb = null;
		SpringPanel.Begin (panel.gameObject, Vector3.zero, 0);
		SpringPanel.Begin (panel1.gameObject, Vector3.zero, 0);
		Reset();
		TweenAlpha.Begin (FirstShowMenu, 0.0f, 0.0f);
		TweenAlpha.Begin (FirstShowMenu, 0.1f, 1.0f);
		GenerateInitItem(AgeSum,0);
	}

	void OnBackMall(GameObject go) {
		showingMallMgr.MaskSprite.SetActive(false);
		StartCoroutine(OnBackSencondWidow());
	}

	/// <summary>
	/// Each entry takes six top categories in order, so shopTopArr needs at least entryCount*6 items.
	/// </summary>
	void GenerateInitItem(int entryCount,int flag=0) {
		for(int i = 0; i < entryCount; i++) {
			// 用来检测是否有有已经产生的prefabOne
			GameObject go = null;
			// An existing entry is found by name anywhere in the scene and reused, otherwise the
			// prefab is instantiated; index 0 gives "Entry_000".
			go = GameObject.Find("Entry_" + string.Format("{0:000}", i).ToString());
			if(go == null) {
				go = Instantiate(PerfabTopNemu) as GameObject;
			}

			go.name = "Entry_" + string.Format("{0:000}", i).ToString();
			go.transform.parent = ParentOneMenuGrid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			List<dataconfig.shopTopCategory> categoryInfo = new List<dataconfig.shopTopCategory>();
			// Entry i reads items i*6 to i*6+5; entry 1 reads items 6 to 11.
			for(int j = 0; j < 6 ; j++) {
				categoryInfo.Add(showingMallMgr.shopTopArr.items[j+i*6]);
			}
			go.GetComponent<MallOneMenuAge>().InitMallOneMenu(categoryInfo, flag);
		}
	}

	/// <summary>
	/// Every frame: the back button appears once TopLabel leaves the first-menu title (Reset hides
	/// it again), and each currency label shows its amount, with negatives shown as 0.
	/// </summary>
	void Update () {
		if (TopLabel.text != GameTools.GetText("SCMT6")) {
			BackGameObject.SetActive(true);
		}
        if (DataCenter.Instance.itemData.Gold < 0)
            GoldSurrency.text = 0.ToString();
        else
            GoldSurrency.text = DataCenter.Instance.itemData.Gold.ToString();

        if (DataCenter.Instance.itemData.Diamond < 0)
            DiamondSurrency.text = 0.ToString();
        else
        DiamondSurrency.text = DataCenter.Instance.itemData.Diamond.ToString();

        if (DataCenter.Instance.itemData.Stone < 0)
            StoneSurrency.text = 0.ToString();
        else
        StoneSurrency.text = DataCenter.Instance.itemData.Stone.ToString();

        if (DataCenter.Instance.itemData.Steel < 0)
            SkeelSurrency.text = 0.ToString();
        else
        SkeelSurrency.text = DataCenter.Instance.itemData.Steel.ToString();
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	void Reset() {
		TopLabel.text = GameTools.GetText("SCMT6");
		BackGameObject.SetActive(false);
		FirstShowMenu.SetActive(true);
		SecondShowMenu.SetActive(false);
		ThridShowMenu.SetActive(false);
	}
	void InitMall() {
		showingMallMgr.FirstShowMenu = FirstShowMenu;
		showingMallMgr.SecondShowMenu = SecondShowMenu;
		showingMallMgr.ThridShowMenu = ThridShowMenu;
		showingMallMgr.ParentSecondMenuOneGrid = ParentSecondMenuOneGrid;
		showingMallMgr.ParentSecondMenuTwoGrid = ParentSecondMenuTwoGrid;
		showingMallMgr.SecondTypeOnePrefab = SecondTypeOnePrefab;
		showingMallMgr.SecondTypeSecondPrefab = SecondTypeSecondPrefab;
		showingMallMgr.TopLabel = TopLabel;
	}

    /// <summary>
    ///  skip animation
    /// </summary>
    /// <returns></returns>
    IEnumerator SkipAnimationShow()
    {
        // Activates the dialog transparent, plays the opening sound and, after a zero-second wait,
        // slides the bars in without fading the first menu.
        TweenAlpha.Begin(gameObject, 0, 0);
        gameObject.SetActive(true);
        AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0.0f);
        yield return new WaitForSeconds(0.0f);
        SkipAnimation();
    }

    public void SkipAnimation()
    {
        // Top bar goes from y 50 to -40 and bottom bar from -40 to 35, each over 0.15 seconds
        // after a 0.15-second delay; ResetTopBottom reverses both.
        TweenPosition tweenTitle = UITweener.Begin<TweenPosition>(TopGameObject, 0.15f);
        tweenTitle.delay = 0.15f;
        tweenTitle.from = new Vector3(0f, 50f, 0f);
        tweenTitle.to = new Vector3(0f, -40f, 0f);

        TweenPosition tweenTabs = UITweener.Begin<TweenPosition>(BottomGameObject, 0.15f);
        tweenTabs.delay = 0.15f;
        tweenTabs.from = new Vector3(0f, -40f, 0f);
        tweenTabs.to = new Vector3(0f, 35f, 0f);
    }

	string materialName = null;
	public void OnCreate(int flag) {
		// Saves the atlas shader name for OnCloseMall, then swaps in the gray shader. Flag 0 plays
		// the full AnimationShow, any other flag the short slide, each only when LevelCreation
		// allows a dialog. Entries are rebuilt every time and FirstShowMenu starts transparent;
		// only OnContext fades it back in.
		materialName = AtlasMateral.shader.name;
		AtlasMateral.shader = Shader.Find("Custom/Transparent Colored(BlackIsGray)");
		CreationCameraUpdater.DontBlockCamera = true;
		MenusManager.Instance.IsUsed=true;

        if (flag == 0) {
            OnCreateOver();
        }
        if (flag != 0 && LevelCreation.Instance.CanShowDialog())
        {
            Framework.GameKernel.StartMonoCoroutine(SkipAnimationShow());
        }
		GenerateInitItem(AgeSum,flag );
		TweenAlpha.Begin (FirstShowMenu, 0.0f, 0.0f);
	}

    public void ResetTopBottom()
    {
        // Zero-duration tweens snap both bars back to their hidden spots, so the next opening
        // slides from the same start.
        TweenPosition tweenTitle = UITweener.Begin<TweenPosition>(TopGameObject, 0f);
        tweenTitle.delay = 0f;
        tweenTitle.from = new Vector3(0f, -40f, 0f);
        tweenTitle.to = new Vector3(0f, 50f, 0f);

        TweenPosition tweenTabs = UITweener.Begin<TweenPosition>(BottomGameObject, 0f);
        tweenTabs.delay = 0f;
        tweenTabs.from = new Vector3(0f, 35f, 0f);
        tweenTabs.to = new Vector3(0f, -40f, 0f);
    }

	public void OnCreateOver() {
        if (LevelCreation.Instance.CanShowDialog())
        {
                Framework.GameKernel.StartMonoCoroutine(AnimationShow());
        }		
	}

	/// <summary>
	///  Animation
	/// </summary>
	/// <returns></returns>
	IEnumerator AnimationShow() {
		// Activates transparent, waits 0.2 seconds, plays the sound, waits 0.2 more, then
		// OnContext fades the first menu in over 0.1 seconds and slides the bars.
		TweenAlpha.Begin(gameObject, 0, 0);
		gameObject.SetActive (true);
		yield return new WaitForSeconds(0.2f);
        AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0.0f);
		yield return new WaitForSeconds(0.2f);
		OnContext ();
	}

	protected override void OnContext() {
		TweenAlpha.Begin (FirstShowMenu, 0.1f, 1.0f);

		TweenPosition tweenTitle = UITweener.Begin<TweenPosition>(TopGameObject, 0.15f);
		tweenTitle.delay = 0.15f;
		tweenTitle.from = new Vector3(0f, 50f, 0f);
		tweenTitle.to = new Vector3(0f, -40f, 0f);
		
		TweenPosition tweenTabs = UITweener.Begin<TweenPosition>(BottomGameObject, 0.15f);
		tweenTabs.delay = 0.15f;
		tweenTabs.from = new Vector3(0f, -40f, 0f);
		tweenTabs.to = new Vector3(0f, 35f, 0f);
	}
	
	/// <summary>
	/// Pays the way.
	/// </summary>
	/// <param name="Index">Index.</param>
	public static void PayWay(JumpShopSystem Index,int itemTypeId=0,bool typeWay=false) {
		// Buys without opening the dialog: the enum name must equal some top category's
		// TransformIndex (the last match wins), and only then is GetItemId called with itemTypeId
		// and typeWay.
		int jumpIndex = 0;
		Framework.GameKernel.Get<ShowingMallMgr>().InitData();
		dataconfig.shopTopCategoryArray _shopTopArr = Framework.GameKernel.Get<ShowingMallMgr>().shopTopArr;
		for (int i = 0; i < _shopTopArr.items.Count; i++)
        {
			if(_shopTopArr.items[i].TransformIndex == Index.ToString()) {
					jumpIndex =_shopTopArr.items[i].categoryId;
			}
		}
		if (jumpIndex != 0) {
			Framework.GameKernel.Get<ShowingMallMgr>().GetItemId(itemTypeId,typeWay);
		}
	}
	
	
	/// <summary>
	/// Create this instance.
	/// </summary>
	public static ShowingMallSystem Create() {
		// Loads and instantiates the dialog prefab; this alone does not set _showingMallSystem.
		GameObject prefabDialog = (GameObject)Resources.Load("Prefab/Dialog/MallSystemDialog");
		var objDialog = Instantiate(prefabDialog) as GameObject;
		return objDialog.GetComponent<ShowingMallSystem> ();
	}
	
	public static void Create(JumpShopSystem Index, int itemTypeId = 0, int itemId = 0) {

		// The disabled camera is stored as FrontUI so OnClose can re-enable it.
		LevelCreation.Instance.CameraObject.GetComponent<Camera> ().enabled = false;
		Framework.GameKernel.Get<ShowingMallMgr>().FrontUI = LevelCreation.Instance.CameraObject;

		int jumpIndex = 0;
		Framework.GameKernel.Get<ShowingMallMgr>().InitData();
		dataconfig.shopTopCategoryArray _shopTopArr = Framework.GameKernel.Get<ShowingMallMgr>().shopTopArr;
		for (int i = 0; i < _shopTopArr.items.Count; i++)
		{
			if(_shopTopArr.items[i].TransformIndex == Index.ToString()) {
				jumpIndex =_shopTopArr.items[i].categoryId;
			}
		}
		// A match gives flag 1 and schedules OverSecondMenuItemType after a zero-second wait, so
		// it runs after OnCreate has built the entries.
		if(_showingMallSystem == null)
		_showingMallSystem=Create();
		if(jumpIndex == 0)
		_showingMallSystem.OnCreate(0);
		else
		_showingMallSystem.OnCreate(1);
		if(jumpIndex != 0) {
			Framework.GameKernel.StartMonoCoroutine(waitSecondItemType(jumpIndex, 0, itemTypeId, itemId));
		}
	}

	static IEnumerator waitSecond (int id,float s) {
		yield return new WaitForSeconds(s);
		_showingMallSystem.OverSecondMenu(id);
	}

	static IEnumerator waitSecondItemType (int id,float s, int itemTypeId, int itemId = 0) {
		yield return new WaitForSeconds(s);
		_showingMallSystem.OverSecondMenuItemType(id, itemTypeId, itemId);
	}

	static IEnumerator waitSecond (float s, int id, GameObject objDialog) {
		yield return new WaitForSeconds (s);		
		objDialog.GetComponent<ShowingMallSystem> ().OverSecondMenu(id);
	}

	public GameObject MaskSprite;
	/// <summary>
	/// Closes at once through the base class, returns to the first menu, clears the flags set in
	/// OnCreate and snaps the bars back; the camera is re-enabled only if Create stored one.
	/// </summary>
	public override void OnClose() {
		base.OnCloseImmediate();
		Reset();
		CreationCameraUpdater.DontBlockCamera=false;
		MenusManager.Instance.IsUsed=false;
		TweenAlpha.Begin (FirstShowMenu, 0.0f, 0.0f);
        ResetTopBottom();
		if (Framework.GameKernel.Get<ShowingMallMgr>().FrontUI != null)
		Framework.GameKernel.Get<ShowingMallMgr>().FrontUI.GetComponent<Camera> ().enabled = true;
	}
	
	/// <summary>
	/// OnCreate swaps this material's shader and OnCloseMall restores it.
	/// </summary>
	public Material AtlasMateral;
	
	
}
