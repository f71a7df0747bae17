/*
 * Waits for summon 712 to be used. The first update records its current count as a baseline. The
 * node stays Running while the count equals that baseline, and succeeds once the count changes or
 * is zero or below.
 */
using UnityEngine;
using System;


[Serializable]
[CategorizeClass("Micro")]
public class UseReserveAction : BehaviorNode
{
    int initNum;
    /// <summary>
    /// Set to false after the first update, and Reset does not restore it, so the baseline is
    /// captured once per node instance.
    /// </summary>
    bool firstTime = true;

    public UseReserveAction()
	{
	}

    protected override NodeState UpdateInternal(float dt)
    {
        SummonSoliderManager curSummon = SummonManager.Instance.GetSummonSoldier(712);

        if (firstTime)
        {
            firstTime = false;
            initNum = curSummon.curSummonCount;
        }
        // With a baseline of 3, a count of 3 returns Running, a count of 2 returns Success, and a
        // count of 0 returns Success.
        if (curSummon.curSummonCount <= 0)
            return NodeState.Success;
        else if (initNum == curSummon.curSummonCount)
            return NodeState.Running;
        else
            return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new UseReserveAction();
    }
}
