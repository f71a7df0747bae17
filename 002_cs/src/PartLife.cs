/*
 * Tracks a unit's current, maximum and temporary life. Initial binds the unit and sets both max
 * and current life from GetCurMaxLife. GetCurMaxLife takes the leader or normal base life from the
 * unit's battle info and runs it through BattleCalculator together with the container's buff part.
 * Later changes to max or temporary life reach the part through the static Notify helpers, and
 * Initial must run before them because GetCurMaxLife reads the bound unit.
 */
using UnityEngine;


public class PartLife : Part
{
    private Unit m_unit;

    private FInt m_currentLife = FInt.Zero;
    private FInt m_initialLife = FInt.Zero;
    private FInt m_tempLife = FInt.Zero;

    public PartLife()
    {

    }

	public FInt CurrentLife
    {
        get
        {
            return m_currentLife;
        }

        set
        {
            m_currentLife = value;
        }
    }

    public FInt InitialLife
    {
        get
        {
            return m_initialLife;
        }
    }

    public FInt TempLife
    {
        get
        {
            return m_tempLife;
        }

        set
        {
            m_tempLife = value;
        }
    }

    public void OnInitialLifeChanged()
    {
        FInt curMaxLife = GetCurMaxLife();
        // A max life of -1 counts as an error and leaves every value untouched.
        if ((int)curMaxLife == -1)
        {
            Debug.LogError("Get MaxLife Error!"); 
            return;
        }

        // When the max rises, current life rises by the same amount: a max going from 100 to 120
        // takes current life from 70 to 90. When the max falls, current life is only clamped: 120
        // to 80 cuts 90 down to 80 but leaves 50 as it is.
        FInt delta = curMaxLife - m_initialLife;
        if (delta >= 0)
        {
            m_currentLife += delta;
        }
        else if (m_currentLife > curMaxLife)
        {
            m_currentLife = curMaxLife;
        }

        // Recorded so that the next change measures its delta from this max.
        m_initialLife = curMaxLife;
    }

    public FInt GetCurMaxLife()
    {
        FInt maxLife;

        if (m_unit.IsLeader == true)
        { 
            maxLife = m_unit.PartBattleUnitInfo.UnitInfo.leaderLife; 
        } 
        else
        { 
            maxLife = m_unit.PartBattleUnitInfo.UnitInfo.life;
        }

        // Passing the buff part lets active buffs and debuffs change the final max life.
        FInt finalMaxLife = BattleCalculator.GetFinalStats(CorePlayStatsAttributeType.Life, maxLife, m_unit.PartBattleUnitInfo.UnitSubType, m_unit.Squad.FactionsId, m_unit.UnitState, Container.GetPart<PartBuffDebuff>());
        return finalMaxLife;
    }

    public void Initial(Unit self)
    {
        m_unit = self;
        m_initialLife = GetCurMaxLife();
        m_currentLife = m_initialLife;
    }

    public void OnTempLifeChanged(FInt tempLife)
    {
        // The argument is used as a plain factor of max life, not as a percentage: a max of 200
        // and 0.25 give 50.
        m_tempLife = m_initialLife * tempLife;
    }

	/// <summary>
	/// Logs an error when the container has no PartLife, and otherwise recomputes max life.
	/// </summary>
	public static void NotifyLifeChanged(IPartsContainer container)
    {
        PartLife partLife = container.GetPart<PartLife>();
        if (partLife != null)
        {
            partLife.OnInitialLifeChanged();
        }
        else
        {
            Debug.LogError("This PartsContainer has no Life Part");
        }
    }

    public static void NotifyTempLifeChange(IPartsContainer container, FInt tempLifePercent)
    {
        PartLife partLife = container.GetPart<PartLife>();
        if (partLife != null)
        {
            partLife.OnTempLifeChanged(tempLifePercent);
        }
        else
        {
            Debug.LogError("This PartsContainer has no Life Part");
        }
    }
}
