/*
 * Lazy accessors that fetch the unit-info and buff parts from the parts container on first use and
 * keep them. Also holds plain wrappers over the attacker stamp and battle state fields, and
 * TeamType reads through to the unit's squad.
 */
using dataconfig;
using UnityEngine;

public partial class Unit
{
    public UnitTeamType TeamType
    {
        get { return Squad.TeamType; }
    }


    public PartBattleUnitInfo PartBattleUnitInfo
    {
        get
        {
            if (m_battleUnitInfo == null)
            {
                m_battleUnitInfo = this.PartsContainer.GetPart<PartBattleUnitInfo>();
            }

            return m_battleUnitInfo;
        }
    }

    public PartBuffDebuff PartBuffDebuff
    {
        get
        {
            if (m_buffDebuff == null)
            {
                m_buffDebuff = this.PartsContainer.GetPart<PartBuffDebuff>();
            }

            return m_buffDebuff;
        }
    }

    public AttackerStamp AtkStamp
    {
        get { return m_atkStamp; }
        set { m_atkStamp = value; }
    }

    /// <summary>
    /// Changing UnitState changes the key that GetBattleStatsFInt uses for its cache.
    /// </summary>
    public CorePlayBattleUnitState UnitState
    {
        get { return m_unitState; }
        set { m_unitState = value; }
    }
}
