/*
 * Trap bound to an owning unit. Each logic tick it counts down an optional lifetime and looks for
 * enemies within the unit's guard range that belong to its guard group, running the attached
 * script on expiry or on detection. Execute does not disable it, so it can fire on every tick.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrapTrigger : MonoBehaviour, IScriptOwner
{
    //---IScriptOwner
    private bool m_enabled;
    public bool Enabled = true;
    bool IScriptOwner.Enabled
    {
        get { return Enabled; }
        set { Enabled = value; }
    }

    protected List<Unit> m_unitsInTrigger;

    public bool Paused { get; set; }
    public bool Resume { get; set; }

    /// <summary>
    /// Must be set before the first logic tick, since CheckTrigger reads its stats and faction.
    /// </summary>
    public Unit unit { get; set; }

    public FInt lifeTime { get; set; }

    FInt m_time = 0;
    
    void Awake()
    {
        if (renderer != null)
            renderer.enabled = false;

        m_unitsInTrigger = new List<Unit>();

        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE",LogicUpdate);
    }

    public void CheckTrigger()
    {
        m_unitsInTrigger.Clear();
		
        // The radius comes from the owning unit's guard range, and only enemies passing
        // IsInGuardGroup are kept.
        float guardRange = unit.GetBattleStats(CorePlayStatsAttributeType.GuardRange);

        List<Unit> enemys = CorePlayManager.Instance.SearchForEnemy(transform.localPosition, guardRange, unit.Squad.FactionsId);

        for (int i = 0; i < enemys.Count; i++)
        {
            Unit s = enemys[i];
            if (unit.IsInGuardGroup(s))
            {
                m_unitsInTrigger.Add(s);
            }
        }
    }

    protected virtual void LogicUpdate(float dt)
    {
        if (!Enabled)
        {
            return;
        }

        // A lifetime of 0 or less means no expiry; once the lifetime is reached, Execute runs on
        // every following tick as well.
        if (lifeTime > 0)
        {
            m_time += FInt.Create(dt);
            if (m_time >= lifeTime)
            {
                Execute();
            }
        }
        CheckTrigger();

        if (m_unitsInTrigger.Count > 0)
        {
            Execute();
        }
    }

    public void Execute()
    {
        ScriptBehavior script = GetComponent<ScriptBehavior>();
        if (script == null)
        {
            Debug.Log("There's no script attached to the trigger " + name);
        }
        else
        {
            script.Execute(this);
        }

        gameObject.SendMessage("ExecuteTrigger", SendMessageOptions.DontRequireReceiver);
    }
    
    private void OnDestroy()
    {
        unit = null;
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

}
