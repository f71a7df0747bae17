/*
 * Behavior-tree wait node for a geyser that succeeds once the geyser should spray. In Active mode
 * it counts down a timer read from the unit's stats. In Passive mode it checks on each update for
 * an attackable unit of another faction in the guard group within guard range. Geysers that share
 * a positive groupId are linked through Messenger: a passive trigger broadcasts, and every
 * listening node in the group raises its spray flag. Initialize runs on the first update, and
 * Reset removes the listener and re-arms it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
[XmlClassNameMapping("GeyserWaitAction")]
[CategorizeClass("Micro")]
public class GeyserWaitAction : BehaviorNode
{
    public GeyserType GeyserMode = GeyserType.Active;
    public float TimeToWait = 2.0f;

    //被动模式判断距离
    private float m_guardRange;
    //被动模式unit
    private Unit m_unit;
    /// <summary>
    /// Raised by the countdown, by CheckTriggered or by a group message, and cleared when it is
    /// turned into Success.
    /// </summary>
    private bool m_isSpray;

    /// <summary>
    /// Group message name; it stays null when groupId is zero or less, which turns off both
    /// listening and broadcasting.
    /// </summary>
    private string m_geyserSprayMsg;

    private bool m_initialized;
    private float m_timer;

    public enum GeyserType
    {
        Active,
        Passive
    }


    public GeyserWaitAction()
    {
    }

    public GeyserWaitAction(GeyserType type, float timeToWait)
    {
        GeyserMode = type;
        TimeToWait = timeToWait;
    }
    [XmlIgnore]
    public override Color Color
    {
        get { return Color.yellow; }
    }

    public override string TypeName
    {
        get { return "Wait Action " + TimeToWait; }
    }

    private void Initialize()
    {
        GeyserFieldBehavior owner = BehaviorNode.CurrentOwner as GeyserFieldBehavior;
        m_unit = owner.UnitInMono;
        m_isSpray = false;

        switch (GeyserMode)
        {
            case GeyserType.Active:
                //主动模式初始化计时器
                float _timer = m_unit.GetBattleStatsByBasicValue(CorePlayStatsAttributeType.Geyser_AttackTime, TimeToWait).FloatValue;
                this.m_timer = _timer;
                break;
            case GeyserType.Passive:
                //被动模式初始化监听范围
                m_guardRange = m_unit.GetBattleStats(CorePlayStatsAttributeType.GuardRange);
                break;
        }

        //保存本喷泉域接受喷发消息用的字符串
        if (owner.groupId > 0)
        {
            m_geyserSprayMsg = "GeyserSprayMsg_" + owner.groupId;
            // Removing first keeps a single subscription even if this handler was already
            // registered.
            Messenger.RemoveListener(m_geyserSprayMsg, OnGeyserSpray);
            Messenger.AddListener(m_geyserSprayMsg, OnGeyserSpray);
        }
    }
    /// <summary>
    /// 收到同一组喷泉的喷发消息
    /// </summary>
    private void OnGeyserSpray()
    {
        m_isSpray = true;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if (!this.m_initialized)
        {
            this.m_initialized = true;
            this.Initialize();
        }


        if (!m_isSpray)
        {
            switch (GeyserMode)
            {
                case GeyserType.Active:
                    //定时喷发
                    this.m_timer -= dt;
                    // Strictly below zero is required, so a timer of 2 with dt 0.5 is still
                    // running after the fourth update (exactly 0) and sprays on the fifth.
                    m_isSpray = this.m_timer < 0;
                    break;
                case GeyserType.Passive:
                    //怪物接近触发
                    m_isSpray = CheckTriggered();
                    // Only Passive mode broadcasts, and only when a group message is set; Active
                    // geysers in the group receive but never send.
                    if (m_isSpray && !string.IsNullOrEmpty(m_geyserSprayMsg))
                    {
                        //如果检测到触发，则广播给同一个喷泉的所有喷泉
                        Messenger.Broadcast(m_geyserSprayMsg);
                    }
                    break;
            }
        }

        //当倒数计时完成后进行喷泉状态跳转
        if (m_isSpray)
        {
            // The flag is consumed here, so one spray yields exactly one Success.
            m_isSpray = false;
            return NodeState.Success;
        }

        return NodeState.Running;
    }

    /// <summary>
    /// 检测是否有怪物进入范围
    /// </summary>
    /// <returns></returns>
    private bool CheckTriggered()
    {
        // Squared distances are compared to skip a square root. With a guard range of 5 the limit
        // is 25, and a unit 3 and 4 away on two axes is exactly 25 and still triggers.
        float range = m_guardRange * m_guardRange;

        List<Squad> squads = SoldiersManager.Instance.Squads;
        for (int isquad = 0; isquad < squads.Count; isquad++)
        {
            Squad squad = squads[isquad];

            //非自己阵营的士兵才会被攻击
            if (squad.FactionsId == m_unit.Squad.FactionsId)
            {
                continue;
            }

            for (int iunit = 0; iunit < squad.Units.Count; iunit++)
            {
                Unit unit = squad.Units[iunit];

                if (unit.Invulnerable || unit.CanBeAttacked() == false)
                {
                    //无敌或者不可被攻击的unit不会触发喷泉
                    continue;
                }

                if (!m_unit.IsInGuardGroup(unit))
                {
                    continue;
                }

                if (range >= Vector3.SqrMagnitude(m_unit.Position - unit.Position))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public override void Reset()
    {
        if (!string.IsNullOrEmpty(m_geyserSprayMsg))
        {
            Messenger.RemoveListener(m_geyserSprayMsg, OnGeyserSpray);
        }

        m_geyserSprayMsg = null;
        m_isSpray = false;
        this.m_initialized = false;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new GeyserWaitAction(GeyserMode, TimeToWait);
    }
}
