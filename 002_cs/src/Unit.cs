/*
 * Core state of a battle unit, split across partial files. A parts container holds the team, life,
 * unit info and buff data, and the properties here fetch each part once and cache it. Battle stats
 * come from BattleCalculator and are memoized per unit state and special index until a buff change
 * clears the cache. The file also holds shared navigation state, named saved positions, and group
 * filters that decide which target subtypes the unit may attack, guard or splash. It leaves the
 * movement members abstract for subclasses, and Index comes from a static counter that
 * ResetIndexCounter sets back to zero.
 */
using System;
using UnityEngine;
using dataconfig;
using System.Collections.Generic;
using Assets.Code.Gameplay.AI;
using Assets.Code;
using LockStep;

public abstract partial class Unit : IPartsContainerHolder, IComparable<Unit>, IStateHash
{
	private const float spriteSizeX = 64f;
	private const float spriteSizeY = 80f;
	
    public string State;
    /// <summary>
    /// Next value handed to Index by the constructor; it is shared by all units until
    /// ResetIndexCounter runs.
    /// </summary>
    private static int s_nextIndex;
	
	protected IPartsContainer m_partsContainer;
    /// <summary>
    /// Cached parts start null and are filled on first use by the matching property, so later reads
    /// skip GetPart.
    /// </summary>
    private PartTeam m_partTeam;
    private PartBattleUnitInfo m_battleUnitInfo;
    private PartBuffDebuff m_buffDebuff;

    public float UnitSizeX = 2.4f;
    public float UnitSizeY = 3f;
    public float UnitDefaultSizeX = 2.4f;
    public float UnitDefaultSizeY = 3f;

    public Vector3 OriginalOffset;
    public Vector3 DrawingOffset;
    public string TextureOverride;
    public GameObject GameObject;
    public int OrderId = 0;
    public Vector3 Position;
    public int Index;

    /// <summary>
    /// Radius of the unit's body in fixed point; target searches add it to the range, and
    /// GetHitPosition picks a point on a circle of this size.
    /// </summary>
    public FInt CylinderSize;

    public bool ToBeRemoved;

    private AttackerStamp m_atkStamp;
    /// <summary>
    /// Current battle state; it is part of the stat cache key, so changing it selects a different
    /// cached row.
    /// </summary>
    public CorePlayBattleUnitState m_unitState = CorePlayBattleUnitState.None;

    public bool IsDead;

    public Vector3 AreaToDefend;
    public Vector3 AreaToAttack;

    //Animation
    public Vector3 OffsetFromWantedPosition;

    public bool IsParalyzed;

    public virtual UnitRender GetRender()
    {
        return null;
    }
    
    public IPartsContainer PartsContainer
    {
        get { return m_partsContainer; }
    }
    
    public Squad Squad
    {
        get
        {
            // Fills the shared m_partTeam cache, which Hit later relies on; the setter looks
            // PartTeam up again instead of using the cache.
            if (m_partTeam == null)
            {
                m_partTeam = this.PartsContainer.GetPart<PartTeam>();
            }

            return m_partTeam.Squad;
        }
        set { this.PartsContainer.GetPart<PartTeam>().Squad = value; }
    }

    public bool IsLeader
    {
        get
        {
            if (m_partTeam == null)
            {
                m_partTeam = this.PartsContainer.GetPart<PartTeam>();
            }

            return m_partTeam.IsLeader;
        }
        set { this.PartsContainer.GetPart<PartTeam>().IsLeader = value; }
    }

    public Unit BeHitUnit
    {
        get
        {
            if (m_partTeam == null)
            {
                m_partTeam = this.PartsContainer.GetPart<PartTeam>();
            }

            return m_partTeam.GetBeHitUnit();
        }
    }

    public bool BeHit
    {
        get
        {
            if (m_partTeam == null)
            {
                m_partTeam = this.PartsContainer.GetPart<PartTeam>();
            }

            return m_partTeam.BeHit;
        }
    }

    public List<int> CollideDeadGroup
    {
        get
        {
            return this.PartBattleUnitInfo.UnitInfo.collideDeadGroup;
        }
    }

    public virtual bool LookForTarget { get { return true; } set { } }

