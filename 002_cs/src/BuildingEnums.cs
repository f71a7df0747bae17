using UnityEngine;

public enum BuildingOption
{
	Information, // 建筑信息
	Upgrade,
	Speedup,
	Study,
	Legion,
	SkillInstitute,
}

public enum BuildingStatus
{
	Idle,
	Work,
	Upgrade,
	Study,
}

/// <summary>
/// BaseCenter and GoldMine match BaseBuilding's 1 and 4, but Legion does not.
/// </summary>
public enum BuildingType
{
	None = 0,
	BaseCenter  = 1, //大本营
	AttackStudy = 2, //攻方研究院
	DefenceStudy= 3, //防守方研究院
	GoldMine    = 4, //金矿
	GoldStorage = 5, //金库
	StoneMine   = 6, //石矿
	StoneStorage= 7, //石库
	SteelMine   = 8, //油矿
	SteelStorage= 9, //油库
	Legion		= 10, //军营
	SkillInstitute	= 11, // 科技院
}
