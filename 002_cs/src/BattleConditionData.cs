/*
 * Battle data types: an attribute enum, behavior and condition enums, an attack or defense side,
 * and a six-ID area struct.
 */
using UnityEngine;
using System;

public enum BattleAttr // 用于显示BOSS属性
{
	/// <summary>
	/// Numbering starts at 1, so 0 names no attribute.
	/// </summary>
	Attack = 1, // 攻击力
	Blood = 2, // 生命
	Defense = 3, // 防御力
	Range = 4, // 攻击范围
	Speed = 5, // 移动速度
	Dps = 6,	// DPS
}

/// <summary>
/// Holds three IDs plus a parallel set with the Ago suffix; assigning the struct copies all six.
/// </summary>
public struct AreaStructData
{
	public int m_ID;
	public int m_difficultId;
	public int m_aiID;
	
	public int m_IDAgo;
	public int m_difficultAgoId;
	public int m_aiAgoID;
}

public enum BattleBehaviorType
{
	JumpStep,
	HandPoint,
	ShowMsg,
	EnableButton,
	HideHand,
	EnableMapInput,
	SetPopulationVisible,
	SetCameraPosition,
	RunScript,
	AddEnergy,
	SetSelfInvulnerable,
	AddBattleCard,
	SimulateMove,
	ForbidSquadMove, // 不允许移动
	FreeCamera,
	ThisIsNoSpoon,
	ShowArrow,
	GenerateExcitePoint,
	SetSummonEnable,
	WriteDoneFlag,
	HideQuitButton,
	AddSkillButton,
	EnableGuideMask,
}

public enum BattleConditionType
{
	Immediately,
	Delay,
	EnemyWipedOut,	// 敌方全灭
	PopulationUpgraded,
	SquadAtPosition,
	ExcitePointPicked,
	TowerDestoried,
	DialogEnd,
	ButtonClicked,
	KillSomeEnemy,
	IsPVPSkillSelectRepeat, //pvp 数据重复判断
	DialogPause,
}

public enum BattleType
{
	/// <summary>
	/// Also starts at 1, so a default 0 matches neither side.
	/// </summary>
	Attack = 1,
	Defense = 2,
}
