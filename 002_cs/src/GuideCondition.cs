/*
 * Represents one condition of a guide step, built from a trigger name and a list of string
 * parameters. It becomes matched in one of two ways: a Messenger event that Init subscribed to
 * arrives with a payload that fits `param`, or `CheckConditionMatched` polls game state and finds
 * it fitting. `Init` must run before any event can match. `RemoveMsgListener` must be called with
 * the same `id` so it detaches the same handler. `GuideItem` reads `IsMatched` to decide whether
 * to run its behavior, and for repeat conditions it resets the flag after each run. Parameters
 * stay as strings and are parsed at every check, so a malformed or missing entry throws at that
 * moment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Framework;
using System;

public class GuideCondition{
	public static int CreationMap_FeedbackCount = 0;

	public ConditionType id;
	/// <summary>
	/// Raw arguments from guide data; their meaning depends on `id`, for example a building id,
	/// dialog id, scene name or delay in seconds. Most checks read `param[0]` and
	/// `IsBuildingAtLevel` also reads `param[1]`, so a short list throws when the check runs, not
	/// at construction.
	/// </summary>
	public List<string> param;

	bool isMatched = false;
	/// <summary>
	/// Set to true only by `Init` for `CreationMapBeforeinitRepeat`, or from outside through
	/// `IsRepeat`. It tells `GuideItem` to run the behavior on every match rather than once.
	/// </summary>
	bool isRepeat = false;

	public GuideCondition(string triggerid, List<string> triList){
		// `Enum.Parse` is case-sensitive and throws `ArgumentException` when `triggerid` names no
		// `ConditionType` member. It also accepts numeric strings.
		id = (ConditionType)Enum.Parse (typeof(ConditionType),triggerid);
		// The list is kept by reference, so the in-place rewrite in `onMSG_GUIDE_BUTTON_CLICKED`
		// is visible to whoever else holds it.
		param = triList;

	}
	public bool IsMatched{
		set{
			isMatched = value;
		}
		get{
			return isMatched;
		}
	}
	public bool IsRepeat{
		set{
			isRepeat = value;
		}
		get{
			return isRepeat;
		}
	}
	/// <summary>
	/// `Empty` is satisfied at once and subscribes nothing. Each other id listed below subscribes
	/// exactly one handler. Ids not listed here (such as `Delay`, `IsObjectExist` and
	/// `PlayAtLevel`) subscribe nothing and can only match through `CheckConditionMatched`.
	/// </summary>
	public void Init(){

		if (id== ConditionType.Empty) {
			isMatched = true;
			return;
		}
		switch (id) {
		case ConditionType.DialogEnd:
			Messenger.AddListener<string> ("MSG_GUIDE_DIALOG_CLICKED", onMSG_GUIDE_DIALOG_CLICKED);
			break;
		case ConditionType.EnterCreationMap:
			Messenger.AddListener<MapController.EnumCreationType> ("MSG_ENTER_CREATIONMAP", onMSG_ENTER_CREATIONMAP);
			break;
		case ConditionType.ButtonClicked:
			Messenger.AddListener<string> ("MSG_GUIDE_BUTTON_CLICKED", onMSG_GUIDE_BUTTON_CLICKED);
			break;
		case ConditionType.UIDialogPopout:
			Messenger.AddListener ("MSG_UIDIALOG_POPOUT", onMSG_UIDIALOG_POPOUT);
			break;
		case ConditionType.MallDialogPopout:
			Messenger.AddListener ("MSG_MALL_DEFENCE_DIALOG_POPOUT", onMSG_MALL_DEFENCE_DIALOG_POPOUT);
			break;
		case ConditionType.MapSwitchMode:
			Messenger.AddListener<bool> ("MSG_CREATIONMAP_SWITCH_TO_DEFENCE", onMSG_CREATIONMAP_SWITCH_TO_DEFENCE);
			break;
		case ConditionType.SceneChanged:
			Messenger.AddListener<SceneEnum> ("MSG_SCENE_CHANGE_COMPLETE", onMSG_SCENE_CHANGE_COMPLETE);
			break;
		case ConditionType.ScoringPopout:
			Messenger.AddListener ("MSG_SCORING_POPOUT", onMSG_SCORING_POPOUT);
			break;
		case ConditionType.BuildingAirBornFinish:	//新建筑飞行完成后
			Messenger.AddListener<int>("MSG_BUILDING_AIRBORN_FINISH",onMSG_BUILDING_AIRBORN_FINISH);
			break;
		case ConditionType.BuildingAirBornFinishLate:	//新建筑飞行完成后（延时1s）
			Messenger.AddListener<int>("MSG_BUILDING_AIRBORN_FINISH_LATE",onMSG_BUILDING_AIRBORN_FINISH_LATE);
			break;
		case ConditionType.CreationMapBeforeinit:	//建造模式数据即将初始化
			Messenger.AddListener("MSG_CREATIONMAP_BEFOREINIT",onMSG_CREATIONMAP_BEFOREINIT);
			break;
		case ConditionType.DragingDefence:			//拖动单个建筑
			Messenger.AddListener("MSG_DRAG_DEFENCE_ITEM",onMSG_DRAG_DEFENCE_ITEM);
			break;
		case ConditionType.DragingDefenceEnd:		//拖动建筑结束
			Messenger.AddListener("MSG_DRAG_DEFENCE_ITEM_END",onMSG_DRAG_DEFENCE_ITEM_END);
			break;
		case ConditionType.MatchPlayerClicked:		//PVP匹配玩家界面
			Messenger.AddListener("MSG_MATCHPLAY_CLICK_ATTACK",onMSG_MATCHPLAY_CLICK_ATTACK);
			break;
		case ConditionType.CircleOccupied:			//空间被占用
			Messenger.AddListener<int>("MSG_CIRCLE_OCCUPIED",onMSG_CIRCLE_OCCUPIED);
			break;
		case ConditionType.LevelUpVanished:			//升级建筑消失
			Messenger.AddListener("MSG_LEVEL_UP_VANISHED",onMSG_LEVEL_UP_VANISHED);
			break;
		case ConditionType.AttackLaunched:			//战斗中，点击出兵
			Messenger.AddListener("MSG_PREVIEW_START_ATTACK",onMSG_PREVIEW_START_ATTACK);
			break;	
		case ConditionType.BattleOver:
			Messenger.AddListener<ScoringAwardData>("MSG_ACCOUNT_BATTLERESULT",onMSG_ACCOUNT_BATTLERESULT);
			break;
		case ConditionType.PvpmatchPopout:
			Messenger.AddListener("MSG_PVPMATCH_ANIMATION_END",onMSG_PVPMATCH_ANIMATION_END);
			break;
		case ConditionType.PvpmatchSecPopout:
			Messenger.AddListener("MSG_PVPMATCH_SEC_ANIMATION_END",onMSG_PVPMATCH_SEC_ANIMATION_END);
			break;
		case ConditionType.PvpmatchMsPopout:
			Messenger.AddListener("MSG_PVPMATCH_MS_ANIMATION_END",onMSG_PVPMATCH_MS_ANIMATION_END);
			break;
		case ConditionType.PvpmatchMsGototab:
			Messenger.AddListener("MSG_PVPMATCH_MS_GOTOTAB_END",onMSG_PVPMATCH_MS_GOTOTAB_END);
			break;
		// Same message as `CreationMapBeforeinit`, but `isRepeat` makes `GuideItem` re-run its
		// behavior on every arrival and clear the match afterwards.
		case ConditionType.CreationMapBeforeinitRepeat:
			isRepeat =true;
			Messenger.AddListener("MSG_CREATIONMAP_BEFOREINIT",onMSG_CREATIONMAP_BEFOREINIT_REPEAT);
			break;
		// Also listens to the before-init message, but matches only when the player's level fits
		// at the moment it arrives.
		case ConditionType.CreationMapBeforeinitAtLevel:
			Messenger.AddListener("MSG_CREATIONMAP_BEFOREINIT",onMSG_CREATIONMAP_BEFOREINIT_ATLEVEL);
			break;
		case ConditionType.SoldierSummoned:
			Messenger.AddListener<int,int,bool>("MSG_SOLIDER_SUMMONED",OnMSG_SOLIDER_SUMMONED);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Each case must mirror the `Init` case for the same id, with the same message name, type
	/// arguments and method, or the handler stays attached. `Empty` reaches `default` because
	/// `Init` registered nothing for it. `isMatched` is left unchanged.
	/// </summary>
	public void RemoveMsgListener(){

		switch (id) {
		case ConditionType.DialogEnd:
			Messenger.RemoveListener<string> ("MSG_GUIDE_DIALOG_CLICKED", onMSG_GUIDE_DIALOG_CLICKED);
			break;
		case ConditionType.EnterCreationMap:
			Messenger.RemoveListener<MapController.EnumCreationType> ("MSG_ENTER_CREATIONMAP", onMSG_ENTER_CREATIONMAP);
			break;
		case ConditionType.ButtonClicked:
			Messenger.RemoveListener<string> ("MSG_GUIDE_BUTTON_CLICKED", onMSG_GUIDE_BUTTON_CLICKED);
			break;
		case ConditionType.UIDialogPopout:
			Messenger.RemoveListener ("MSG_UIDIALOG_POPOUT", onMSG_UIDIALOG_POPOUT);
			break;
		case ConditionType.MallDialogPopout:
			Messenger.RemoveListener ("MSG_MALL_DEFENCE_DIALOG_POPOUT", onMSG_MALL_DEFENCE_DIALOG_POPOUT);
			break;
		case ConditionType.MapSwitchMode:
			Messenger.RemoveListener<bool> ("MSG_CREATIONMAP_SWITCH_TO_DEFENCE", onMSG_CREATIONMAP_SWITCH_TO_DEFENCE);
			break;
		case ConditionType.SceneChanged:
			Messenger.RemoveListener<SceneEnum> ("MSG_SCENE_CHANGE_COMPLETE", onMSG_SCENE_CHANGE_COMPLETE);
			break;
		case ConditionType.ScoringPopout:
			Messenger.RemoveListener ("MSG_SCORING_POPOUT", onMSG_SCORING_POPOUT);
			break;
		case ConditionType.BuildingAirBornFinish:	//新建筑飞行完成后
			Messenger.RemoveListener<int>("MSG_BUILDING_AIRBORN_FINISH",onMSG_BUILDING_AIRBORN_FINISH);
			break;
		case ConditionType.BuildingAirBornFinishLate:	//新建筑飞行完成后(延时1s)
			Messenger.RemoveListener<int>("MSG_BUILDING_AIRBORN_FINISH_LATE",onMSG_BUILDING_AIRBORN_FINISH_LATE);
			break;
		case ConditionType.CreationMapBeforeinit:	//建造模式数据即将初始化
			Messenger.RemoveListener("MSG_CREATIONMAP_BEFOREINIT",onMSG_CREATIONMAP_BEFOREINIT);
			break;
		case ConditionType.DragingDefence:			//拖动单个建筑
			Messenger.RemoveListener("MSG_DRAG_DEFENCE_ITEM",onMSG_DRAG_DEFENCE_ITEM);
			break;
		case ConditionType.DragingDefenceEnd:		//拖动建筑结束
			Messenger.RemoveListener("MSG_DRAG_DEFENCE_ITEM_END",onMSG_DRAG_DEFENCE_ITEM_END);
			break;
		case ConditionType.MatchPlayerClicked:		//PVP匹配玩家界面
			Messenger.RemoveListener("MSG_MATCHPLAY_CLICK_ATTACK",onMSG_MATCHPLAY_CLICK_ATTACK);
			break;
		case ConditionType.CircleOccupied:			//空间被占用
			Messenger.RemoveListener<int>("MSG_CIRCLE_OCCUPIED",onMSG_CIRCLE_OCCUPIED);
			break;
		case ConditionType.LevelUpVanished:			//升级建筑消失
			Messenger.RemoveListener("MSG_LEVEL_UP_VANISHED",onMSG_LEVEL_UP_VANISHED);
			break;
		case ConditionType.AttackLaunched:			//战斗中，点击出兵
			Messenger.RemoveListener("MSG_PREVIEW_START_ATTACK",onMSG_PREVIEW_START_ATTACK);
			break;	
		case ConditionType.BattleOver:
			Messenger.RemoveListener<ScoringAwardData>("MSG_ACCOUNT_BATTLERESULT",onMSG_ACCOUNT_BATTLERESULT);
			break;
		case ConditionType.PvpmatchPopout:
			Messenger.RemoveListener("MSG_PVPMATCH_ANIMATION_END",onMSG_PVPMATCH_ANIMATION_END);
			break;
		case ConditionType.PvpmatchSecPopout:
			Messenger.RemoveListener("MSG_PVPMATCH_SEC_ANIMATION_END",onMSG_PVPMATCH_SEC_ANIMATION_END);
			break;
		case ConditionType.PvpmatchMsPopout:
			Messenger.RemoveListener("MSG_PVPMATCH_MS_ANIMATION_END",onMSG_PVPMATCH_MS_ANIMATION_END);
			break;
		case ConditionType.PvpmatchMsGototab:
			Messenger.RemoveListener("MSG_PVPMATCH_MS_GOTOTAB_END",onMSG_PVPMATCH_MS_GOTOTAB_END);
			break;
		case ConditionType.CreationMapBeforeinitRepeat:
			Messenger.RemoveListener("MSG_CREATIONMAP_BEFOREINIT",onMSG_CREATIONMAP_BEFOREINIT_REPEAT);
			break;
		case ConditionType.CreationMapBeforeinitAtLevel:
			Messenger.RemoveListener("MSG_CREATIONMAP_BEFOREINIT",onMSG_CREATIONMAP_BEFOREINIT_ATLEVEL);
			break;
		case ConditionType.SoldierSummoned:
			Messenger.RemoveListener<int,int,bool>("MSG_SOLIDER_SUMMONED",OnMSG_SOLIDER_SUMMONED);
			break;
		default:

			break;
		}
	}

	public void OnMSG_SOLIDER_SUMMONED(int type,int count,bool isPlayerSummon){
		
		isMatched = true;
	}
	/// <summary>
	/// Example: with `param[0]` "3", a message while the player is level 3 matches. At level 4 the
	/// condition stays unmatched until a later message arrives at level 3.
	/// </summary>
	public void onMSG_CREATIONMAP_BEFOREINIT_ATLEVEL ()
	{
		if(DataCenter.Instance.player.level == int.Parse(param[0]))
		{
			isMatched = true;
		}
	}
	public void onMSG_CREATIONMAP_BEFOREINIT_REPEAT ()
	{
		isMatched = true;
	}
	public void onMSG_BUILDING_UNLOCKED_ANIMATION (int cnt)
	{
		if (int.Parse(param[0]) == 0 && cnt == 0)
		{
			isMatched = true;
		}
		if (int.Parse(param[0]) != 0 && cnt > 0)
		{
			isMatched = true;
		}
	}
	
	public void onMSG_PVPMATCH_MS_GOTOTAB_END()
	{
		isMatched = true;
	}
	public void onMSG_PVPMATCH_MS_ANIMATION_END()
	{
		isMatched = true;
	}
	public void onMSG_PVPMATCH_SEC_ANIMATION_END()
	{
		isMatched = true;
	}
	
	public void onMSG_PVPMATCH_ANIMATION_END()
	{
		isMatched = true;
	}
	
	public void onMSG_ACCOUNT_BATTLERESULT(ScoringAwardData data)
	{
		isMatched = true;
	}
	
	public void onMSG_PREVIEW_START_ATTACK()
	{
		isMatched = true;
	}
	
	/// <summary>
	/// Captures `currentUnlockInfo` into `ConditionCurUnlockInfo` before matching, so a later
	/// `FindBuildingUnlockEffect` check compares against the value held when this message came.
	/// </summary>
	public void onMSG_LEVEL_UP_VANISHED()
	{
        GuideManage.Instance.ConditionCurUnlockInfo = GuideManage.Instance.currentUnlockInfo;
		isMatched = true;
	}
	
	/// <summary>
	/// A param of "1" matches only circle 1, and any other param matches any circle except 1.
	/// Example: param "3" with `circleId` 2 matches, but with `circleId` 1 it does not.
	/// </summary>
	public void onMSG_CIRCLE_OCCUPIED(int circleId)
	{
		if(circleId == 1 && int.Parse (param[0]) == circleId)
		{
			isMatched = true;
		}
		if(circleId != 1 && int.Parse (param[0]) != 1)
		{
			isMatched = true;
		}
	}
	
	public void onMSG_MATCHPLAY_CLICK_ATTACK()
	{
		isMatched = true;
	}
	
	public void onMSG_DRAG_DEFENCE_ITEM_END()
	{
		isMatched = true;
	}
	
	public void onMSG_DRAG_DEFENCE_ITEM()
	{
        // Calls `StopDragAndDropMotion` with an empty argument array as soon as a drag starts,
        // then marks the condition matched.
        GuideManage.Instance.StopDragAndDropMotion(new string[0]);
		isMatched = true;
	}
	
	public void onMSG_CREATIONMAP_BEFOREINIT()
	{
		isMatched = true;
	}
	
	/// <summary>
	/// Only the building whose id equals `param[0]` matches. Events for other buildings leave
	/// `isMatched` as it was. The non-late handler below works the same way.
	/// </summary>
	public void onMSG_BUILDING_AIRBORN_FINISH_LATE(int bdid)
	{
		if(int.Parse (param[0]) == bdid)
		{
			isMatched = true;
		}
	}
	
	public void onMSG_BUILDING_AIRBORN_FINISH(int bdid)
	{
		if(int.Parse (param[0]) == bdid)
		{
			isMatched = true;
		}
	}
	
	public void onMSG_SCORING_POPOUT()
	{
		isMatched = true;
	}
	
	public void onMSG_SCENE_CHANGE_COMPLETE(SceneEnum enu)
	{
		// `param[0]` must be a `SceneEnum` member name; an unknown name throws inside the handler
		// on every scene-change message.
		if((SceneEnum)Enum.Parse(typeof(SceneEnum),param[0])== enu)
		{
			isMatched = true;
		}
	}
	

	public void onMSG_CREATIONMAP_SWITCH_TO_DEFENCE(bool mode)
	{
		// `bool.Parse` accepts "true"/"false" in any letter case and throws on anything else.
		if (mode == bool.Parse (param[0])) {
			isMatched = true;
		}
	}
	
	public void onMSG_UIDIALOG_POPOUT()
	{
		isMatched=true;
	}
	
	public void onMSG_MALL_DEFENCE_DIALOG_POPOUT()
	{
		isMatched = true;
	}
	
	public void onMSG_GUIDE_BUTTON_CLICKED(string button){
        // When `unlockedFlag` is set, "airborne_2" and "airborne_4" are rewritten in place to
        // "Building_2" and "Building_4" before comparing. The rewrite persists in `param` for
        // later calls.
        if (GuideManage.Instance.unlockedFlag)
        {
            if (param[0] == "airborne_2" || param[0] == "airborne_4")
            {
                param[0] = param[0].Replace("airborne", "Building");
            }
        }
		if (button == param[0]) {
			isMatched = true;
		}
	}
	public void onMSG_ENTER_CREATIONMAP(MapController.EnumCreationType type)
	{
		if((MapController.EnumCreationType)Enum.Parse(typeof(MapController.EnumCreationType),param[0])== type)
		{
			isMatched = true;
		}
	}
	public void onMSG_GUIDE_DIALOG_CLICKED (string dialogId)
	{
		if (dialogId== param [0]) {
			isMatched = true;
		}
	}

	/// <summary>
	/// Measures time with `realtimeSinceStartup`, so `Time.timeScale` does not affect the wait. It
	/// checks once per frame at end of frame and matches on the first frame at or after `delay`.
	/// Example: delay 1.0 at 60 fps matches after roughly 60 frames.
	/// </summary>
	IEnumerator ConditionDelay(float delay){

		float startTime = Time.realtimeSinceStartup;
		float passtime = 0;
		while(passtime< delay) {
			float curTime = Time.realtimeSinceStartup;
			passtime = curTime - startTime;
			yield return new WaitForEndOfFrame();
		}
		isMatched =true;
	}

	/// <summary>
	/// Polled check for state-based ids; it returns at once when already matched. Event-driven ids
	/// fall through to `default` here.
	/// </summary>
	public void CheckConditionMatched(){
		
		if (isMatched) {
			return;
		}
		switch (id) {
			
		case ConditionType.Delay:
			float delay = float.Parse(param[0]);
			// `GuideCondition` is not a MonoBehaviour, so the coroutine runs on
			// `GuideManage.Instance`. Disabling or destroying that object stops the timer before
			// it matches.
			GuideManage.Instance.StartCoroutine(this.ConditionDelay(delay));
			break;
		
		case ConditionType.IsObjectExist:	//物体存在
			// `GameObject.Find` only finds active objects, so an inactive object counts as missing
			// here and in the next case.
			GameObject foundObject = GameObject.Find(param[0]);
			if (foundObject != null) {
				isMatched = true;
			}
			break;
		case ConditionType.IsObjectNotExist:	//物体不存在
			GameObject missingObject = GameObject.Find(param[0]);
			if (missingObject == null) {
				isMatched = true;
			}
			break;

		case ConditionType.PlayAtLevel:  //玩家在级数
			if(DataCenter.Instance.player.level == int.Parse(param[0]))
			{
				isMatched = true;
			}
			break;
		
		case ConditionType.IsPlayerColorBlue:  //玩家的颜色
			// `param[0]` "0" expects `colorIndex` 0, and any other number expects a non-zero
			// `colorIndex`.
			if(int.Parse(param[0])==0)
			{
				
				if(DataCenter.Instance.player.colorIndex == 0)
				{
					isMatched = true;
				}
			}
			else
			{
				
				if(DataCenter.Instance.player.colorIndex != 0)
				{
					isMatched = true;
				}
			}
			break;
			
		case ConditionType.IsBuildingUpgrading:	//建筑正在升级
			if (GameKernel.Get<BuildingsManager>().IsUpgrade(int.Parse(param[0])))
			{
				isMatched = true;
			}
			break;
			
		case ConditionType.IsBuildingAtLevel:	//建筑是某等级
			// Needs two entries: `param[0]` and `param[1]` are both parsed and passed in that
			// order to `IsAtLevel`.
			if(GameKernel.Get<BuildingsManager>().IsAtLevel(int.Parse(param[0]), int.Parse (param[1])))
			{
				isMatched = true;
			}
			break;
			
		case ConditionType.BuildingButtonsShows:	//锁后面建筑的UnlockButton出现时
			if(int.Parse(param[0]) == GuideManage.Instance.currentSelectBuilding)
			{
				isMatched = true;
			}
			break;
		
		case ConditionType.IsSoldierUnlocked:	//是否解锁兵
			if(DataCenter.Instance.GetUnitCount(713)>0)
			{
				isMatched = true;
			}
			break;
		
		case ConditionType.IsSoldierNotUnlocked: //是否没有解锁兵
			if(DataCenter.Instance.GetUnitCount(713) == 0)
			{
				
				isMatched = true;
			}
			break;
			
		case ConditionType.IsBuildingAvailable: //新建筑是否存在
			// Ignores `param` and looks up a fixed object name.
			GameObject FactoryBuilding = GameObject.Find("Building_4");
			if(null != FactoryBuilding)
			{
				
				isMatched = true;
			}
			break;
			
		case ConditionType.ReadDoneFlag:  //是否读到了标记
			if (ReadDoneFlag (param [0])) {
				isMatched =true;
			}	
			break;
			
		case ConditionType.FindBuildingUnlockEffect:
			// A param of 0 matches only when the captured unlock info is 0. A positive param
			// matches when it is non-zero. A negative param never matches. Example: param "2" with
			// captured 5 matches.
			int unlockInfo = int.Parse(param[0]);
			if(GuideManage.Instance.ConditionCurUnlockInfo == unlockInfo && unlockInfo == 0)
			{
				isMatched = true;
			}
			if(GuideManage.Instance.ConditionCurUnlockInfo != 0 && unlockInfo > 0)
			{
				isMatched = true;
			}
			break;
		default:
			break;
		}
	}
	
	/// <summary>
	/// The key is the player id, "_" and the flag name; for example, player 1001 and flag "done"
	/// give "1001_done". Only the key's existence is checked, not its stored value, and flags are
	/// kept separately per player.
	/// </summary>
	public bool ReadDoneFlag(string str)
	{
		if (PlayerPrefs.HasKey(DataCenter.Instance.player.playerID + "_" + str))
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true when every other item's condition in `GuideManage.itemlist` is matched. With an
	/// empty list, or only this item, it returns true. It scans the whole list without stopping
	/// early.
	/// </summary>
	bool AllConditionsMatchedExceptSelf()
	{
		bool res = true;
		for (int i = 0; i < GuideManage.itemlist.Count; i++)
		{
			GuideCondition condition = GuideManage.itemlist[i].Condition;
			if(condition  != this && condition.IsMatched == false)
			{
				res = false;
			}
		}
		return res;
	}

}