    public GameObject Prisonner { get; set; }

    public float PrisonnerTimer { get; set ; }

    public virtual bool IsLivingThing { get { return true; } }

    ////////////////////////

    public static void ResetIndexCounter()
    {
        // After this call the next constructed unit gets Index 0.
        s_nextIndex = 0;
    }

    public virtual void StartEventFeedback(UnitEvent unitEvent)
    {

    }

    public virtual void StopEventFeedback(UnitEvent unitevent)
    {

    }

    public int CompareTo(Unit other)
    {
        // Orders by OrderId ascending, so sorting a list puts lower OrderId first.
        return OrderId.CompareTo(other.OrderId);
    }

    /// <summary>
    /// Every unit gets a fresh container holding buff, unit info, life and team parts, and the lazy
    /// properties expect these parts to be present. The static NavPathWrapper is created by the
    /// first unit constructed and then shared by all units.
    /// </summary>
    protected Unit()
    {
        this.State = "None";
        
        m_partsContainer = new PartsContainer();
        
		if (NavPathWrapper == null)
			NavPathWrapper = new NavMeshPathWrapper();

        // Indexes are handed out in construction order: 0, 1, 2 and so on.
        Index = s_nextIndex++;

        (PartsContainer as PartsContainer).AddPart<PartBuffDebuff>();
        (PartsContainer as PartsContainer).AddPart<PartBattleUnitInfo>();
        (PartsContainer as PartsContainer).AddPart<PartLife>();
        (PartsContainer as PartsContainer).AddPart<PartTeam>();

    }

    /////////////////////////

    public virtual void Initialize()
    {
    }

    public virtual void Initialize(int unitInfoId)
    {
        // The info id is set before PartLife.Initial runs, so it is already in place when life is
        // initialized.
        PartBattleUnitInfo.UnitInfoId = unitInfoId;
        PartsContainer.GetPart<PartLife>().Initial(this);
    }

    public virtual void InitializePosition(Vector3 position)
    {
        Position = position;
	}

    public abstract void LogicUpdate( bool stopMove , float dt);

    public virtual void RenderStateUpdate(float dt)
    {
    }

    public virtual void ShowWarning()
    {
    }
    
    /////////////////////////

    #region DebugMethod
    public virtual string GetCurrentState()
    {
		return string.Empty;
	}
    #endregion

    #region Selection

    internal virtual void Hide()
    {
    }

    internal virtual void Show()
    {
    }

    protected void ShowWarningUI()
    {
    }

    public virtual void Select()
    {
    }
    public virtual void UnSelect()
    {
    }

    #endregion

    #region BattleStats

    private PartLife m_partLife;

    /// <summary>
    /// Life, InitialLife and TempLife all forward to the PartLife part, which is fetched once into
    /// m_partLife.
    /// </summary>
    public FInt Life
    {
        get
        {
            if (m_partLife == null)
            {
                m_partLife = this.PartsContainer.GetPart<PartLife>();
            }

            return m_partLife.CurrentLife;
        }
        set
        {
            if (m_partLife == null)
            {
                m_partLife = this.PartsContainer.GetPart<PartLife>();
            }

            m_partLife.CurrentLife = value;
        }
    }

    public FInt InitialLife
    {
        get
        {
            if (m_partLife == null)
            {
                m_partLife = this.PartsContainer.GetPart<PartLife>();
            }

            return m_partLife.InitialLife;
        }
    }

    public FInt TempLife
    {
        get
        {
            if (m_partLife == null)
            {
                m_partLife = this.PartsContainer.GetPart<PartLife>();
            }

            return m_partLife.TempLife;
        }
        set
        {
            if (m_partLife == null)
            {
                m_partLife = this.PartsContainer.GetPart<PartLife>();
            }

            m_partLife.TempLife = value;
        }
    }

    /// <summary>
    /// Stat cache: the outer key combines unit state and special index, and the inner key is the
    /// stat type cast to int.
    /// </summary>
    private Dictionary<int, Dictionary<int, FInt>> m_BattleStatsCacheDic = new Dictionary<int, Dictionary<int, FInt>>();

