/*
 * Shows a confirmation popup and, if the player accepts, moves to the shop scene and opens a shop
 * page. Start creates the popup from PopupPrefab and wires its accept and refuse callbacks, which
 * default to LoadShopScene and DestroyValidation. LoadShopScene renders the current view into a
 * RenderTexture and shows it on RenderTarget as a cover during the switch. It then loads
 * "ShopScene" and calls OnOpenShop, which activates the shop object named GameObjectName. Money,
 * XP and store data given to Initialise stay on this object until a ScoringShopListener is added
 * to the shop root, so Initialise should run before the player accepts.
 */
using UnityEngine;
using System.Collections;

public class OpenShopCurencyPage : MonoBehaviour {
	public string GameObjectName;
	public string PageToOpen;
	public string SoundOnOpening;
	public GameObject PopupPrefab;
	public Camera MyCamera;
	public UITexture RenderTarget;
	/// <summary>
	/// Both callbacks are read only in CreateShopPopup, which Start reaches before its first yield,
	/// so a caller must assign them before Start to replace the defaults; a null one gets the
	/// default handler.
	/// </summary>
	[System.NonSerialized][HideInInspector] public ButtonValidate.PressedAction ValidateAction = null;
	[System.NonSerialized][HideInInspector] public ButtonValidate.PressedAction RefuseAction = null;

    /// <summary>
    /// Set only by Initialise; DefaultCloseAction reads them once the shop scene is open, and
    /// m_shortRibbon picks which navigation ribbon OnOpenShop shows.
    /// </summary>
    private int m_moneyToAdd;
	private int m_xpToAdd;
	private GameStoreDatas m_gameData = null;
	private ShopValidationWindow m_validation = null;
    private bool m_shortRibbon = true;


	// Use this for initialization
	void Start () 
	{
		StartCoroutine(ShowPage());
	}
	
	IEnumerator ShowPage()
	{
		// Keeps this object, and with it the coroutines it runs, alive through the scene change
		// made by LoadShopSceneCoroutine.
		DontDestroyOnLoad(gameObject);
		CreateShopPopup();
        yield return new WaitForSeconds(0.1f);
	}

	private void CreateShopPopup()
	{
		GameObject popup = Instantiate(PopupPrefab, new Vector3(8000.0f, 5000.0f, 300), Quaternion.identity) as GameObject;
		popup.name = "Popup";
		
		m_validation = popup.GetComponent<ShopValidationWindow>();
		popup.SetActive(true);
		
		if(ValidateAction == null) {
			ValidateAction = LoadShopScene;
		}
		
		if(RefuseAction == null) {
			RefuseAction = DestroyValidation;
		}
		
		m_validation.Validate = ValidateAction;
		m_validation.Refuse = RefuseAction;
		
		m_validation.SetMoneyButton(false);

		m_validation.ChangeText(string.Empty, "SCA3");
	}
	
	/// <summary>
	/// Refuse handler: re-enables the collider of the object named "RetryButton", then removes the
	/// popup and this object.
	/// </summary>
	public void DestroyValidation() {
        GameObject.Find("RetryButton").collider.enabled = true;
		Destroy(GameObject.Find("Popup"));
		Destroy(this.gameObject);
	}

	// trick rendertexture to save performance ! (only for tech_tree)
	RenderTexture DrawToTexture()
	{
		// Each camera below draws into this one texture in turn: the main camera first, then the
		// scoring and validation cameras if found, so later ones draw on top. Each target is reset
		// to null afterwards so the camera renders to screen again.
		RenderTexture renderTexture = new RenderTexture(
			(int)Camera.main.pixelWidth, (int)Camera.main.pixelHeight, 0, RenderTextureFormat.ARGB32);
		
		Camera.main.targetTexture = renderTexture;
		Camera.main.Render();
		Camera.main.targetTexture = null;

		// Scoring camera in scoring scene
		GameObject scoringObject = GameObject.Find("ScoringCamera");
		Camera scoringCamera = scoringObject != null ? scoringObject.GetComponent<Camera>() : null;
		if(scoringCamera != null)
		{
			scoringCamera.targetTexture = renderTexture;
			scoringCamera.Render();
			scoringCamera.targetTexture = null;
		}

		GameObject validationObject = GameObject.Find("ValidationCamera");
		Camera validationCamera = validationObject != null ? validationObject.GetComponent<Camera>() : null;
		if(validationCamera != null)
		{
			validationCamera.targetTexture = renderTexture;
			validationCamera.Render();
			validationCamera.targetTexture = null;
		}

		return renderTexture;
	}
	
