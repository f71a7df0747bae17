/*
 * Holds a unit's battle configuration: setting UnitInfoId looks up the matching BattleUnit record
 * in ResBinData, and UnitSubType reads that record's subType as a corps type.
 */
using Framework;

using cs;

using UnityEngine;
using dataconfig;

public class PartBattleUnitInfo : Part
{
    private BattleUnit m_unitInfo;
    private int m_unitInfoId;
    public BattleUnit UnitInfo { get { return m_unitInfo; } }
    public int UnitInfoId
    {
        get { return m_unitInfoId; }
        set
        {
            m_unitInfoId = value;
            // The record is looked up again on every set, even when the id is unchanged.
            m_unitInfo = ResBinData.Instance.GetBattleUnit(m_unitInfoId);
        }
    }

    /// <summary>
    /// UnitInfo stays null until UnitInfoId has been set, so the id must be set before this is
    /// read.
    /// </summary>
    public EnmCorpsType UnitSubType
    {
        get
        {
            return (EnmCorpsType)m_unitInfo.subType;
        }
    }
}