    private bool GetCacheValue(int stateAndIndexHash, CorePlayStatsAttributeType statesType, out FInt value)
    {
        Dictionary<int, FInt> valueDic;
        // Returns false with a zero value when either level of the cache has no entry.
        if (m_BattleStatsCacheDic.TryGetValue(stateAndIndexHash, out valueDic) && valueDic != null && valueDic.TryGetValue((int)statesType, out value))
        {
            return true;
        }
        value = FInt.Create(0);
        return false;
    }

    private void SetCacheValue(int stateAndIndexHash, CorePlayStatsAttributeType statesType, FInt value)
    {
        Dictionary<int, FInt> valueDic;
        // Creates the inner dictionary on the first write for a key; a later write for the same
        // stat overwrites the earlier value.
        if (!m_BattleStatsCacheDic.TryGetValue(stateAndIndexHash, out valueDic))
        {
            valueDic = new Dictionary<int, FInt>();
            m_BattleStatsCacheDic.Add(stateAndIndexHash, valueDic);
        }
        valueDic[(int)statesType] = value;
    }

    public void ClearCacheValue()
    {
        m_BattleStatsCacheDic.Clear();
    }

    public float GetBattleStats(CorePlayStatsAttributeType statsType, int specialIndex = 0)
    {
		return (float)GetBattleStatsFInt(statsType, specialIndex);
	}

    /// <summary>返回当前状态的属性数值个数</summary>
    public int GetBattleStatsNum(CorePlayStatsAttributeType statsType)
    {
        // Attack, AreaAttack and GuardRange can hold one value per special index, so their counts
        // come from the config lists; every other stat has a single value.
        switch (statsType)
        {
            case CorePlayStatsAttributeType.Attack:
                return this.PartBattleUnitInfo.UnitInfo.attack.Count;
            case CorePlayStatsAttributeType.AreaAttack:
                return this.PartBattleUnitInfo.UnitInfo.areaAttack.Count;
            case CorePlayStatsAttributeType.GuardRange:
                return this.PartBattleUnitInfo.UnitInfo.guardRange.Count;
        }

        return 1;
    }

	public FInt GetBattleStatsFInt(CorePlayStatsAttributeType statsType, int specialIndex = 0 )
	{
        FInt cachedFinalStats = FInt.Zero;
        // Key example: state 2 with specialIndex 3 gives 203. Keys stay distinct for specialIndex
        // values from 0 to 99.
        int stateAndIndexHash = (int)UnitState * 100 + specialIndex;
        // A buff change drops every cached value and resets the flag, so this call and the
        // following ones recompute from the current buffs.
        if (PartBuffDebuff.BuffHasChanged)
        {
            PartBuffDebuff.BuffHasChanged = false;
            m_BattleStatsCacheDic.Clear();
        }
        else
        {
            if (GetCacheValue(stateAndIndexHash, statsType, out cachedFinalStats))
            {
                return cachedFinalStats;
            }
        }

        // On a miss, the stat is recalculated from unit info, faction, state and buffs, then
        // stored for the next call.
        FInt finalStats = BattleCalculator.GetFinalStats(statsType, PartBattleUnitInfo, Squad.FactionsId, UnitState, PartBuffDebuff, specialIndex);

        SetCacheValue(stateAndIndexHash, statsType, finalStats);

        return finalStats;
    }

    public FInt GetBattleStatsByBasicValue(CorePlayStatsAttributeType statsType, float basicValue)
    {
        return GetBattleStatsByBasicValue(statsType, (FInt)basicValue);
    }

    public FInt GetBattleStatsByBasicValue(CorePlayStatsAttributeType statsType, FInt basicValue)
    {
        // Unlike GetBattleStatsFInt, this starts from a value supplied by the caller, passes the
        // unit sub type, and is never cached.
        return BattleCalculator.GetFinalStats(statsType, basicValue, PartBattleUnitInfo.UnitSubType, Squad.FactionsId, UnitState, PartBuffDebuff);
    }
    
    public float GetAttackRange(int specialIndex = 0)
    {
        return GetBattleStats(CorePlayStatsAttributeType.AttackRange, specialIndex);
    }
    public float GetGuardRange(int specialIndex = 0)
    {
        return GetBattleStats(CorePlayStatsAttributeType.GuardRange, specialIndex);
    }

