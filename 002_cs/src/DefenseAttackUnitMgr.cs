/*
 * Builds a table of summoned units keyed by id and merges data from several places into it.
 * AssayDataFromExel adds entries from the "skill" config array with level 1 and count 0, and skips
 * ids that already exist, so entries persist and are rewritten on later calls. Levels then come
 * from the mall list or the battle unit manager, counts from DataCenter, and last
 * AssayDataTransferOtherExel copies names, text, group and stats from the corps and battle unit
 * configs. That pass must come after the levels are set, because the corps lookup uses the level.
 * The dialog then reads the attacker or defender lists built from the stored group names.
 */
using UnityEngine;
using System.Collections.Generic;
using Framework;
using dataconfig;

/// <summary>
/// 召唤部队信息管理类
/// </summary>
public class DefenseAttackUnitMgr : Framework.IInitializeable {
	
	#region 对于XML数据管理
	
	//攻守召唤部队信息
	public DefenseAttackUnitArray DefenseAttackUnitList;
	/// <summary>
	/// Not assigned in this class; unit info lookups go to unitInfoData.
	/// </summary>
	public DefenseAttackUnit DefenseAttackItem;

	private DataCenter m_playerInfo;
	private UIBattleUnitManager m_UIBattleUnit;
	private ShowingMallMgr m_MallUnit;

	#endregion

	public DefenseUnitItem ForwardDefenseUnitItem;

	public DefenseAttackUnitMgr ()
	{
	}
	#region Imp Lib Function

	public void Initialize(){

	}

	public void UnInitialize (){
	}
	#endregion

	public void InitData(){
		AssayDefenseDiplayData ();
	}

	public void AssayDefenseDiplayData(){
		AssayDataFromExel ();
	}

	public void AssayDefenseByMall(){
		AssayDataFromUIMall ();
		AssayDataFromDataCenter ();
		AssayDataTransferOtherExel ();
	}

    public void AssayDefenseByOther()
    {
        AssayDataFromUIBattleUnit();
        AssayDataFromDataCenter();
        AssayDataTransferOtherExel();
    }

	public void AssayExceptExel(){
		AssayDataFromUIBattleUnit ();
		AssayDataFromUIMall ();
		AssayDataFromDataCenter ();
		AssayDataTransferOtherExel ();
	}

	/// <summary>
	/// Ids missing from the table, or whose group is neither attacker nor defender, are treated as
	/// skill. The group is compared in lowercase with the enum names.
	/// </summary>
	public UnitType AssayTypeID(int id){
		if(_dicDAUnitDatas.ContainsKey(id)){
			if(_dicDAUnitDatas[id].groupType.ToLower() == UnitType.attacker.ToString()){
				return UnitType.attacker;
			}else if(_dicDAUnitDatas[id].groupType.ToLower() == UnitType.defender.ToString()){
				return UnitType.defender;
			}else{
				return UnitType.skill;
			}
		}else{
			return UnitType.skill;
		}
	}

	/// <summary>
	/// The first loop has to run in full before the second, because the second looks up battle
	/// stats by the TypeId that the first one sets. Stat slots: 0 life, 1 defence, 2 summon count,
	/// 3 summon cost, 4 first attack value, 5 attack rate. Slots 6 and 7 are zeroed because the
	/// dialog shows AttackTypeRange and AttackType as text.
	/// </summary>
	public void AssayDataTransferOtherExel(){
		foreach(DefenseUnitStruct defense in _dicDAUnitDatas.Values)
		{
			corpsConfig corpsConfigTemp = ResBinData.Instance.GetCorpsConfig(defense.id, defense.lv);

			defense.name = corpsConfigTemp.name;
			defense.textureName = corpsConfigTemp.thumbName;
			defense.TypeId = corpsConfigTemp.unitId;
			defense.attr [7] = 0;
			defense.attr [6] = 0;
			defense.AttackTypeRange = corpsConfigTemp.AttackTypeRange;
			defense.AttackType = corpsConfigTemp.AttackType;
			defense.attr [2] = corpsConfigTemp.summonCount;
			defense.attr [3] = corpsConfigTemp.summonCost;

			defense.baseDesc = corpsConfigTemp.baseDesc;
			defense.specialDesc = corpsConfigTemp.specialDesc;

			defense.skillName1 = corpsConfigTemp.skillName1;
			defense.skillName1Descrb = corpsConfigTemp.skillName1Descrb;
			defense.skillName2 = corpsConfigTemp.skillName2;
			defense.skillName2Descrb = corpsConfigTemp.skillName2Descrb;
		}

		foreach (DefenseUnitStruct defense in _dicDAUnitDatas.Values) {
			BattleUnit batlleUnit = ResBinData.Instance.GetBattleUnit(defense.TypeId);
			defense.groupType = batlleUnit.groupType;

			defense.attr[0] = batlleUnit.life;
			defense.attr[1] = batlleUnit.defence;
			defense.attr[4] = batlleUnit.attack[0];
			defense.attr[5] = batlleUnit.attackRate;
		}
	}

	private Dictionary<int, DefenseUnitStruct> _dicDAUnitDatas = new Dictionary<int, DefenseUnitStruct>();
	
	public void AssayDataFromExel(){
		DefenseAttackUnitList = ResBinData.Instance.GetDefenseAttackUnitArrayByType ("skill");

		for(int i = 0; i < DefenseAttackUnitList.items.Count; i ++)
		{
			if (_dicDAUnitDatas.ContainsKey(DefenseAttackUnitList.items[i].item_id))
				continue;
			_dicDAUnitDatas.Add(DefenseAttackUnitList.items[i].item_id, new DefenseUnitStruct(DefenseAttackUnitList.items[i].item_id, 1, 0,DefenseAttackUnitList.items[i].attrs));
		}
	}
	
