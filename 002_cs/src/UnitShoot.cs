/*
 * Targeting and death-message parts of a unit. It holds a table of named shoot handlers with one
 * current handler, flags that decide whether the unit can be picked as a target, and a check for
 * whether another unit is within attack range and line of sight. InternalKill, called by Kill,
 * sends energy for the death, and SendDeadMsg broadcasts a UnitKilledMsg to other systems.
 */
using System.Collections.Generic;
using UnityEngine;
using dataconfig;


/// <summary>
/// Unit的一部分，用以实现射击相关逻辑
/// </summary>
public abstract partial class Unit
{
    public bool KillOnTouch = true;

    public bool Inactive;
	
	public bool IsOccupyPopulation = true;

	public bool Targetable = true;

    /// <summary>
    /// Set from the timer argument passed to Kill.
    /// </summary>
    protected float KillTimer;

	/// <summary>
	/// is this unit focused as a target
	/// </summary>
	public bool Focusable = true;

    public void SetCurrentShootHandler(string shootType)
    {
        // An unknown shoot type leaves the unit with no current handler.
        if (m_shootHandlers.ContainsKey(shootType))
        {
            m_currentShootHandler = m_shootHandlers[shootType];
        }
        else
        {
            m_currentShootHandler = null;
            return;
        }
    }

    protected IShoot m_currentShootHandler;
    protected readonly Dictionary<string, IShoot> m_shootHandlers = new Dictionary<string, IShoot>();

    public virtual void Shoot()
    {
    }

    public FInt SortWeight;

	public Unit Target;

	public float ShootTimer;
	public int ShootParameter;

    public bool Invulnerable;
    public bool InvulnerableTuto;

	/// <summary>
	/// Set by Kill and read by Destroy.
	/// </summary>
	protected bool m_removeFromSquad = false;

	public virtual void FindTarget(List<Squad> squadsInRange)
    {

    }

    //被攻击的处理
    protected virtual void InternalHit()
    {
    }

    protected virtual void InternalKill()
    {
        SendDeadEnergy();
    }

    protected virtual void SendDeadMsg(BattleUnit killerInfo,int factionId, UnitTeamType type)
    {
        var unitKillMsg = new UnitKilledMsg();
        unitKillMsg.KillerInfo = killerInfo;
        unitKillMsg.UnitInfo = PartBattleUnitInfo.UnitInfo;
        unitKillMsg.IsLeader = IsLeader;
        unitKillMsg.PlayerTag = GetPlayerTag();
        unitKillMsg.AtckerStamp = AtkStamp;
        unitKillMsg.killerFactionId = factionId;
        // The name is filled in only when a game object is attached.
        if (GameObject != null)
        {
            unitKillMsg.name = GameObject.name;
        }
        unitKillMsg.UnitIndex = Index;
        unitKillMsg.teamType = type;
        unitKillMsg.position = Position;
        // Broadcast under MSG_BATTLE_UNIT_KILLED, carrying the victim's info, the killer's info
        // and faction, the team type and the position.
        Messenger.Broadcast<UnitKilledMsg>("MSG_BATTLE_UNIT_KILLED", unitKillMsg);
    }

    #region Shoot



    //判断对方单位是否可以射击
    public virtual bool CanBeAttacked()
    {
        //此部队判定可攻击到的条件 [自身死亡 || 不可射击 || 无法寻找目标]
        bool b = (!this.IsLeader && this.IsDead) || !this.Targetable || !this.Focusable;

        // A dead leader stays attackable; a dead non-leader is not, and neither is any unit with
        // Targetable or Focusable turned off.
        return !b;
    }

    /// <summary>
    /// 判断目标敌人是否可以被射击判断条件包括距离和中间是否有障碍物
    /// </summary>
    /// <param name="targetUnit"> 目标敌人</param>
    /// <param name="ignoreWall"> 是否无视障碍物</param>
    public virtual bool CanTargetBeShooted(Unit targetUnit, bool ignoreWall = false)
    {
        if (targetUnit == null)
        {
            return false;
        }

        if (!targetUnit.CanBeAttacked())
        {
            return false;
        }

        // Range is measured to the hit point on the target's body with height dropped, and
        // compared as squares: a range of 10 accepts a horizontal offset of up to 10.
        Vector3 diff = targetUnit.GetHitPosition() - Position;
        diff.y = 0f;
        float range = GetBattleStats(CorePlayStatsAttributeType.AttackRange);
        if (diff.sqrMagnitude > range * range)
        {
            return false;
        }

        if (!ignoreWall)
        {
            Ray rayINeed = new Ray(Position, diff);
            // Any collider on the Not Walkable layer between the two points blocks the shot;
            // ignoreWall skips this test.
            if (Physics.Raycast(rayINeed, Mathf.Sqrt(diff.sqrMagnitude), 1 << LayerMask.NameToLayer("Not Walkable")))
            {
                return false;
            }
        }

        return true;
    }
    #endregion
}