    //true : can be attack; false : cant
    public bool IsInAttackGroup(Unit unit)
    {
        List<int> attackGroup = PartBattleUnitInfo.UnitInfo.attackGroup;
        // A null or empty attackGroup lets every subtype be attacked; otherwise the target's
        // subtype must appear in the list.
        if (attackGroup == null || attackGroup.Count == 0)
        {
            return true;
        }

        return attackGroup.IndexOf(unit.PartBattleUnitInfo.UnitInfo.subType) != -1;
    }

    //true : can be attack; false : cant
    public bool IsInGuardGroup(Unit unit)
    {
        List<int> guardGroup = PartBattleUnitInfo.UnitInfo.guardGroup;
        // The same rule applies with guardGroup, which the target searches use to filter
        // candidates.
        if (guardGroup == null || guardGroup.Count == 0)
        {
            return true;
        }

        return guardGroup.IndexOf(unit.PartBattleUnitInfo.UnitInfo.subType) != -1;
    }

    //true : can be attack; false : cant
    public bool IsInSputterGroup(Unit unit)
    {
        List<int> sputterGroup = PartBattleUnitInfo.UnitInfo.sputterGroup;
        // The same rule applies with sputterGroup.
        if (sputterGroup == null || sputterGroup.Count == 0)
        {
            return true;
        }

        return sputterGroup.IndexOf(unit.PartBattleUnitInfo.UnitInfo.subType) != -1;
    }

	#endregion

    public virtual bool IgnoreCenterOfMass { get { return false; } }


	#region Path
	public static NavMeshPathWrapper NavPathWrapper;

	[SerializeField]
	public Vector3 Destination;
	public Vector3 TheoryDestination;

	public bool CanMove = true;

	private Dictionary<string, Vector3> m_savedPosition = new Dictionary<string, Vector3>();

	public static Vector3 FindOneAvailableDestination(Vector3 position, Vector3 destination, ref bool pathOk)
	{
		pathOk = false;
		// Snaps destination by ref to an available point within 10 units, then asks the shared
		// wrapper for a path over the passable mask. The adjusted destination is returned even
		// when pathOk stays false.
		if (NavMeshPathWrapper.FindOneAvailablePos(ref destination, 10f))
		{
			if (NavPathWrapper.CalculatePath(position, destination, SoldiersManager.NavmeshPassableMask))
			{
				pathOk = true;
			}
		}

		return destination;
	}

	public virtual bool IsMoving()
	{
		return false;
	}
	 
	public abstract void Stop();

	public virtual void ChangeUnitMonoBehaviorUpdatePosition( bool updatePosition )
	{
		// The base only logs an error; subclasses that support toggling position updates override
		// it.
		UnityEngine.Logger.LogError("ChangeUnitMonoBehaviorUpdatePosition : not implemented !!");
	}

	public void SavePosition(string saveName)
	{
		// Saving under a name that already exists overwrites the earlier position.
		m_savedPosition[saveName] = this.Position;
	}

	public void RemoveSavedPosition(string saveName)
	{
		m_savedPosition.Remove(saveName);
	}

	public Vector3 GetSavedPosition(string saveName)
	{
		// The dictionary indexer throws KeyNotFoundException when nothing was saved under
		// saveName.
		return m_savedPosition[saveName];
	}

	public abstract float Spacing
	{
		get;
	}

	public abstract float Radius
	{
		get;
	}

	public abstract bool HasDestination { get; }

	public virtual bool SetDestination(Vector3 destination)
	{
		return false;
	}

	public virtual Vector3 TargetPosition
	{
		get
		{
			// The base target is the current position, and the base setter ignores the value it is
			// given.
			return Position;
		}
		set 
		{
			
		}
	}
	#endregion

	#region Animations
	public Animable Animable;
	/// <summary>
	/// UpdateAnimations advances this list each frame and removes finished entries.
	/// </summary>
	public List<UnitAnimation> Animations = new List<UnitAnimation>();
    #endregion
	
	
	#region IStateHash
	public virtual int GetStateHash()
	{
		// The base hash covers only Position; the method is virtual so that subclasses can include
		// more state.
		return Position.GetStateHash();
	}
	#endregion
	
}
