/*
 * Shows a detail panel for one summoned unit, with a scrollable row below it for picking other
 * units of the same group. The static Create overloads save the level camera's enabled state, hide
 * the calling dialog and clear LevelCreation.MenuActivated, then reuse one shared instance and
 * call OnCreate. OnCreate has DefenseAttackUnitMgr rebuild its unit data, keeps the attacker or
 * defender list, finds the matching entry in tempUnitData, builds the selector row and fills the
 * panel. Closing reverses this: OnCloseUI restores the material's shader, waits 0.1 s, then
 * OnClose re-enables the cameras while waitSecond shows the calling dialog again and restores the
 * menu flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;

public class DefenseAttackUnitDialog : UIDialog {
	public GameObject DefenseAttackDialog;
	public GameObject BottomDialog;
	public GameObject ItemSelector;//DefenseUnitItem
	public GameObject ItemSelector1;

	public GameObject DestributeBase;//基础数值
	public GameObject DestributeSprecial;//特殊文本描述
	/// <summary>
	/// One bar per entry of tempUnitData.attrShow, so this list needs at least as many bars as the
	/// largest attrShow array.
	/// </summary>
	public List<GameObject> AttrUnitBar;//属性条
	public GameObject AttrParent;//属性条父级
	public GameObject SkillParent;//技能父级

	public UISprite UnitSprite;
	public UILabel UnitName;
	public UILabel UnitLv;
	public UILabel TotalNum;

	public UILabel skillName1Label;
	public UILabel skillName1DescrbLabel;
	public UILabel skillName2Label;
	public UILabel skillName2DescrbLabel;
	
	public GameObject CloseButton;
	public GameObject LeftArrow;

	public DefenseUnitStruct tempUnitData;

	public GameObject AnchorTopSprite;
	public GameObject AnchorBottomSprite;

	private DefenseAttackUnitMgr defenseAttackUnitMgr;
	private List<DefenseUnitStruct> units;

	public GameObject AttrUnitSkill1;
	public GameObject AttrUnitSkill2;
	public GameObject CenterAttr;
	
	/// <summary>
	/// Local position of CenterAttr, captured in OnCreate, where the first skill block is moved
	/// when the second one is hidden.
	/// </summary>
	private Vector3 AttrUnitSkillPosition;
	/// <summary>
	/// Set only by the three-argument Create, so CreateByMall keeps whatever value the last Create
	/// call left.
	/// </summary>
	private static bool IsPVPMercenary;

	public void Start(){
		UIEventListener.Get (CloseButton).onClick = OnCloseUI;

		DestributeBase.SetActive (false);
	}

	/// <summary>
	/// Snaps the unit sprite to transparent at the top anchor, so it does not stay visible during
	/// the 0.1 s wait.
	/// </summary>
	void OnCloseUI(GameObject go){
		TweenAlpha.Begin (UnitSprite.gameObject, 0f, 0f);
		TweenPosition UnitSpritePositionTween = UITweener.Begin<TweenPosition> (UnitSprite.gameObject, 0f);
		UnitSpritePositionTween.delay = 0f;
		UnitSpritePositionTween.to = AnchorTopSprite.transform.localPosition;

		// Restores the shader whose name OnCreate saved before it switched the shared atlas
		// material.
		AtlasMateral.shader = Shader.Find(materialName);

		StartCoroutine (waitSecond (0.1f));
	}

	private void OnFinalSelf(){
		this.gameObject.SetActive (false);
		this.OnFinal ();
	}

	/// <summary>
	/// OnFinalSelf runs only when LevelCreation allows the dialog to close, but the camera, menu
	/// and bottom-panel state below is restored either way.
	/// </summary>
	public override void OnClose ()
    {
		if(LevelCreation.Instance.CanCloseDialog())
        {
			TweenScale.Begin (gameObject, 0f, Vector3.one * 0.95f);
			TweenAlpha.Begin (gameObject, 0f, 0f);
			OnFinalSelf ();
		}
		Reset ();
        CreationCameraUpdater.DontBlockCamera = false;
        MenusManager.Instance.IsUsed = false;
		ResetBottom ();

		if(Framework.GameKernel.Get<ShowingMallMgr>().FrontUI!=null){
			Framework.GameKernel.Get<ShowingMallMgr>().FrontUI.GetComponent<Camera>().enabled = true;
		}

		// FWCameraState was saved by Create or CreateByMall before they disabled this camera.
		LevelCreation.Instance.CameraObject.GetComponent<Camera> ().enabled = FWCameraState;
	}

	/// <summary>
	/// Moves the bottom panel straight to y = -70, the start point that OnContext slides it up
	/// from.
	/// </summary>
	public void ResetBottom(){
		TweenPosition BottomPositionTween = UITweener.Begin<TweenPosition> (BottomDialog, 0f);
		BottomPositionTween.delay = 0f;
		BottomPositionTween.from = new Vector3 (0, 0, 0);
		BottomPositionTween.to = new Vector3 (0, -70, 0);
	}

	public Material AtlasMateral;
	private string materialName;
	
	/// <summary>
	/// typeByMall 0 takes unit levels from the mall list, and any other value takes them from the
	/// battle unit list. Unit counts and config text are added in both cases.
	/// </summary>
	public void OnCreate(int TypeId,int typeByMall) {
		// Saved so that OnCloseUI can look the original shader up again by name.
		materialName = AtlasMateral.shader.name;
		AtlasMateral.shader = Shader.Find("Unlit/Transparent Colored");
        CreationCameraUpdater.DontBlockCamera = true;
        MenusManager.Instance.IsUsed = true;
		OnCreateOver ();
		defenseAttackUnitMgr = Framework.GameKernel.Get<DefenseAttackUnitMgr>();
		// Must run first: it loads the base entries that the level, count and config passes below
		// fill in.
		defenseAttackUnitMgr.InitData();
        if (typeByMall == 0)
        {
            defenseAttackUnitMgr.AssayDefenseByMall();
        }
        else
        {
            defenseAttackUnitMgr.AssayDefenseByOther();
        }

		// Attackers hide the count label and defenders show it. For any other type, units is left
		// as it was.
		if(defenseAttackUnitMgr.AssayTypeID(TypeId) == UnitType.attacker){
			TotalNum.transform.parent.gameObject.SetActive(false);
			units = defenseAttackUnitMgr.GetAttackUnitStructSort();
		}else if(defenseAttackUnitMgr.AssayTypeID(TypeId) == UnitType.defender){
			TotalNum.transform.parent.gameObject.SetActive(true);
			units = defenseAttackUnitMgr.GetDefenseUnitStructSort();
		}

		InitItem (TypeId);

		if(IsPVPMercenary){
			BottomDialog.SetActive(false);
		}else{
			BottomDialog.SetActive (true);
			InitBottomSelectorData (TypeId);
		}

		// Read after the units list is built and before SetDisplayPanleShow, which passes it to
		// SetSkillDescribition.
		AttrUnitSkillPosition = CenterAttr.transform.localPosition;

		SetDisplayPanleShow ();
	}

	private void InitItem(int TypeId){

		// Keeps the first entry whose id equals TypeId. If none matches, tempUnitData keeps its
		// previous value.
		for(int i = 0;i < units.Count;i++){
			if(units != null){
				if(TypeId == units[i].id){
					tempUnitData = units[i];
					break;
				}
			}else{
				Debug.LogError("xlsx is error");
			}
		}
	}

	/// <summary>
	/// Runs after the 0.1 s delay set by OnCloseUI. It shows the calling dialog again and puts back
	/// the menu flag that Create saved.
	/// </summary>
	IEnumerator waitSecond(float s){ 
		yield return new WaitForSeconds(s);
		OnClose();
		if(ForwardDialogUI){
			ForwardDialogUI.SetActive(true);
		}
        LevelCreation.MenuActivated = MenuActivated;
	}

	/// <summary>
	/// Puts the sprite at the top anchor with zero alpha, fills it, and then tweens it to the
	/// bottom anchor over 0.5 s after a 0.5 s delay.
	/// </summary>
	public void SetDisplayPanleShow(){
		
		TweenAlpha.Begin (UnitSprite.gameObject, 0f, 0f);
		TweenPosition UnitSpritePositionTween = UITweener.Begin<TweenPosition> (UnitSprite.gameObject, 0f);
		UnitSpritePositionTween.delay = 0f;
		UnitSpritePositionTween.to = AnchorTopSprite.transform.localPosition;

		UnitName.GetComponent<UILabel>().text = GameTools.GetText(tempUnitData.name);//名字
		UnitLv.GetComponent<UILabel>().text = GameTools.GetText ("Unit_level", tempUnitData.lv);//等级
		TotalNum.GetComponent<UILabel>().text = tempUnitData.num.ToString();//数量

		UnitSprite.MakePixelPerfect();
		if (tempUnitData.groupType.ToLower() == UnitType.defender.ToString().ToLower()) {
			DestributeSprecial.GetComponent<UILabel>().text = GameTools.GetText(tempUnitData.specialDesc);//结尾文本描述
			SkillParent.SetActive(false);
			// Defender art is drawn 20% larger. Every other group uses scale 1.
			UnitSprite.transform.localScale = Vector3.one*1.2f;
		}else{
			SkillParent.SetActive(true);
			DestributeSprecial.GetComponent<UILabel>().text = GameTools.GetText(tempUnitData.specialDesc);//结尾文本描述
			UnitSprite.transform.localScale = Vector3.one;
		}
		// The sprite is sized to the atlas entry's inner rectangle. If the texture name is not in
		// the atlas, the previous sprite and size stay.
		var atlasSprite = UnitSprite.atlas.GetSprite(tempUnitData.textureName);
		if(atlasSprite != null){
			UnitSprite.spriteName = tempUnitData.textureName;
			UnitSprite.width = (int)atlasSprite.inner.width;
			UnitSprite.height = (int)atlasSprite.inner.height;
		}

		TweenAlpha.Begin (UnitSprite.gameObject, 0f, 1f);
		TweenPosition BottomDialogPositionTween = UITweener.Begin<TweenPosition> (UnitSprite.gameObject, 0.5f);
		BottomDialogPositionTween.delay = 0.5f;
		BottomDialogPositionTween.from = AnchorTopSprite.transform.localPosition;
		BottomDialogPositionTween.to = AnchorBottomSprite.transform.localPosition;

		SetActiveAttrUnitBar ();
		SetSkillDescribition ();

		defenseAttackUnitMgr = Framework.GameKernel.Get<DefenseAttackUnitMgr>();
		// Passes a hierarchy path under this dialog's own clone, so the shared attribute panel is
		// parented inside this dialog, not under the manager's default root.
		defenseAttackUnitMgr.ShowUnitInfoSystemOb (tempUnitData.id, tempUnitData.lv, "DefenseAttackUnitDialog(Clone)/UI Root (2D)/Camera/Anchor/BattleUnitDialog/Dloag", false, true);
	}

	/// <summary>
	/// Empty or null names and descriptions clear their labels. The second skill block ends up
	/// visible only when skillName2Descrb is non-empty, because that check runs last and sets it
	/// either way.
	/// </summary>
	private void SetSkillDescribition(){
		if (!string.IsNullOrEmpty(tempUnitData.skillName1))
		{
			skillName1Label.text = tempUnitData.skillName1;
		}
		else
		{
			skillName1Label.text = string.Empty;
		}
		
		if (!string.IsNullOrEmpty(tempUnitData.skillName1Descrb))
		{
			skillName1DescrbLabel.text = tempUnitData.skillName1Descrb;
		}
		else
		{
			skillName1DescrbLabel.text = string.Empty;
		}
		
		if (!string.IsNullOrEmpty(tempUnitData.skillName2))
		{
			skillName2Label.text = tempUnitData.skillName2;
		
			AttrUnitSkill2.SetActive(true);
			// The parent layout is refreshed so the two visible blocks are spaced again.
			AttrUnitSkill2.transform.parent.GetComponent<UILayoutGroup>().UpdateLayout();
		}
		else
		{
			skillName2Label.text = string.Empty;
			AttrUnitSkill2.SetActive(false);
			// With one skill, the first block moves to the centre position saved in OnCreate.
			AttrUnitSkill1.transform.localPosition = AttrUnitSkillPosition;
		}
		
		if (!string.IsNullOrEmpty(tempUnitData.skillName2Descrb))
		{
			skillName2DescrbLabel.text = tempUnitData.skillName2Descrb;
		
			AttrUnitSkill2.SetActive(true);
			AttrUnitSkill2.transform.parent.GetComponent<UILayoutGroup>().UpdateLayout();
		}
		else
		{
			skillName2DescrbLabel.text = string.Empty;
			AttrUnitSkill2.SetActive(false);
			AttrUnitSkill1.transform.localPosition = AttrUnitSkillPosition;
		}
	}

	/// <summary>
	/// Coroutine form of SetDisplayPanleShow. It waits one frame after the reset, keeps defenders
	/// at scale 1, and does not refresh the shared attribute panel.
	/// </summary>
	public IEnumerator SetDisplayPanle(){
		
		TweenAlpha.Begin (UnitSprite.gameObject, 0f, 0f);
		TweenPosition UnitSpritePositionTween = UITweener.Begin<TweenPosition> (UnitSprite.gameObject, 0f);
		UnitSpritePositionTween.delay = 0f;
		UnitSpritePositionTween.to = AnchorTopSprite.transform.localPosition;

		yield return 0;
		
		UnitName.GetComponent<UILabel>().text = GameTools.GetText(tempUnitData.name);//名字
		UnitLv.GetComponent<UILabel>().text = GameTools.GetText ("Unit_level", tempUnitData.lv);//等级
		TotalNum.GetComponent<UILabel>().text = tempUnitData.num.ToString();//数量

		if (tempUnitData.groupType.ToLower() == UnitType.defender.ToString().ToLower()) {
			DestributeSprecial.GetComponent<UILabel>().text = GameTools.GetText(tempUnitData.specialDesc);//结尾文本描述
			SkillParent.SetActive(false);
			UnitSprite.transform.localScale = Vector3.one;
		}else{
			SkillParent.SetActive(true);
			DestributeSprecial.GetComponent<UILabel>().text = GameTools.GetText(tempUnitData.specialDesc);//结尾文本描述
			UnitSprite.transform.localScale = Vector3.one;
		}

		var atlasSprite = UnitSprite.atlas.GetSprite(tempUnitData.textureName);
		
		if(atlasSprite != null){
			UnitSprite.spriteName = tempUnitData.textureName;
			UnitSprite.width = (int)atlasSprite.inner.width;
			UnitSprite.height = (int)atlasSprite.inner.height;
		}

		TweenAlpha.Begin (UnitSprite.gameObject, 0f, 1f);
		TweenPosition BottomDialogPositionTween = UITweener.Begin<TweenPosition> (UnitSprite.gameObject, 0.5f);
		BottomDialogPositionTween.delay = 0.5f;
		BottomDialogPositionTween.from = AnchorTopSprite.transform.localPosition;
		BottomDialogPositionTween.to = AnchorBottomSprite.transform.localPosition;

		SetActiveAttrUnitBar ();
		SetSkillDescribition ();
	}

	/// <summary>
	/// Hides all bars, then fills one bar per attrShow entry. Each entry is a 1-based index into
	/// attr, attrTexture and attrLabel. For example, attrShow {1, 8} shows attr[0] (life) as a
	/// number and index 7 as AttackType text.
	/// </summary>
	private void SetActiveAttrUnitBar(){
		for(int i = 0;i < AttrUnitBar.Count;i++){
			AttrUnitBar[i].SetActive(false);
		}

		for(int i = 0;i < tempUnitData.attrShow.Length;i++){
			AttrUnitBar[i].SetActive(true);
			AttrUnitBar[i].transform.Find("IconSprite").GetComponent<UISprite>().spriteName = tempUnitData.attrTexture[tempUnitData.attrShow[i] - 1];//index 0 - 11
			AttrUnitBar[i].transform.Find("IconSprite").GetComponent<UISprite>().MakePixelPerfect();

			AttrUnitBar[i].transform.Find("Content/LbTitle").GetComponent<UILabel>().text = GameTools.GetText (tempUnitData.attrLabel[tempUnitData.attrShow[i] - 1]);
			// Index 7 holds the attack type and index 6 the attack range. The manager zeroes both
			// numbers, so text is shown for them.
			if((tempUnitData.attrShow[i] - 1) == 7){
				AttrUnitBar[i].transform.Find("Content/LbText").GetComponent<UILabel>().text = GameTools.GetText (tempUnitData.AttackType);
			}else if((tempUnitData.attrShow[i] - 1) == 6){
				AttrUnitBar[i].transform.Find("Content/LbText").GetComponent<UILabel>().text = GameTools.GetText (tempUnitData.AttackTypeRange);
			}else{
				AttrUnitBar[i].transform.Find("Content/LbText").GetComponent<UILabel>().text = tempUnitData.attr[tempUnitData.attrShow[i] - 1].ToString ();
			}
			// Refreshes the layout after the text changes so the bar's title and value are placed
			// again.
			AttrUnitBar[i].transform.Find("Content").GetComponent<UILayoutGroup>().UpdateLayout();
			
		}
	}

	public GameObject ChooseItemGrid;

	private void InitBottomSelectorData(int TypeId){
		// Destroy is deferred until the end of the frame, so the old children are detached from
		// the grid first and are not laid out when the new items are added and repositioned.
		ClearGrid ();
		AddItemToInstantiate (TypeId);
		ChooseItemGrid.GetComponent<UIGrid>().Reposition();
		ChooseItemGrid.transform.parent.GetComponent<UIDraggablePanel>().ResetPosition();

		// Waits 0.2 s so the grid and panel have settled before the selected item shifts itself.
		StartCoroutine (AnimationWaitSecond ());
	}

	/// <summary>
	/// The row item built for the TypeId being shown. AnimationWaitSecond offsets it.
	/// </summary>
	private DefenseUnitItem selectorTemp;

	IEnumerator AnimationWaitSecond(){
		yield return new WaitForSeconds (0.2f);
		if(selectorTemp != null){
			selectorTemp.SetOffsetPosition();
		}
	}

	/// <summary>
	/// Makes one selector per entry in units, in list order. The grid's Reposition call lays them
	/// out afterwards.
	/// </summary>
	void AddItemToInstantiate(int TypeId){
		for(int i = 0;i < units.Count;i++){
			GameObject ItemSelectorTemp = Instantiate(this.ItemSelector) as GameObject;
			DefenseUnitItem defenseUnitItem = ItemSelectorTemp.GetComponent<DefenseUnitItem>();
			defenseUnitItem.MainDefenseSystem = this;
			defenseUnitItem.UnitStruct = units[i];
            ItemSelectorTemp.name = units[i].name;
			ItemSelectorTemp.transform.parent = ChooseItemGrid.transform;
            
			// Attacker icons are drawn at 0.7 and defender icons at 0.75. Any other group keeps
			// the prefab's icon scale.
			if(units[i].groupType.ToLower() == UnitType.attacker.ToString()){
				ItemSelectorTemp.transform.localScale = Vector3.one;
				ItemSelectorTemp.transform.FindChild("ItemSelector").localScale = Vector3.one*0.7f;
			}else if(units[i].groupType.ToLower() == UnitType.defender.ToString()){
				ItemSelectorTemp.transform.localScale = Vector3.one;
				ItemSelectorTemp.transform.FindChild("ItemSelector").localScale = Vector3.one*0.75f;
			}

			ItemSelectorTemp.transform.localPosition = Vector3.zero;

			Transform ItemSelectorParent = defenseUnitItem.transform.Find("ItemSelector");

			UISprite itemSelectorSprite = ItemSelectorParent.GetComponentInChildren<UISprite>();

			if(itemSelectorSprite == null){
				Debug.Log(units[i].textureName + " spritenot found ");
			}else{
				var atlasSprite = itemSelectorSprite.atlas.GetSprite(units[i].textureName);
				if(atlasSprite != null){
					itemSelectorSprite.spriteName = units[i].textureName;
					itemSelectorSprite.width = (int)atlasSprite.inner.width;
					itemSelectorSprite.height = (int)atlasSprite.inner.height;

					// The click box is the grid cell plus 4 in each direction. For example, a 100
					// × 80 cell gives a 104 × 84 collider.
					float colliderWidth = ItemSelectorTemp.transform.parent.GetComponent<UIGrid>().cellWidth + 4;
					float colliderHeight = ItemSelectorTemp.transform.parent.GetComponent<UIGrid>().cellHeight +4;

					ItemSelectorTemp.transform.GetComponent<BoxCollider>().size = new Vector3(colliderWidth,colliderHeight,1);
				}

				// Found only when the item has a UISprite child. Without one, selectorTemp is not
				// updated for this id.
				if(TypeId == units[i].id){
					selectorTemp = defenseUnitItem;
				}
			}
		}
	}

	/// <summary>
	/// Adds a placeholder cell: an ItemSelector copy with every sprite disabled, so it takes space
	/// in the grid but draws nothing.
	/// </summary>
	private void AddEmptyItemToGrid(){
		GameObject ItemSelectorTemp = Instantiate(this.ItemSelector) as GameObject;
		ItemSelectorTemp.transform.parent = ChooseItemGrid.transform;
		foreach(var sprite in ItemSelectorTemp.GetComponentsInChildren<UISprite>()){
			sprite.enabled = false;
		}
		ItemSelectorTemp.transform.localScale = Vector3.one;
	}

	private void ClearGrid(){
		for(int i = ChooseItemGrid.transform.childCount - 1; i >= 0; i--){
			Transform child = ChooseItemGrid.transform.GetChild(i);
			child.parent = null;
			Destroy(child.gameObject);
		}
	}

	/// <summary>
	/// Runs the open animation on the framework's coroutine host only if LevelCreation allows a
	/// dialog to be shown.
	/// </summary>
	public void OnCreateOver() {
		if(LevelCreation.Instance.CanShowDialog())
        {
			Framework.GameKernel.StartMonoCoroutine(AnimationShow());
		}
	}

	/// <summary>
	/// Activates the dialog at zero alpha, plays the opening sound, and starts the bottom-panel
	/// slide after 0.2 s.
	/// </summary>
	IEnumerator AnimationShow(){
		TweenAlpha.Begin (this.gameObject, 0, 0);
		this.gameObject.SetActive (true);
		AudioController.PlayFutur("Gui_Menu_Opening_Gen", 0);
		yield return new WaitForSeconds(0.2f);
		OnContext ();
	}

	/// <summary>
	/// Places ItemSelector1 to the left of LeftArrow, at its widget width plus 30 units. It then
	/// moves the grid's parent to the same world x and hides ItemSelector1.
	/// </summary>
	private void SetSelectionsPosition() {
		Transform table = ChooseItemGrid.transform.parent.transform;
		
		ItemSelector1.transform.localPosition = new Vector3 (LeftArrow.transform.localPosition.x - ItemSelector1.transform.Find("ItemSelector").GetComponent<UIWidget>().width - 30, ItemSelector1.transform.localPosition.y, ItemSelector1.transform.localPosition.z);
		table.position = new Vector3 (ItemSelector1.transform.position.x, table.position.y, table.position.z);
		ItemSelector1.SetActive (false);
	}

	/// <summary>
	/// Slides the bottom panel from y = -70 to 0 over 0.15 s after a 0.15 s delay, the reverse of
	/// ResetBottom.
	/// </summary>
	protected override void OnContext(){
		
		TweenPosition BottomPositionTween = UITweener.Begin<TweenPosition> (BottomDialog, 0.15f);
		BottomPositionTween.delay = 0.15f;
		BottomPositionTween.from = new Vector3 (0, -70, 0);
		BottomPositionTween.to = new Vector3 (0, 0, 0);
		
	}

	/// <summary>
	/// Static so that the value saved in Create can be restored by the instance in OnClose.
	/// </summary>
	private static bool FWCameraState;
	/// <summary>
	/// Shared instance. Later Create calls reuse it and do not load the prefab again.
	/// </summary>
	public static DefenseAttackUnitDialog _defenseAttackUnitDialog = null;
	private static GameObject ForwardDialogUI;
	private static bool MenuActivated;

	/// <summary>
	/// Loads and instantiates the dialog prefab, returning a new instance each time it is called.
	/// </summary>
	public static DefenseAttackUnitDialog Create() {
		
		GameObject go = (GameObject)Resources.Load("Prefab/Dialog/DefenseAttackUnitDialog");
		
		GameObject dialogGO = (GameObject)GameObject.Instantiate(go);
		return dialogGO.GetComponent<DefenseAttackUnitDialog>();
	}

	/// <summary>
	/// Mall entry point. The forward dialog is deactivated without a null check, and the unit
	/// levels come from the mall list.
	/// </summary>
	public static void CreateByMall(GameObject ForwardDialog,int TypeId) {
		
		FWCameraState = LevelCreation.Instance.CameraObject.GetComponent<Camera> ().enabled;
		LevelCreation.Instance.CameraObject.GetComponent<Camera> ().enabled = false;

		ForwardDialogUI = ForwardDialog;
		ForwardDialogUI.SetActive(false);

        MenuActivated = LevelCreation.MenuActivated;
        LevelCreation.MenuActivated = false;

        if (_defenseAttackUnitDialog == null)
        {
            _defenseAttackUnitDialog = Create();	
		}

		_defenseAttackUnitDialog.OnCreate (TypeId, 0);
	}
	
	public static void Create(GameObject ForwardDialog,int TypeId,bool _IsPVPMercenary = false) {
		IsPVPMercenary = _IsPVPMercenary;

		FWCameraState = LevelCreation.Instance.CameraObject.GetComponent<Camera> ().enabled;
		LevelCreation.Instance.CameraObject.GetComponent<Camera> ().enabled = false;

		ForwardDialogUI = ForwardDialog;
		// Here a null ForwardDialog is allowed, and waitSecond likewise skips showing it again.
		if(ForwardDialogUI){
			ForwardDialogUI.SetActive(false);
		}
        MenuActivated = LevelCreation.MenuActivated;
        LevelCreation.MenuActivated = false;

        if (_defenseAttackUnitDialog == null)
        {
            _defenseAttackUnitDialog = Create();	
		}
		
		_defenseAttackUnitDialog.OnCreate (TypeId, 1);
	}
}