	/// <summary>
	/// Copies the values in the dictionary's enumeration order, without sorting.
	/// </summary>
	public List<DefenseUnitStruct> GetDAUnitStructSort(){
		return new List<DefenseUnitStruct>(_dicDAUnitDatas.Values);
	}

	/// <summary>
	/// Includes units whose lowercased group equals "defender". The result is only correct after
	/// AssayDataTransferOtherExel has set groupType.
	/// </summary>
	public List<DefenseUnitStruct> GetDefenseUnitStructSort(){
		List<DefenseUnitStruct> dicDATemps=new List<DefenseUnitStruct>();
		foreach(DefenseUnitStruct temp in _dicDAUnitDatas.Values){
			if(temp.groupType.ToLower() == UnitType.defender.ToString()){
				dicDATemps.Add(temp);
			}
		}
		return dicDATemps;
	}

	public List<DefenseUnitStruct> GetAttackUnitStructSort(){
		List<DefenseUnitStruct> dicDATemps=new List<DefenseUnitStruct>();
		foreach(DefenseUnitStruct temp in _dicDAUnitDatas.Values){
			if(temp.groupType.ToLower() == UnitType.attacker.ToString()){
				dicDATemps.Add(temp);
			}
		}
		return dicDATemps;
	}

	public void AssayDataFromUIBattleUnit(){

		m_UIBattleUnit = Framework.GameKernel.Get<UIBattleUnitManager>();

		List<BattleTypeData> battleUnits = m_UIBattleUnit.GetBattleUnitBySort();
		if (battleUnits != null){
			for(int i = 0;i < battleUnits.Count ;i++){
				if(_dicDAUnitDatas.ContainsKey(battleUnits[i].type)){
					// A level of 0 becomes 1, in both the source list entry and the table, so the
					// level-based config lookups have a valid level.
					if(battleUnits[i].level == 0)
						battleUnits[i].level = 1;
					_dicDAUnitDatas[battleUnits[i].type].lv = battleUnits[i].level;
				}else{
					Debug.LogError ("UIBattleUnitManager Contain Error ID");
				}
			}
		}
	}

	/// <summary>
	/// Mall levels are copied as given. Types not in the table are logged and skipped.
	/// </summary>
	public void AssayDataFromUIMall(){
		m_MallUnit = Framework.GameKernel.Get<ShowingMallMgr>();

		List<cs.CSBattleUnitInfo> battleUnits = m_MallUnit.UnitList;
		
		for(int i = 0;i < battleUnits.Count ;i++){
			if(_dicDAUnitDatas.ContainsKey(battleUnits[i].Type)){
				_dicDAUnitDatas[battleUnits[i].Type].lv = battleUnits[i].Level;
			}else{
				Debug.LogError ("UIBattleUnitManager Contain Error ID");
			}
		}
	}

	public void AssayDataFromDataCenter(){
		m_playerInfo = Framework.GameKernel.Get<DataCenter>();

		List<cs.PlayerUnit> playerUnits = m_playerInfo.unitData;
		if (playerUnits != null) {
			for(int i = 0;i < playerUnits.Count;i++){
				if(_dicDAUnitDatas.ContainsKey(playerUnits[i].Type)){
					// Overwrites the count of 0 set in AssayDataFromExel with the player's owned
					// number.
					_dicDAUnitDatas[playerUnits[i].Type].num = playerUnits[i].Num;
				}else{
					Debug.LogError ("UIBattleUnitManager Contain Error ID  "+playerUnits[i].Type);
				}
			}
		}
	}

	private DefenseAttackUnit unitInfoData;
	
	/// <summary>
	/// Keeps the looked-up config in unitInfoData, which ShowUnitInfoSystemOb passes to the panel.
	/// </summary>
	public DefenseAttackUnit AssayDataFromOtherUI(int typeID,int lv){
		return unitInfoData = ResBinData.Instance.GetDefenceAttackUnit (typeID, lv);
	}
	
	/// <summary>
	/// Clamps a level of 0 or below to 1, loads that unit's config, and shows it in the attribute
	/// panel under root_path. The panel is instantiated once and named "AttriPanel(Clone)", so
	/// later calls on the same root find it again and reuse it.
	/// </summary>
	public UnitInfoSystem ShowUnitInfoSystemOb(int typeID,int level = 1,string root_path = null,bool isEffect = false, bool upgrate = false){
		if (root_path == null) {
			root_path = "Root_ColorWar/CameraUIColorWar/AnchorCenter";		
		}
		
		// The anchor object has to exist at root_path, because its transform is used below without
		// a check.
		GameObject wareffectAnchorCenter = GameObject.Find (root_path);
		GameObject AttriPanel = null;
		
		if (level <= 0) {
			level = 1;	
		}
		
		AssayDataFromOtherUI(typeID,level);
		
		if(wareffectAnchorCenter.transform.FindChild("AttriPanel(Clone)") == null){
			GameObject giftPanel= (GameObject)Resources.Load("Prefab/Dialog/AttriPanel");
            AttriPanel=(GameObject)GameObject.Instantiate(giftPanel);	
			AttriPanel.name = "AttriPanel(Clone)";
			AttriPanel.transform.parent = wareffectAnchorCenter.transform;
			AttriPanel.transform.localScale = Vector3.one;
			AttriPanel.transform.localPosition = Vector3.zero;
		}else{
			AttriPanel = wareffectAnchorCenter.transform.FindChild("AttriPanel(Clone)").gameObject;
		}
		
		AttriPanel.GetComponent<UnitInfoSystem>().SetView(unitInfoData, isEffect,upgrate);
		
		return AttriPanel.GetComponent<UnitInfoSystem>();
	}
}
