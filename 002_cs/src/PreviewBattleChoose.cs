/*
 * Holds the state for the pre-battle soldier choice and builds its UI. InitData stores the soldier
 * lists, slot count and finish callback. CreateDialog then spawns the slot panel in the preview
 * area and the dialog, and hands that data to PreBattleChooseDlg. The chosen soldiers are kept in
 * saveSoilderList and their ids are mirrored in GamePref, so a later preview can restore them.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Framework;

public class PreviewBattleChoose : IInitializeable
{
	#region 成员属性


	public List<cs.SoldersInfo> solderList;
	public List<cs.SoldersInfo> allSolderList;
	public int chooseNum;
	private Action overFunction;
	public GameObject dialog;

	#endregion
    /// <summary>
    /// Soldiers kept for the next preview. SetPreChooseSoilder fills this list, and
    /// GetPreChooseSoilder rebuilds it when it is empty.
    /// </summary>
    public List<cs.SoldersInfo> saveSoilderList = new List<cs.SoldersInfo>();

	/// <summary>
	/// SavePreMatchPlayer replaces this with the caller's own dictionary instance, so later changes
	/// the caller makes are seen here too.
	/// </summary>
	public Dictionary<int, MatchTargetsPlayer> players = new Dictionary<int, MatchTargetsPlayer>(6);

	#region 初始化/反初始化
	public void Initialize()
	{
	}

	public void UnInitialize()
	{
	}
	#endregion


	#region 公共方法
	public void SavePreMatchPlayer(Dictionary<int, MatchTargetsPlayer> players)
	{
		this.players = players;
	}

	public Dictionary<int, MatchTargetsPlayer> GetPreMatchPlayer()
	{
		return this.players;
	}

	public GameObject CreateDialog()
	{
		// The slot panel is built first but its return value is not kept; PreSelectedSoilder later
		// finds it by the name set in CreatePanel.
		CreatePanel();

		GameObject newObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/PreviewBattleChoose/PreviewBattleChoose"),
										new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		GameObject parent = GameObject.Find("Root_Front/CameraUI");
		newObject.name = "PreviewBattleChoose";
		GenericTool.SetParentNGUI(newObject, parent);

		UIAnchor[] anchors = newObject.GetComponentsInChildren<UIAnchor>();
		foreach (var anchor in anchors)
		{
			anchor.uiCamera = parent.GetComponent<Camera>();
		}
		newObject.transform.localPosition = new Vector3(0, 0.0f, 0);
		// InitData must have run before this, because its lists, chooseNum and callback are handed
		// to the dialog here.
		newObject.GetComponent<PreBattleChooseDlg>().Initialize(this.allSolderList, this.solderList, this.chooseNum, this.overFunction);
		this.dialog = newObject;

		return newObject;
	}

	private GameObject CreatePanel()
	{
        GameObject SelectPanel = UnityEngine.Object.Instantiate(Resources.Load("Prefab/PreviewBattleChoose/SelectedSoilderPanel"),
										new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
		// The parent is the "Points" child of the area object named for the current preview area.
		GameObject parent = GameObject.Find(MapController.Instance.GetManager<TerritoriesMgr>().GetAreaNameFormID(MapController.Instance.curPreviewArea)).transform.FindChild("Points").gameObject;
		SelectPanel.name = "SelectedSoilderPanel";
		GenericTool.SetParentNGUI(SelectPanel, parent);
		SelectPanel.transform.localPosition = parent.transform.FindChild("Point_Start").localPosition;
		GameObject firstPoint = parent.transform.FindChild("Point_Start").gameObject;
		Vector3[] positions = new Vector3[4];
		AreaBehavior.TurnPosInfo info = parent.GetComponent<AreaBehavior>().info;
		// Slot offsets fan out from the start point toward the area's turn direction. For Left
		// they are (0,0), (-90,±70) and (-180,0), and Right mirrors x. Up and Down use (±90,±70)
		// and (0,±140). If info matches none of these cases, all four offsets stay zero.
		if (info == AreaBehavior.TurnPosInfo.Left)
		{
            positions[0] = new Vector3(0, 0, 0);
            positions[1] = new Vector3(-90, 70, 0);
            positions[2] = new Vector3(-90, -70, 0);
            positions[3] = new Vector3(-180, 0, 0);
		}
		else if (info == AreaBehavior.TurnPosInfo.Right)
		{
            positions[0] = new Vector3(0, 0, 0);
            positions[1] = new Vector3(90, 70, 0);
            positions[2] = new Vector3(90, -70, 0);
            positions[3] = new Vector3(180, 0, 0);
		}
        else if (info == AreaBehavior.TurnPosInfo.Up)
        {
            positions[0] = new Vector3(0, 0, 0);
            positions[1] = new Vector3(-90, 70, 0);
            positions[2] = new Vector3(90, 70, 0);
            positions[3] = new Vector3(0, 140, 0);
        }
        else if (info == AreaBehavior.TurnPosInfo.Down)
        {
            positions[0] = new Vector3(0, 0, 0);
            positions[1] = new Vector3(-90, -70, 0);
            positions[2] = new Vector3(90, -70, 0);
            positions[3] = new Vector3(0, -140, 0);
        }
		// Children take the offsets in order of their index.
		for (int i = 0; i < SelectPanel.transform.childCount; i++)
		{
			SelectPanel.transform.GetChild(i).localPosition = positions[i];
		}
		// While a guide is running, the start point and Point1/Point2 are registered with the
		// guide finder so the guide can locate them.
		if (GuideManage.Instance != null)
		{
			GuideFinderInScenes finder = GameObject.Find("GuideFinderHelper").GetComponent<GuideFinderInScenes>();
			finder.Buildings.Add(firstPoint);
			finder.Buildings.Add(parent.transform.FindChild("Point1").gameObject);
			finder.Buildings.Add(parent.transform.FindChild("Point2").gameObject);
		}
		firstPoint.SetActive(false);

		// Only the first chooseNum slots stay visible. For example, with chooseNum 2, children 0
		// and 1 are shown and the rest are hidden.
		for (int i = 0; i < SelectPanel.transform.childCount; i++)
		{
			if (i < chooseNum)
			{
				SelectPanel.transform.GetChild(i).gameObject.SetActive(true);
			}
			else
			{
				SelectPanel.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		return SelectPanel;
	}

	public void InitData(List<cs.SoldersInfo> allSolderList, List<cs.SoldersInfo> solderList,
						int chooseNum, Action overFunc = null)
	{
		this.allSolderList = allSolderList;
		this.solderList = solderList;
		this.overFunction = overFunc;
		this.chooseNum = chooseNum;
	}

	public void StopTimer()
	{
		// Requires CreateDialog to have run, because dialog is read directly.
		TimeProgress.Destroy(ref dialog.GetComponent<PreBattleChooseDlg>().m_timeProgress);
	}

	public void AttackFunction()
	{
        if (dialog != null)
        {
            dialog.GetComponent<PreBattleChooseDlg>().OverFunc();
        }
	}

	/// <summary>
	/// Copies the soldiers into saveSoilderList but stores only their ids in GamePref, so soldier
	/// levels are not persisted.
	/// </summary>
	public void SetPreChooseSoilder(List<cs.SoldersInfo> solderList)
	{
		saveSoilderList.Clear();
		
		List<int> tmpSolder = new List<int>();
		for (int i = 0; i < solderList.Count; i++)
		{
			saveSoilderList.Add(solderList[i]);

			tmpSolder.Add(solderList[i].SolderId);
		}
		GamePref.PreSaveSolderIdList = tmpSolder;
	}

	public List<cs.SoldersInfo> GetPreChooseSoilder()
	{
        // When nothing is held in memory, the list is rebuilt from the saved ids, each at level 1.
        // With no saved ids, one soldier with id 712 at level 1 is used, the same value as
        // defaultCopId in PreSelectedSoilder.
        if (saveSoilderList.Count <= 0)
        {
            List<int> tmpCache = GamePref.PreSaveSolderIdList;

            if (tmpCache.Count <= 0)
            {
                cs.SoldersInfo defalutSoilder = new cs.SoldersInfo();

                defalutSoilder.SolderId = 712;
                defalutSoilder.SolderLevel = 1;

                saveSoilderList.Add(defalutSoilder);
            }
            else
            {
                for (int i = 0; i < tmpCache.Count; i++)
                {
                    cs.SoldersInfo changeSoilder = new cs.SoldersInfo();

                    changeSoilder.SolderId = tmpCache[i];
                    changeSoilder.SolderLevel = 1;

                    saveSoilderList.Add(changeSoilder);
                }
            }
        }

		return saveSoilderList;
	}

	/// <summary>
	/// 新手引导专用
	/// </summary>
	public void SetPreChooseSoilderByGuide()
	{
		// Resets both the in-memory list and the saved ids to that single soldier, discarding any
		// earlier choice.
		saveSoilderList.Clear();
		List<int> tmpSolder = new List<int>();

		cs.SoldersInfo defalutSoilder = new cs.SoldersInfo();

		defalutSoilder.SolderId = 712;
		defalutSoilder.SolderLevel = 1;

		saveSoilderList.Add(defalutSoilder);

		tmpSolder.Add(defalutSoilder.SolderId);

		GamePref.PreSaveSolderIdList = tmpSolder;
	}
	#endregion
}