	public void LoadShopScene() {
		StartCoroutine(LoadShopSceneCoroutine());
	}
	
	IEnumerator LoadShopSceneCoroutine() {
		m_validation.EnableWindow(false);
		
		yield return new WaitForSeconds(0.1f);
		
		// transition level
		RenderTexture rt = DrawToTexture();
		
		Destroy(GameObject.Find("Popup"));
		
		UITexture tex = RenderTarget;
		tex.mainTexture = rt;
		
		UIRoot treeUIRoot = GetComponentInChildren<UIRoot>();
		// Sizes the cover from the UI root's manual height and the camera's aspect; for example a
		// height of 640 and an aspect of 1.5 give a texture 960 wide and 640 high.
		tex.height = treeUIRoot.manualHeight;
		tex.width = (int)(treeUIRoot.manualHeight * MyCamera.aspect);
		
		MyCamera.gameObject.SetActive(true);

		// The short waits around the level load give it time to finish before OnOpenShop looks up
		// the shop object by name.
		yield return new WaitForSeconds(0.1f);
		Utility.LoadLevel("ShopScene");
		yield return new WaitForSeconds(0.1f);
		
		OnOpenShop(DefaultCloseAction);
	}
	
	/// <summary>
	/// Default listener: hands the values stored by Initialise to a new ScoringShopListener on the
	/// shop root.
	/// </summary>
	void DefaultCloseAction(ShopRootUI shopRoot){
		ScoringShopListener d= shopRoot.gameObject.AddComponent<ScoringShopListener>();
		d.Initialise(this.m_moneyToAdd, this.m_xpToAdd, this.m_gameData);
	}
	
	/// <summary>
	/// The optional closeListener runs with the shop root before ShopRootUI.OnOpenShop, and all
	/// tweeners under the shop object are then reset and replayed.
	/// </summary>
	public void OnOpenShop(System.Action<ShopRootUI> closeListener) {
		AudioController.Play(SoundOnOpening);
		GameObject obj = GameObject.Find(GameObjectName);
		if(obj != null) {
			for(int i=0;i<obj.transform.childCount; ++i) {
				Transform child = obj.transform.GetChild(i);
				child.gameObject.SetActive(true);
			}
		}
		ShopRootUI shopRoot = obj.GetComponent<ShopRootUI>();
		if(closeListener !=null){
			closeListener(shopRoot);
		}
		
		GameObject treeObject = GameObject.Find("TechTreeRenderTexture");
		if(treeObject != null) {
			treeObject.SetActive(false);
		}
        
		shopRoot.OnOpenShop();
        shopRoot.NavRibbonShort.SetActive(m_shortRibbon);
        shopRoot.NavRibbon.SetActive(!m_shortRibbon);

		// Only a non-empty PageToOpen switches the shop to a specific page.
		if(string.IsNullOrEmpty(PageToOpen) == false) {
			obj.transform.GetComponentInChildren<ShopRootUI>().SetSpecificPage(PageToOpen, false);
		}
		
		/* swim lane */
		UITweener[] tws = obj.GetComponentsInChildren<UITweener>();
		foreach(UITweener tween in tws) {
				tween.Reset();
				tween.Play(true);
		}
	}

	public void Initialise(int moneyToAdd, int XpToAdd, GameStoreDatas gamedata, bool shortRibbon = true)
	{
        m_shortRibbon = shortRibbon;
		this.m_moneyToAdd = moneyToAdd;
		this.m_xpToAdd = XpToAdd;
		this.m_gameData = gamedata;
	}
}
