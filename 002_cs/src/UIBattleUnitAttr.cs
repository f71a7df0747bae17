/*
 * Fills one attribute row of a unit panel. It takes the icon and localized name from the attribute
 * enum, then reads the current and next-level battle unit stats from config. It shows the current
 * value plus any positive gain. SetView leaves the row's effect hidden until PlayEffect turns it
 * on.
 */
using UnityEngine;

public class UIBattleUnitAttr : MonoBehaviour {
	
	public UISprite iconSprite;					// 图标
	public UILabel lbAttrName;					// 属性名称
	public UILabel lbAttrValue;					// 属性值
	public UILayoutGroup layout;				// 布局控件
	public GameObject attrEffect;				// 效果
	
	/// <summary>
	/// 设置
	/// </summary>
	public void SetView(dataconfig.corpsConfig corp, BattleAttr attr){
		
		// 设置显示
		iconSprite.spriteName = "icon_" + attr.ToString().ToLower();
		iconSprite.MakePixelPerfect();
		lbAttrName.text = GameTools.GetText("Attr_" + (int)attr);
		
		// 下级兵种
		dataconfig.corpsConfig nextCorp = ResBinData.Instance.GetCorpsConfig(corp.corpType, corp.level+1);
		// nextCorp is null at the top level, which leaves bu1 null and addValue at 0, so only the
		// plain value is shown.
		float value = 0;
		float addValue = 0; 
		
		dataconfig.BattleUnit bu = ResBinData.Instance.GetBattleUnit(corp.unitId);
		dataconfig.BattleUnit bu1 = null;
		if (nextCorp != null)
			bu1 = ResBinData.Instance.GetBattleUnit(nextCorp.unitId);
		
		// 根据显示的属性，设置显示值
		switch(attr){
		case BattleAttr.Attack:
			value = bu.attack[0];
			if(bu1 != null)
				addValue = bu1.attack[0] - bu.attack[0];
			break;
		case BattleAttr.Blood:
			value = bu.life;
			if(bu1 != null)
				addValue = bu1.life - bu.life;
			break;
		case BattleAttr.Defense:
			value = bu.defence;
			if(bu1 != null)
				addValue = bu1.defence - bu.defence;
			break;
		case BattleAttr.Range:
			value = bu.attackRange;
			if(bu1 != null)
				addValue = bu1.attackRange - bu.attackRange;
			break;
		case BattleAttr.Speed:
			value = bu.moveSpeed;
			if(bu1 != null)
				addValue = bu1.moveSpeed - bu.moveSpeed;
			break;
		case BattleAttr.Dps:
			// Dps is attack divided by attackRate, truncated; for example, attack 30 with rate 1.5
			// gives 20.
			value = GetAttackSecond(bu.attack[0], bu.attackRate);
			if(bu1 != null)
				addValue = GetAttackSecond(bu1.attack[0], bu1.attackRate) - value;
			break;
		}
		
		// Only a gain above zero gets the color-tagged "+n" suffix, and both numbers are cut to
		// int; for example, value 12.7 with gain 3.4 shows "12 +3".
		if (addValue > 0) {
			lbAttrValue.text = string.Format("{0} [00E637]+{1}[-]", (int)value, (int)addValue);
		}
		else {
			lbAttrValue.text = ((int)value).ToString();
		}
		
		// 更新布局
		layout.UpdateLayout();
		
		// 禁用特效
		attrEffect.SetActive(false);
	}
	
	/// <summary>
	/// 播放特效
	/// </summary>
	public void PlayEffect(){
		attrEffect.SetActive(true);
		attrEffect.particleSystem.Play();
	}
	
	/// <summary>
	/// Returns 0 when rate is 0 instead of dividing; otherwise it truncates attack / rate toward
	/// zero.
	/// </summary>
	private int GetAttackSecond(float attack, float rate) {
		if(rate == 0)
			return 0;
		
		return (int)((float)attack * 1 / rate);
	}
}
