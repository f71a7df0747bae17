/*
 * Starts or stops a "panic" wave animation on every unit of the player-controlled squad, depending
 * on the Stop flag, and succeeds in one tick.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoPanic : BehaviorNode
{
    public bool Stop;
    public TutoPanic()
	{
	}

    protected override NodeState UpdateInternal(float dt)
    {
        Squad squad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);

        if (Stop)
        {
            // Stopping clears each unit's whole Animations list, so any other animations on those
            // units are removed as well.
            foreach (Unit unit in squad.Units)
                unit.GetRender().Animations.Clear();
        }
        else
        {
            // Each run of this branch adds one new wave per unit, so running it twice gives every
            // unit two waves.
            foreach (Unit unit in squad.Units)
                unit.GetRender().Animations.Add(new UnitAnimationWave("panic", float.MaxValue, 0.3f, 10, 0, 1));
        }

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        TutoPanic node = new TutoPanic();
        node.Stop = this.Stop;
        return node;
    }
}
