/*
 * Behavior-tree wait node for a geyser field. On its first update it reads a countdown from the
 * owning unit's stats. It then stays Running until that countdown is used up, and then it reports
 * Success. Reset re-arms it, so the next run reads the stat again.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
[Serializable]
[XmlClassNameMapping("GeyserEarlyWarnningAction")]
[CategorizeClass("Micro")]
public class GeyserEarlyWarnningAction : BehaviorNode
{
    /// <summary>
    /// Default countdown, in the same units as dt, handed to the stat lookup as its basic value;
    /// CopyInternal carries it to copies.
    /// </summary>
    public float TimeToWait = 2;

    private bool m_initialized;
    private float m_timer;

    public GeyserEarlyWarnningAction()
    {
    }

    public GeyserEarlyWarnningAction(float timeToWait)
    {
        TimeToWait = timeToWait;
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.yellow; }
    }

    public override string TypeName
    {
        get { return "GeyserEarlyWarnningAction" + TimeToWait; }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!this.m_initialized)
        {
            this.m_initialized = true;
            
            GeyserFieldBehavior owner = BehaviorNode.CurrentOwner as GeyserFieldBehavior;

            //找到本体unit
            Unit unit = owner.UnitInMono;

            //喷泉攻击动画播放时间 - Geyser_AttackAnimationTime
            float _timer = unit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Geyser_AttackAnimationTime, TimeToWait).FloatValue;
            this.m_timer = _timer;
        }

        //当倒数计时完成后进行喷泉状态跳转
        this.m_timer -= dt;
        // With a countdown of 2 and dt of 0.5, the fourth update brings the timer to exactly 0,
        // which already counts as done and returns Success.
        if (this.m_timer <= 0)
        {
            return NodeState.Success;
        }

        return NodeState.Running;
    }

    public override void Reset()
    {
        this.m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new GeyserEarlyWarnningAction(TimeToWait);
    }
}
