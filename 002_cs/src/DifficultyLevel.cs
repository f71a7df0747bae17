/*
 * Backs one difficulty button for an area, holding the area, level and AI ids and showing the
 * locked, chosen and in-use states. On click it hands its ids to the owning ShowDifficultySelector
 * and asks TerritoriesMgr to switch the terrain.
 */
using UnityEngine;

public class DifficultyLevel : MonoBehaviour
{
	[HideInInspector]
	public int AreaId = 0;
	[HideInInspector]
	public int AreaLv = 0;
	[HideInInspector]
	public int AiId = 0;
	public GameObject ChooseImg;
	public GameObject LockImg;

	public bool unLocked = false;
	public bool isUsing = false;
	public UISprite DifficultyViewer;
    public ShowDifficultySelector DifficultySelector;


	public void OnClick()
	{
        // Clicks are dropped while the area manager has touch disabled through
        // MSG_DISABLE_DIFFICULTY_CLICK.
        if (DifficultySelector.manager.GetDisableTouch())
        {
            return;
        }
		
		AudioController.Play("switch_maps");
		
		
		DifficultySelector.SetChooseLevel(AiId);
		DifficultySelector.RefreshStarsButton();

		
		UnityEngine.Logger.Log("地块：" + AreaId + " , 等级：" + AreaLv +",AiID：" + AiId, UnityEngine.LogLevel.Debug, "NONE");
		// An unlocked level shows its validate data and hides the price again if it is already in
		// use. A locked level shows its price instead. The map is changed in either case.
		if(unLocked)
		{
			DifficultySelector.ShowTerritoryPrise(false);
			DifficultySelector.SetValidateData(AreaId, AreaLv, AiId);
			if(isUsing)
			{
				DifficultySelector.HideTerritoryPrise();
			}
		}
		else
		{
			DifficultySelector.ShowTerritoryPrise(true);
			DifficultySelector.SetTerritoryPriceData(AreaId, AreaLv, AiId);
		}
		
		
		
		//加载相应地图
		MapController.Instance.GetManager<TerritoriesMgr>().ChangeTerrainDiffcultyAndAI(AreaId, AreaLv, AiId);
	}

	public void initData(int AreaId, int AreaLv, int AiId)
	{
		this.AreaId = AreaId;
		this.AreaLv = AreaLv;
		this.AiId = AiId;
		
		SetLevelUI(AiId);
	}
	
	public void SetLevelUI(int index)
	{
		// The sprite name appends index plus 4, so an index of 1 gives "Switch_Map_0005_off".
		// SetUnLockState drops the "_off" suffix when the level is unlocked.
		this.DifficultyViewer.spriteName = "Switch_Map_000"+(index+4)+"_off";
	}
	
	public void SetUsingState(bool isusing)
	{
		isUsing = isusing;
	}
	
	public void SetChooseState(bool isChoose)
	{
		ChooseImg.SetActive(isChoose);
		// Both branches set scale 1, so only the choose image changes.
		if(isChoose)
		{
            this.transform.localScale = new Vector3(1, 1, 1);
		
		}
		else
		{
            this.transform.localScale = new Vector3(1, 1, 1);
		
		}
	}
	
	public void SetUnLockState(bool unlock)
	{
		unLocked = unlock;
		if(unlock)
		{
            this.DifficultyViewer.spriteName = "Switch_Map_000" + (AiId + 4);
			LockImg.SetActive(false);
		}
		else
		{
            this.DifficultyViewer.spriteName = "Switch_Map_000" + (AiId + 4) + "_off";
			LockImg.SetActive(true);
		}
	}


}
