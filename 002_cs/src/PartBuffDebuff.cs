/*
 * Keeps a unit's list of buffs and debuffs, rejects duplicates and sets BuffHasChanged on each add
 * or remove. It answers queries over the list: the first buff of a given type, and the sum of stat
 * values that match both an attribute and a calculation type. ClearAllBuffDeBuff does not remove
 * entries itself; it asks every buff whose type is not excluded to unbind from this part.
 */
using System.Collections.Generic;
using UnityEngine;

public class PartBuffDebuff : Part
{
    private List<BasicBuffDebuff> m_bfList = new List<BasicBuffDebuff>();
    public bool BuffNeedApplyed = true;

    public PartBuffDebuff()
    {
    }

    /// <summary>
    /// This class only ever sets the flag to true; nothing here clears it.
    /// </summary>
    public  bool BuffHasChanged { get; set; }

    public List<BasicBuffDebuff> BuffDebuffList { get { return m_bfList; } }

    public void AddBuffDebuff(BasicBuffDebuff bf)
    {
        // A buff already in the list is logged and ignored, and the change flag is left unchanged.
        if (m_bfList.Contains(bf))
        {
            Debug.LogError("This Buff/Debuff is already managed by this container!");
            return;
        }

        m_bfList.Add(bf);
        BuffHasChanged = true;
    }

    public void RemoveBuffDebuff(BasicBuffDebuff bf)
    {
        // Removing a buff that is not in the list logs an error, and the flag is left unchanged.
        if (!m_bfList.Contains(bf))
        {
            Debug.LogError("This Buff/Debuff is not managed by this container!");
            return;
        }

        m_bfList.Remove(bf);
        BuffHasChanged = true;
    }

    /// <summary>
    /// Scans in insertion order and returns the first match, or null when no buff has that type.
    /// </summary>
    public BasicBuffDebuff GetBuffForType(BuffDebuffType type)
    {
        for (int i = 0; i < m_bfList.Count; i++)
        {
            var buff = m_bfList[i];
            if (buff.GetBuffDebuffType() == type)
                return buff;
        }

        return null;
    }

    /// <summary>
    /// 清除所有Buff/Debuff
    /// </summary>
    /// <param name="ExcepTypes">排除类型</param>
    public void ClearAllBuffDeBuff(List<BuffDebuffType> ExcepTypes = null)
    {
        // With a null or empty exclusion list, every buff is unbound; otherwise each buff is
        // checked against every excluded type.
        for (int i = 0; i < m_bfList.Count; i++)
        {
            bool isExclude = false;
            if (ExcepTypes != null)
            {
                for (int j = 0; j < ExcepTypes.Count; j++)
                {
                    if (m_bfList[i].GetBuffDebuffType() == ExcepTypes[j])
                    {
                        isExclude = true;
                        break;
                    }
                }
            }

            if (!isExclude)
            {
                // The unbinding happens inside the buff, and this loop does not touch the list
                // itself.
                m_bfList[i].UnBindTarget(this);
            }
        }
    }

    /// <summary>
    /// Adds up Value for every stat entry on every buff that matches both the attribute and the
    /// calculation type, so two matching entries of 5 and 3 give 8; if nothing matches, the result
    /// is FInt.Zero.
    /// </summary>
    public FInt GetSpecificValue(CorePlayStatsAttributeType attributeType, CorePlayCalcType calcTyp)
    {
        FInt retValue = FInt.Zero;

        for (int i = 0; i < m_bfList.Count; i++)
        {
            var buff = m_bfList[i];
            for (int j = 0; j < buff.StatsList.Count; j++)
            {
                var stats = buff.StatsList[j];
                if (stats.AttributeType == attributeType && stats.CalcType == calcTyp)
                    retValue += stats.Value;
            }
        }

        return retValue;
    }
}
