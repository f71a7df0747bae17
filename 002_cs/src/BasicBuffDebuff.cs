/*
 * Base class for every buff and debuff. It holds the stats an effect contributes, the
 * PartBuffDebuff targets it is bound to, and a Start/Working/Over state. BindTarget and
 * UnBindTarget keep this object's target list and each target's own list in step. Both re-notify
 * life when the effect carries a Life stat. Destroy unbinds every target, marks the effect Over so
 * the manager drops it, and asks the squad, if any, to remove its buff marker.
 */
using System.Collections.Generic;
using LockStep;
using UnityEngine;

public abstract class BasicBuffDebuff
{
    /// <summary>
    /// Start is the default value before Start() runs. Start() sets Working and Destroy sets Over.
    /// </summary>
    public enum BuffDebuffState
    {
        Start,
        Working,
        Over
    }

    protected Squad m_squad;

    protected List<CorePlayStats> m_statsList = new List<CorePlayStats>();
    //目標列表
    protected List<PartBuffDebuff> m_targets = new List<PartBuffDebuff>();

    private BuffDebuffState m_state;

    public abstract void LogicUpdate(float dt);

    public BasicBuffDebuff(Squad squad)
    {
        m_squad = squad;
        // This is determinism logging only. The squad is null for unit-bound effects, so it is
        // printed as "null" rather than dereferenced.
        if(LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("BuffDeBuff {0} Squad index {1}", GetBuffDebuffType(), m_squad != null ? m_squad.Index.ToString() : "null"));
        }
    }
    
    public List<CorePlayStats> StatsList
    {
        get { return m_statsList; }
    }

    public BuffDebuffState State
    {
        get { return m_state; }
    }

    public virtual void Start()
    {
        UnityEngine.Logger.Log("Buff/Debuff System: Buff/Debuff " + GetBuffDebuffType() + " is Created!");
        m_state = BuffDebuffState.Working;
    }
    /// <summary>
    /// 解绑所有目标单位。BuffDebuff药效完成,计时结束等
    /// </summary>
    public virtual void Destroy()
    {
        // The loop runs backwards because UnBindTarget removes each entry from m_targets inside
        // the loop.
        for(int i = m_targets.Count-1; i >=0;i--)
        {
            UnBindTarget(m_targets[i]);
        }

        m_state = BuffDebuffState.Over;
        if (m_squad != null)
        {
            m_squad.RemoveBuffEffect(GetBuffDebuffType());
        }

        UnityEngine.Logger.Log("Buff/Debuff System: Buff/Debuff " + GetBuffDebuffType() + " is destroied!");
    }

    public abstract BuffDebuffType GetBuffDebuffType();

    /// <summary>
    /// 是否绑定了这个目标
    /// </summary>
    public bool IsTargetManaged(PartBuffDebuff target)
    {
        return m_targets.Contains(target);
    }
    /// <summary>
    /// 绑定目标
    /// </summary>
    public virtual void BindTarget(PartBuffDebuff target)
    {
        bool isManaged = IsTargetManaged(target);
        if (isManaged)
        {
            UnityEngine.Logger.LogError("Target has managed by this Buff/Debuff. Type: " + GetBuffDebuffType());
            return;
        }
        // A target that reports no need for buffs is skipped quietly, with no error logged and no
        // entry added.
        if (!target.BuffNeedApplyed)
        {
            return;
        }
        target.AddBuffDebuff(this);
        m_targets.Add(target);
        NotifyLifePart(target.Container);
    }

    /// <summary>
    /// 解绑目标
    /// </summary>
    public virtual void UnBindTarget(PartBuffDebuff target)
    {
        bool isManaged = IsTargetManaged(target);
        if (!isManaged)
        {
            UnityEngine.Logger.LogError("Target is not managed by this Buff/Debuff. Type: " + GetBuffDebuffType());
            return;
        }
        target.RemoveBuffDebuff(this);
        m_targets.Remove(target);
        NotifyLifePart(target.Container);
    }

    protected virtual void NotifyLifePart(IPartsContainer container)
    {
        bool isLifeChanged = false;

        // Life is notified only when this effect's stats include a Life entry. Effects without one
        // bind and unbind with no notification.
        foreach (var item in m_statsList)
        {
            if (item.AttributeType == CorePlayStatsAttributeType.Life)
            {
                isLifeChanged = true;
                break;
            }
        }

        if(isLifeChanged)
        {
            PartLife.NotifyLifeChanged(container);
        }

    }
}
