using UnityEngine;

/// <summary>
/// No member is 3. Legion is 6 here but 10 in BuildingType.
/// </summary>
public enum BaseBuilding
{
	None,
	Center, // 大本营
	Study, // 研究院
	Mine = 4, //矿
	Warehouse, //仓库
	Legion, //军营
	SkillInstitute, // 科技院
	DefenceBuilding,
}
