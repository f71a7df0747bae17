/*
 * Holds the display data for one defense unit: its identity, level and count, text keys, and its
 * attribute, skill and description fields.
 */
using System.Collections.Generic;
using Framework;
using UnityEngine;

public class DefenseUnitStruct
{
	public int id;
	public int TypeId;
	public int lv;
	public int num;
	
	public string name;
	public string textureName;
	public string groupType;
	public string AttackTypeRange;
	
	public string AttackType;
	
	public string[] attrTexture;
	public int[] attrShow;
	public float[] attr;
	public string[] attrLabel;
	
	public int[] skill; 
	public string baseDesc;
	public string specialDesc;
	
	public string skillName1;
	public string skillName1Descrb;
	public string skillName2;
	public string skillName2Descrb;
	

	/// <summary>
	/// The eight label keys and eight icon names are parallel arrays. attrShow copies AttrValue, so
	/// its length follows the list rather than eight. attr starts as eight zeros, and every other
	/// field keeps its default.
	/// </summary>
	public DefenseUnitStruct(int ID , int Lv , int Num , List<int> AttrValue)
	{
		id = ID;
		lv = Lv;
		num = Num;
		attrLabel = new string[] {"Unit_info_att_1" , "Unit_info_att_2" , "Unit_info_att_3" , "Unit_info_att_4",
			"Unit_info_att_5" , "Unit_info_att_6" , "Unit_info_att_7" , "Unit_info_att_8"};
		attrTexture = new string[] {"icon_blood" , "icon_defense" , "icon_summon" , "icon_energy" , 
			"icon_attackvalue" ,"icon_attackspeed" , "icon_range" , "icon_attacttype"};
		attrShow = AttrValue.ToArray();
		attr = new float[8];
	}
	
	
}
