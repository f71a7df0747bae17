/*
 * Area trigger that tracks squads through physics enter and exit events and, on each logic update
 * message, checks their living units against this object's collider. Subclasses choose through
 * AcceptEnemies whether non-reactive squads count. Through ManualExecute they choose whether a hit
 * fires the script at once and disables the trigger, or only collects units in m_unitsInTrigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class TriggerBehavior : MonoBehaviour, IScriptOwner
{
    //---IScriptOwner
    private bool m_enabled;
    public bool Enabled = true;
    bool IScriptOwner.Enabled
    {
        get { return Enabled; }
        set { Enabled = value; }
    }

    List<Squad> m_squadsInTrigger;

    protected List<Unit> m_unitsInTrigger;

    protected virtual bool AcceptEnemies { get { return false; } }
    protected virtual bool ManualExecute { get { return false; } }

    public bool Paused { get; set; }
    public bool Resume { get; set; }

    void Awake()
    {
        // Hidden at startup so the trigger volume is not drawn.
        if (renderer != null)
            renderer.enabled = false;

        m_squadsInTrigger = new List<Squad>();
        m_unitsInTrigger = new List<Unit>();
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE",LogicUpdate);
    }

    void OnTriggerEnter(Collider other)
    {
		 
		SquadCollider collider = other.GetComponent<SquadCollider> ();
		
		if (collider == null)
		{
			return;
		}

        // Squads are added on each enter event, so a duplicate enter adds a second entry, and
        // Remove in OnTriggerExit drops only one occurrence.
        m_squadsInTrigger.Add(collider.Squad);
    }

    void OnTriggerExit(Collider other)
    {
        SquadCollider collider = other.GetComponent<SquadCollider>();
		
		if (collider == null)
		{
			return;
		}	
		
        m_squadsInTrigger.Remove(collider.Squad);
    }

    protected virtual void LogicUpdate(float dt)
    {
        if (!Enabled)
        {
            return;
        }

        m_unitsInTrigger.Clear();
        for (int sqIndex = 0; sqIndex < m_squadsInTrigger.Count; ++sqIndex)
        {
            Squad s = m_squadsInTrigger[sqIndex];
            // Without AcceptEnemies only squads of the reactive team type are checked.
            if (!AcceptEnemies && s.TeamType != CorePlayManager.ReactiveTeamType)
            {
                continue;
            }

            for (int unitIndex = 0; unitIndex < s.Units.Count; unitIndex++)
            {
                Unit u = s.Units[unitIndex];

                if (u.IsDead)
                {
                    continue;
                }

                // A unit counts when a sphere of radius 2 around it, on the Triggerable layer,
                // overlaps this object's collider.
                Collider[] detectArr = Physics.OverlapSphere(u.Position, 2, 1 << LayerMask.NameToLayer("Triggerable"));
                foreach (Collider checker in detectArr)
                {
                    if (checker == collider)
                    {
                        // Without ManualExecute the first hit runs Execute and ends the tick, and
                        // Execute then disables the trigger.
                        if (!ManualExecute)
                        {
                            Execute();
                            return;
                        }
                        else
                        {
                            m_unitsInTrigger.Add(u);
                        }
                    }
                }
            }
        }
    }

    protected void Execute()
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

        if (!ManualExecute)
        {
            Enabled = false;
        }
    }

    private void OnDestroy()
    {
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

}
