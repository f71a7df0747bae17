/*
 * Shows one attribute row of a PvP skill: an icon, a localized name, and the current value with
 * the gain at the next level. It also holds a content panel whose size follows its description
 * text. SetView reads the current and next level rows from ResBinData, formats the value and hides
 * the effect, which PlayEffect turns back on. Start records baseline sizes, and
 * SetGameObjectPosition later grows Node and BG by as much as the description label grew past its
 * baseline.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using dataconfig;
using UnityEngine;

public class UISkillUnitAttr : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel lbAttrName;
    public UILabel lbAttrValue;
    public UILayoutGroup layout;
    public GameObject attrEffect; // 属性增加时效果

	public UISprite iconContentSprite;
	public UILabel lbContentAttrName;
	public UILabel lbContentAttrDescript;
	public GameObject contentShow;

    /// <summary>
    /// 由于内容区域展示不是固定数据，动态调整内容区域的展示
    /// </summary>
	public UISprite BG;
	public GameObject Node;
	/// <summary>
	/// Baselines captured in Start, and SetPositionContent measures growth against them. They stay
	/// 0 when lbContentAttrDescript is not assigned.
	/// </summary>
	private float heightY = 0;
	private float NodeY = 0;
	private float BGheightY = 0;

	void Start()
	{
		if (null != lbContentAttrDescript)
		{
			heightY = lbContentAttrDescript.height;
			NodeY = Node.transform.localPosition.y;
			BGheightY = BG.height;
		}		
		
	}


    public void SetView(PvpSkillData corp, SkillAttr attr)
    {
        // The sprite name comes from the enum name, so attackValue gives "icon_attackvalue". The
        // text key comes from the enum's integer value.
        iconSprite.spriteName = "icon_" + attr.ToString().ToLower();
        iconSprite.MakePixelPerfect();//将精灵的大小设置为其纹理大小


        lbAttrName.text = GameTools.GetText("skill_info_att_" + (int)attr);
        PvpSkillData next = ResBinData.Instance.GetPvpSkillDataByIdLv(corp.id, corp.level + 1);

        float cur = 0;
        float inc = 0;
        string cammonLv = String.Empty;
		string cammonTexture = String.Empty;
        PvpSkillData curCorp = ResBinData.Instance.GetPvpSkillDataByIdLv(corp.id, corp.level);
        // At max level next is null, so nextCorp is null and inc stays 0, and only the current
        // value is shown.
        PvpSkillData nextCorp = next != null ? ResBinData.Instance.GetPvpSkillDataByIdLv(next.id, next.level) : null;

        switch (attr)
        {
            case SkillAttr.attackValue:
                cur = curCorp.RealDamage;
                if (nextCorp != null)
                    inc = nextCorp.RealDamage - curCorp.RealDamage;//（下一级属性 - 当前级属性）
                break;
            case SkillAttr.movespeepplus:
                cur = curCorp.MoveSpeed;
                if (nextCorp != null)
                    inc = nextCorp.MoveSpeed - curCorp.MoveSpeed;
                break;
            case SkillAttr.attackspeedplus:
				cur = curCorp.AttackSpeed;
                if (nextCorp != null)
                    inc = nextCorp.AttackSpeed - curCorp.AttackSpeed;
                break;
           case SkillAttr.bloodplus:
                cur = curCorp.TempLife;
                if (nextCorp != null)
                    inc = nextCorp.TempLife - curCorp.TempLife;
                break;
           case SkillAttr.defensePlus:
                cur = curCorp.Defense;
                if (nextCorp != null)
                    inc = nextCorp.Defense - curCorp.Defense;
                break;
           case SkillAttr.attackpuls:
                cur = curCorp.Attack;
                if (nextCorp != null)
                    inc = nextCorp.Attack - curCorp.Attack;
                break;
			case SkillAttr.cammon:
				cammonTexture = curCorp.CammonTexture;
                if (nextCorp != null)
                    lbAttrValue.text = String.Format("{0} [00E637]->{1}[-]", curCorp.level, nextCorp.level);                
                break;
        }
        // Only attackValue is shown as a plain number; the other attributes get percent signs.
        // Both numbers are truncated to int, so cur 12.7 and inc 3.2 print "12% +3%". No change,
        // or a decrease, shows cur alone.
        if (inc > 0)
        {
            lbAttrValue.text = String.Format("{0} [00E637]+{1}[-]", (int)cur, (int)inc);
            if (attr != SkillAttr.attackValue)
            {
                lbAttrValue.text = String.Format("{0}% [00E637]+{1}%[-]", (int)cur, (int)inc);
            }
        }
        else
        {
            lbAttrValue.text = ((int)cur).ToString();
        }

        // cammon has no numeric value, so the block above has written "0" for it. This block
        // overwrites that with level text and uses the row's texture as the icon.
        if (attr == SkillAttr.cammon)
        {
            cammonTexture = curCorp.CammonTexture;
            iconSprite.spriteName = curCorp.CammonTexture;
            if (nextCorp != null)
            {
                iconSprite.MakePixelPerfect();
                lbAttrValue.text = String.Format("Lv{0} [00E637]-> Lv{1}[-]", curCorp.level, nextCorp.level);
            }
            else
            {
                lbAttrValue.text = String.Format("Lv{0}", curCorp.level);
            }
              
        }
             
        // The row is laid out again after its text changes.
        layout.UpdateLayout();

        attrEffect.SetActive(false);
    }

    public void PlayEffect()
    {
        attrEffect.SetActive(true);
        attrEffect.particleSystem.Play();
    }

	//由于内容区域展示不是固定数据，动态调整内容区域的展示
	public void SetGameObjectPosition()
	{
		StartCoroutine(SetPositionContent());
	}

	private IEnumerator SetPositionContent()
	{
		// The height is read after a 0.05 s wait instead of at once, so a height the label
		// recomputes after its text changes is the one measured.
		yield return new WaitForSeconds(0.05f);
		if (lbContentAttrDescript.height > heightY)
		{
			// Growth is scaled by the label's y scale. For example, 40 extra pixels at scale 0.5
			// moves Node up 20 and adds 20 to the BG height and the collider size. A label at or
			// below its baseline height changes nothing.
			float heightIncrement = lbContentAttrDescript.height - heightY;

			float offset = heightIncrement * lbContentAttrDescript.transform.localScale.y;
				
			Node.transform.localPosition = new Vector3(Node.transform.localPosition.x, NodeY + offset, Node.transform.localPosition.z);

			BG.height = (int)(offset + BGheightY);

			BG.GetComponent<BoxCollider>().size = BG.GetComponent<BoxCollider>().size + new Vector3(0, offset, 0);

		}
		yield return new WaitForSeconds(0.05f);
	}
    /// <summary>
    /// Returns attack divided by rate, truncated to int, so 10 and 3 give 3. It returns 0 when rate
    /// is 0 instead of dividing.
    /// </summary>
    private int GetAttackSecond(float attack, float rate)
    {
        if (rate == 0)
            return 0;
        return (int)(attack * 1f / rate);
    }
}
