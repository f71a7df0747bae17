using UnityEngine;

/// <summary>
/// Values are positional, so new conditions go at the end to keep existing values. Immediately is 0
/// and the default. DialogEnd is 1 here and 7 in BattleConditionType.
/// </summary>
public enum ConditionType
{
	Immediately,
	DialogEnd,
	IsObjectExist,
	IsObjectNotExist,
	Delay,
	EnterCreationMap,
	BuildingButtonsShows, // 升级界面出现
	ButtonClicked, // 按钮点击
	UIDialogPopout,
	MallDialogPopout,
	MapSwitchMode,
	SceneChanged,
	ScoringPopout,
	BuildingAirBornFinish, //建筑物创建完成
	BuildingAirBornFinishLate, // 建筑物创建完成，需要等待建筑物上下动画，需要传入等待时间
	CreationMapBeforeinit,
	DragingDefence,
	DragingDefenceEnd,
	MatchPlayerClicked, // 匹配到玩家之后点击
	PlayAtLevel,
	CircleOccupied, //选区域的Condition
	LevelUpVanished, // 升级界面消失
	IsPlayerColorBlue,
	IsBuildingUpgrading, // 是否在升级
	IsBuildingAtLevel,
	AttackLaunched, //在跳转攻击路线之前触发
	ReadDoneFlag, // 播放Done的开关
	BattleOver, //结算画面
	FindBuildingUnlockEffect, // 发现可升级的建筑
	PvpmatchPopout, // PVP匹配界面被唤出
	CreationMapBeforeinitRepeat,// 测试用
	CreationMapBeforeinitAtLevel,// 创建小地图前等级限制
	PvpmatchSecPopout, // pvp匹配界面二次唤出
	PvpmatchMsPopout, // pvp匹配界面，minorshow
	PvpmatchMsGototab, // pvp界面，minorshow状态下跳转至弹框的第一个tab
	SoldierSummoned, // 开打前兵力部署结束
	IsSoldierUnlocked, // 是否解锁某兵种
	IsSoldierNotUnlocked, // 是否没有解锁某兵种
	IsBuildingAvailable, // 是否解锁条件指定的建筑
	Empty,
}
