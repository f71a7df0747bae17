/*
 * Fills a results panel of up to nine unit slots, either straight from a sacrifice list or from a
 * kill list merged by corps type. Both entry points size the panel by entry count. Up to three
 * gives height 140, content at y 70 and one row; up to six gives 240, 168 and two rows; more gives
 * 330, 263 and three rows. All nine slots are then hidden, and the first nine entries are shown
 * with an icon scaled to 0.6 and an "X" count label. An empty list shows the Info object instead,
 * and soldiers must hold at least nine objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoringRangeSoldierInfo : MonoBehaviour 
{
	public GameObject[] soldiers;

	/// <summary>
	/// One entry per corps type: killnum is the sum of all counts of that type, and killlevel is
	/// the level of the first entry seen.
	/// </summary>
	public struct killinfo
	{
		public int killnum,killlevel;
	}

	/// <summary>
	/// InitWithKill never clears this, so a second call adds its counts onto those of the first.
	/// </summary>
	Dictionary<cs.EnmCorpsType,killinfo> processedList;
	Dictionary<cs.EnmCorpsType,string> m_imageString;

	/// <summary>
	/// Builds a fixed map from fourteen corps types to sprite name strings.
	/// </summary>
	public ScoringRangeSoldierInfo()
	{
        this.processedList = new Dictionary<cs.EnmCorpsType, ScoringRangeSoldierInfo.killinfo>();
        Dictionary<cs.EnmCorpsType, string> imageStrings = new Dictionary<cs.EnmCorpsType, string>();
        imageStrings.Add(cs.EnmCorpsType.SOLDIER, "ItemSoldier");
        imageStrings.Add(cs.EnmCorpsType.TANK, "ItemTank");
        imageStrings.Add(cs.EnmCorpsType.BUNKER, "ItemBunker");
        imageStrings.Add(cs.EnmCorpsType.TURRET, "ItemTurret");
        imageStrings.Add(cs.EnmCorpsType.CANON, "ItemCanon");
        imageStrings.Add(cs.EnmCorpsType.BOMB, "bomb");
        imageStrings.Add(cs.EnmCorpsType.GEYSER, "Geyser");
        imageStrings.Add(cs.EnmCorpsType.SNIPER, "ItemSniper");
        imageStrings.Add(cs.EnmCorpsType.RUCHER, "ItemRuche");
        imageStrings.Add(cs.EnmCorpsType.DALLE_TRAP, "dalleTrap");
        imageStrings.Add(cs.EnmCorpsType.TURTLE, "ItemTurtle");
        imageStrings.Add(cs.EnmCorpsType.ROTOTANK, "ItemRotoTank");
        imageStrings.Add(cs.EnmCorpsType.TESLA, "ItemTesla");
        imageStrings.Add(cs.EnmCorpsType.VAN, "Item_car");
        this.m_imageString = imageStrings;
	}
	
	public void InitWithSacrifice(List<TroopsType> data)
	{
		// One row for up to three entries, two for up to six, three above that. Only the first
		// nine entries are shown, since there are nine slots.
		if(data.Count <= 3){
			GetComponent<UISprite>().height = 140;
			transform.Find("content").transform.localPosition = new Vector3(16,70,0);
			// Row holders are only switched on here, never off, so a row activated by an earlier
			// call stays active.
			transform.Find("content/holder_row1").gameObject.SetActive(true);
		}
		else if (data.Count <= 6){
			GetComponent<UISprite>().height = 240;
			transform.Find("content").transform.localPosition = new Vector3(16,168,0);
			transform.Find("content/holder_row1").gameObject.SetActive(true);
			transform.Find("content/holder_row2").gameObject.SetActive(true);
		}
		else {
			GetComponent<UISprite>().height = 330;
			transform.Find("content").transform.localPosition = new Vector3(16,263,0);
			transform.Find("content/holder_row1").gameObject.SetActive(true);
			transform.Find("content/holder_row2").gameObject.SetActive(true);
			transform.Find("content/holder_row3").gameObject.SetActive(true);
		}

        // Every slot is hidden first, so only entries from this call are visible; a list of ten
        // entries still fills just nine slots.
        for (int i = 0; i < 9; i++)
        {
            soldiers[i].SetActive(false);
        }
		if(data.Count == 0){
			transform.Find("Info").gameObject.SetActive(true);
		}
		else {
	        for (int i = 0; i < data.Count && i < 9; i++)
	        {
	            soldiers[i].SetActive(true);

				// Sacrifice entries look up their icon by their own TroopsID at level 1.
				string spriteName = ResBinData.Instance.GetCorpsConfig(data[i].TroopsID, 1).thumbName;
				soldiers[i].transform.Find("ContentPanel/Icon").GetComponent<UISprite>().spriteName = spriteName;
				soldiers[i].transform.Find("ContentPanel/Icon").GetComponent<UISprite>().MakePixelPerfect();
				soldiers[i].transform.Find("ContentPanel/Icon").localScale = new Vector3(0.6f, 0.6f, 0.6f);
	            soldiers[i].transform.Find("ContentPanel/Num").GetComponent<UILabel>().text = "X" + data[i].TroopsNum.ToString();
	        }
		}
	}

	/// <summary>
	/// Looks each kill up as a battle unit, skips five corps types and merges the rest by type. For
	/// example, TANK 3, TANK 2 and SOLDIER 5 give TANK 5 and SOLDIER 5: two types, so the one-row
	/// layout and two visible slots. The layout depends on the number of types, not the number of
	/// entries.
	/// </summary>
	public void InitWithKill(List<TroopsType> data)
	{
		//按类型分类
		for(int i = 0; i < data.Count; i++)
		{
			//killed list 有id等级个数
			dataconfig.BattleUnit battleUnit = ResBinData.Instance.GetBattleUnit(data[i].TroopsID);
			// The battle unit's subType, read as a corps type, is the key that groups the kills.
			cs.EnmCorpsType type = (cs.EnmCorpsType)battleUnit.subType;
			if(type == cs.EnmCorpsType.BUNKER_SOLDIER || type == cs.EnmCorpsType.TRACER 
				|| type == cs.EnmCorpsType.HELICOPTER || type == cs.EnmCorpsType.BOMB_MAN 
				|| type == cs.EnmCorpsType.GUARD){
				continue;
			}
			else
			{
				if(this.processedList.ContainsKey(type))
				{
					// killinfo is a struct, so the dictionary read gives a copy; writing it back
					// is what stores the new total.
					killinfo info = new killinfo();
					info = processedList[type];
					info.killnum += data[i].TroopsNum;
					processedList[type] = info;
				}
				else
				{
					killinfo info = new killinfo();
					info.killnum = data[i].TroopsNum;
					info.killlevel = battleUnit.level;
					processedList[type] = info;
				}
			}
		}
		if(processedList.Count <= 3){
			GetComponent<UISprite>().height = 140;
			transform.Find("content").transform.localPosition = new Vector3(16,70,0);
			transform.Find("content/holder_row1").gameObject.SetActive(true);
		}
		else if (processedList.Count <= 6){
			GetComponent<UISprite>().height = 240;
			transform.Find("content").transform.localPosition = new Vector3(16,168,0);
			transform.Find("content/holder_row1").gameObject.SetActive(true);
			transform.Find("content/holder_row2").gameObject.SetActive(true);
		}
		else {
			GetComponent<UISprite>().height = 330;
			transform.Find("content").transform.localPosition = new Vector3(16,263,0);
			transform.Find("content/holder_row1").gameObject.SetActive(true);
			transform.Find("content/holder_row2").gameObject.SetActive(true);
			transform.Find("content/holder_row3").gameObject.SetActive(true);
		}

        for (int i = 0; i < 9; i++)
        {
            soldiers[i].SetActive(false);
        }

        // Slot order follows the dictionary's key enumeration, not the order of the kill list.
        List<cs.EnmCorpsType> keyslist = new List<cs.EnmCorpsType>(processedList.Keys);
        if(keyslist.Count == 0){
			transform.Find("Info").gameObject.SetActive(true);
		}
		else
		{
	        for (int i = 0; i < keyslist.Count && i < 9; i++)
	        {
	            soldiers[i].SetActive(true);

				cs.EnmCorpsType type = keyslist[i];
				// Here the corps type itself, cast to int, is the id passed for the icon lookup at
				// level 1.
				string spriteName = ResBinData.Instance.GetCorpsConfig((int)keyslist[i], 1).thumbName;
				soldiers[i].transform.Find("ContentPanel/Icon").GetComponent<UISprite>().spriteName = spriteName;
				soldiers[i].transform.Find("ContentPanel/Icon").GetComponent<UISprite>().MakePixelPerfect();
				soldiers[i].transform.Find("ContentPanel/Icon").localScale = new Vector3(0.6f, 0.6f, 0.6f);
				soldiers[i].transform.Find("ContentPanel/Num").GetComponent<UILabel>().text = "X" + processedList[keyslist[i]].killnum.ToString();
	        }
		}
	}
}
