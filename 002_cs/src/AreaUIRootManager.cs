/*
 * Per-area UI controller. Initialize creates four prefabs (cost sprite, AI preview sprite,
 * training button, difficulty selector) under named anchor children and keeps references to them.
 * Most other methods use those fields to show, hide, animate or pass data to components on those
 * objects, so Initialize must run before them. A message subscribed in Awake and removed in
 * OnDestroy toggles a touch-disable flag. Closing the difficulty selector runs a timed coroutine
 * that fades out the title, zooms the camera out, restores the FrontUI children and re-enables the
 * selector collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AreaUIRootManager : MonoBehaviour
{
	[HideInInspector]
	public GameObject costSprite;

	[HideInInspector]
	public GameObject trainingBtn;
	[HideInInspector]
	public GameObject diffSelector;
	[HideInInspector]
	public GameObject previewAISprite;
	
	/// <summary>
	/// Written only by SetDisableTouch, which receives the "MSG_DISABLE_DIFFICULTY_CLICK"
	/// broadcast, and read through GetDisableTouch.
	/// </summary>
	private bool m_disableTouch = false;
	
	[HideInInspector]
	public int AreaId = 0;

	void Start()
	{
		
	}
	
	protected virtual void Awake()
	{
        // Paired with the RemoveListener in OnDestroy, which uses the same message name and
        // delegate.
        Messenger.AddListener<bool>("MSG_DISABLE_DIFFICULTY_CLICK", SetDisableTouch);
	}
	
	protected virtual void OnDestroy()
	{
        Messenger.RemoveListener<bool>("MSG_DISABLE_DIFFICULTY_CLICK", SetDisableTouch);
	}
	
	public void Initialize()
	{
       
        // Each prefab is created at the world origin, reparented under its anchor with
        // SetParentNGUI, then given a zero localPosition so it sits exactly on the anchor. If an
        // anchor child is missing, FindChild returns null and reading .gameObject throws.
        GameObject costPoint = transform.FindChild("CostPoint").gameObject;
		costSprite = GameObjectExtension.Instantiate("Macro3/CostSprite", Vector3.zero, Quaternion.identity);

        GenericTool.SetParentNGUI(costSprite, costPoint);
        costSprite.transform.localPosition = new Vector3(0, 0, 0);

        GameObject previewAIPoint = transform.FindChild("previewAIPoint").gameObject;
		previewAISprite = GameObjectExtension.Instantiate("Macro3/PreviewAI", Vector3.zero, Quaternion.identity);
        GenericTool.SetParentNGUI(previewAISprite, previewAIPoint);
        previewAISprite.transform.localPosition = new Vector3(0, 0, 0);

        GameObject trainPoint = transform.FindChild("TrainPoint").gameObject;
		trainingBtn = GameObjectExtension.Instantiate("Macro3/TrainingButton", Vector3.zero, Quaternion.identity);
        GenericTool.SetParentNGUI(trainingBtn, trainPoint);
        trainingBtn.transform.localPosition = new Vector3(0, 0, 0);


		GameObject difficultyPoint = transform.FindChild("DifficultyPoint").gameObject;
		diffSelector = GameObjectExtension.Instantiate("Territories/DifficultySelector", Vector3.zero, Quaternion.identity);
		GenericTool.SetParentNGUI(diffSelector, difficultyPoint);
		diffSelector.transform.localPosition = new Vector3(0, 0, 0);
		
		// The first config entry supplies the default area level used to set the initial cost
		// maximum; an empty list makes terrain[0] throw.
		List<dataconfig.AreaLevelConfig> terrain = ResBinData.Instance.GetAreaListById(AreaId);
		int defaultAreaLv = terrain[0].areaLv;

		Framework.GameKernel.Get<TerritoryUIRootMgr>().UpdateMapCostMaxByDifficulty(AreaId, defaultAreaLv);
        // The training button is added to the guide's building list only when a GuideManage
        // instance exists.
        if (GuideManage.Instance != null)
        {
            GuideManage.Instance.GuideFinderHelper.Buildings.Add(trainingBtn);
        }
	}
	
	
	public void HideAllUI()
	{
        previewAISprite.SetActive(false);
        costSprite.SetActive(false);
		trainingBtn.SetActive(false);
		diffSelector.SetActive(false);
	}
	
	public void ShowAllUI()
	{
        // Outside PlayerCreation mode this method shows nothing.
        if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
        {
            ShowPreviewAISprite();
            this.ShowCostSprite();
            this.ShowTraining();
            ShowTerritoryButtons(true);
        }
	}
	
    public void RefreshPreviewAISprite(int areaID, int difficultyID,int AIID)
    {
        previewAISprite.GetComponent<PreviewAIMgr>().RefershAISprite(areaID, difficultyID, AIID);
    }

    public void SetDifficultyLevel(int level)
	{
        diffSelector.transform.FindChild("ShowDifficultySelector").GetComponent<ShowDifficultySelector>().SetDifficultyLevel(level);
	}
	
	public Vector3 GetCenterPoint()
	{

		// GameObject.Find searches the whole scene by name, so an active object with that name and
		// a "Center" child must exist.
		string areaName = MapController.Instance.GetManager<TerritoriesMgr>().GetAreaNameFormID(AreaId);
		GameObject area = GameObject.Find(areaName);
		
		return area.transform.FindChild("Center").position;
	}
	public Vector3 GetCenterPointLocal()
	{
		string areaName = MapController.Instance.GetManager<TerritoriesMgr>().GetAreaNameFormID(AreaId);
		GameObject area = GameObject.Find(areaName);
		
		return area.transform.FindChild("Center").localPosition;
	}
	
	/// <summary>
	/// Acts on every AreaUIRootManager under "Panel_area", this one included, not just on this
	/// instance.
	/// </summary>
	public void HideAllCost()
	{
		Transform AreaParent = GameObject.Find("Panel_area").transform;
		AreaUIRootManager[] TerritoryCosts = AreaParent.GetComponentsInChildren<AreaUIRootManager>();
		
		foreach (AreaUIRootManager areaMan in TerritoryCosts)
		{
			areaMan.costSprite.SetActive(false);
		}
	}

    /// <summary>
    /// Returns whatever CostSpriteManager.UpdateCount reports for the new count.
    /// </summary>
    public bool UpdateMapCost(int count)
    {
        CostSpriteManager manager = costSprite.GetComponent<CostSpriteManager>();
		bool success = manager.UpdateCount(count);
		return success;
    }
    public void UpdateMapCostMax(int count)
    {
        CostSpriteManager manager = costSprite.GetComponent<CostSpriteManager>();
        manager.UpdateCountMax(count);
    }

    public int GetMapCostMax(int areaId)
    {
        CostSpriteManager manager = costSprite.GetComponent<CostSpriteManager>();
        return manager.GetMaxCount();
    }
	
	public void ShowAllCost()
	{
		Transform AreaParent = GameObject.Find("Panel_area").transform;
		AreaUIRootManager[] TerritoryCosts = AreaParent.GetComponentsInChildren<AreaUIRootManager>();
		
		foreach (AreaUIRootManager costMan in TerritoryCosts)
		{
            costMan.costSprite.SetActive(true);
		}
	}

	public void HideButtons()
	{
        this.costSprite.SetActive(false);
		this.trainingBtn.SetActive(false);
	}

	public void SetDiffButtonClick(bool canClick)
	{
        diffSelector.transform.FindChild("ShowDifficultySelector").GetComponent<ShowDifficultySelector>().SetButtonClick(canClick);
	}
	public void SetTrainingButtonClick(bool canClick)
	{
		trainingBtn.GetComponent<AttackMyselfButton>().SetButtonClick(canClick);
	}
	public void ShowButtons()
	{
        this.ShowCostSprite();
		this.ShowTraining();
		
	}
	
	
	public void ShowCostSprite()
	{
        if (costSprite != null)
        {
            costSprite.SetActive(true);
        }
        // The pop-in starts with zero Y scale and tweens to a uniform 1.75 over 0.3 s. The two
        // added curve keys push the factor past and then under its end value. Assuming the curve
        // maps time to interpolation factor, Y reaches 0 + 1.75×1.5 ≈ 2.6 at 0.18 s, about 1.6 at
        // 0.27 s, then settles at 1.75.
        costSprite.transform.localScale = new Vector3(1.75f, 0, 1f);
        TweenScale tween = TweenScale.Begin(costSprite, 0.3f, Vector3.one * 1.75f);
        tween.animationCurve.AddKey(0.6f, 1.5f);
        tween.animationCurve.AddKey(0.9f, 0.9f);
    }
    public void ShowPreviewAISprite()
    {
        // Draw depth and z depend on the mode: PlayerCreation uses depth 30 at z 0, and
        // PreviewOpponentPlayer uses depth 1000 at z −1.
        if (MapController.Instance.enterCreationType == MapController.EnumCreationType.PlayerCreation)
        {
            previewAISprite.GetComponent<UISprite>().depth = 30;
            previewAISprite.transform.localPosition = new Vector3(0, 0, 0);
        }
        else if(MapController.Instance.enterCreationType == MapController.EnumCreationType.PreviewOpponentPlayer)
        {
            
            previewAISprite.GetComponent<UISprite>().depth = 1000;
            previewAISprite.transform.localPosition = new Vector3(0, 0, -1);
        }
    		
		// With no soldiers to preview, the method returns after setting depth and position, and
		// the sprite keeps whatever active state it already had.
		if (previewAISprite.GetComponent<PreviewAIMgr>().m_soldierCount <= 0)
		{
			return;
		}

        if (previewAISprite != null)
        {
            previewAISprite.SetActive(true);
        }
        previewAISprite.transform.localScale = new Vector3(1.75f, 0, 1f);
        TweenScale tween2 = TweenScale.Begin(previewAISprite, 0.3f, Vector3.one * 1.75f);
        tween2.animationCurve.AddKey(0.6f, 1.5f);
        tween2.animationCurve.AddKey(0.9f, 0.9f);
    }


    public void ShowTraining()
	{
		if (trainingBtn != null)
		{
            trainingBtn.SetActive(true);
        }
        // Same overshoot curve as the cost sprite, but it grows from (0.75, 0, 1) to a uniform
        // 1.1.
        trainingBtn.transform.localScale = new Vector3(0.75f, 0, 1f);
        TweenScale tween = TweenScale.Begin(trainingBtn, 0.3f, Vector3.one * 1.1f);
        tween.animationCurve.AddKey(0.6f, 1.5f);
        tween.animationCurve.AddKey(0.9f, 0.9f);
	}
	

	public bool GetDisableTouch()
	{
		return m_disableTouch;
	}

	public void SetDisableTouch(bool disableTouch)
	{
		m_disableTouch = disableTouch;
	}

	public void SetData(List<cs.TerrainDifficult> allunLockList, List<cs.TerrainDifficult> allChooseList, bool refresh)
	{


		// When refresh is true, the selector's existing UI is updated through RefreshUIByData;
		// otherwise SetData is called.
		if(refresh)
		{
            diffSelector.transform.FindChild("ShowDifficultySelector").GetComponent<ShowDifficultySelector>().RefreshUIByData(allunLockList, allChooseList);
		}
		else
		{

            diffSelector.transform.FindChild("ShowDifficultySelector").GetComponent<ShowDifficultySelector>().SetData(allunLockList, allChooseList);
		}


	}
	
    public void ShowTerritoryButtons(bool popAnimation = false)
    {
        diffSelector.SetActive(true);
    }
	

	

	public void ShowCloseAnimation(GameObject button, ShowDifficultySelector DifficultySelector)
	{
		// The coroutine runs on NetworkWrapper's object, not on this component, so deactivating
		// this object does not stop it.
		NetworkWrapper.Instance.StartCoroutine(StartCloseAnimation(button, DifficultySelector));
	}
    IEnumerator StartCloseAnimation(GameObject button, ShowDifficultySelector DifficultySelector)
    {
        // The close sequence first broadcasts a map-item refresh, bounces the pressed button and
        // resets the selector. It then waits 0.4 s before tearing down the title.
        Messenger.Broadcast("MSG_CREATEMAPITEM_REFRESH");

        GenericTool.TweenBumpBounce(button, 0.15f, 1f, 0.9f, true);

        DifficultySelector.Reset();

        yield return new WaitForSeconds(0.4f);


        // LabelTitle is static on ShowDifficultySelector. Its first child and that child's first
        // two children are each faded to zero alpha over 0.15 s.
        Transform parent = ShowDifficultySelector.LabelTitle.transform.GetChild(0);

        TweenAlpha.Begin(parent.gameObject, 0.15f, 0);
        TweenAlpha.Begin(parent.GetChild(0).gameObject, 0.15f, 0);
        TweenAlpha.Begin(parent.GetChild(1).gameObject, 0.15f, 0);

        // The tween is enabled and reset, and its from and to are swapped before Play, so the
        // title moves back from its shown position to its start.
        parent.GetComponent<TweenPosition>().enabled = true;
        parent.GetComponent<TweenPosition>().Reset();

        Vector3 from = parent.GetComponent<TweenPosition>().from;
        parent.GetComponent<TweenPosition>().from = parent.GetComponent<TweenPosition>().to;
        parent.GetComponent<TweenPosition>().to = from;
        parent.GetComponent<TweenPosition>().Play(true);

        // The 0.2 s delay lets the 0.15 s fades run before the title is destroyed.
        GameObject.Destroy(ShowDifficultySelector.LabelTitle, 0.2f);

        // Looked up before the wait; if FrontUI is absent, the loop after the wait throws.
        GameObject rootFront = GameObject.Find("FrontUI");

        CreationCameraUpdater.Instance.SetZoomDestination(CreationCameraUpdater.Instance.ZoomMax);

        // After the zoom starts, a further 0.2 s wait comes before every FrontUI child is
        // reactivated.
        yield return new WaitForSeconds(0.2f);


        for (int i = 0; i < rootFront.transform.childCount; i++)
        {
            rootFront.transform.GetChild(i).gameObject.SetActive(true);
        }

        LevelCreationDefense.Instance.ForceUpdateCost();
        // An empty dictionary is passed as the inventory update.
        LevelCreationDefense.Instance.UpdateInventoryCount(new Dictionary<ItemInfos, int>());
        CreationCameraUpdater.DisableCamera = false;
        // The selector is found through the parent's children, not through the diffSelector field.
        // Its collider is re-enabled before the "MSG_ENTER_DIFFICULTY_SELECTOR" broadcast with
        // false ends the sequence.
        transform.parent.GetComponentInChildren<ShowDifficultySelector>().collider.enabled = true;
        Messenger.Broadcast<bool>("MSG_ENTER_DIFFICULTY_SELECTOR", false);
    }

}
