/*
 * Makes the owner squad panic and then run about. First all units stop and play a panic animation
 * for SurpriseTime seconds, and some of them show a panic indicator that follows them. Then
 * soldiers run to points off to one side for CrazyTime seconds. A small state machine steps from
 * Initialize to Surprise to Running to None, with m_time counting down the current phase, and the
 * node returns Running until None is reached.
 */
using System;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/SquadAction")]
public class CrazySquadAction : BehaviorNode
{
    private enum State
    {
        None,
        Initialize,
        Surprise,
        Running
    }

    public float SurpriseTime;
    public float CrazyTime;
    private bool RunningInitialized;
    private float m_time;
    /// <summary>
    /// A fresh instance, including each copy, starts in Initialize.
    /// </summary>
    private State m_currentstate = State.Initialize;

    public CrazySquadAction()
    {
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // In the Initialize tick, this subtraction is overwritten by m_time = SurpriseTime below.
        m_time -= dt;

        Squad squad = BehaviorNode.CurrentOwner as Squad;

        if (m_currentstate == State.Initialize)
        {
            m_currentstate = State.Surprise;
            int nbUnit = squad.Units.Count;
            // Example: 10 units give floor(sqrt(10)) - 1 = 2, and the counter runs 10, 9, ..., 1,
            // so units 0, 2, 4, 6 and 8 get an indicator. With 3 units the step is clamped to 1
            // and every unit gets one.
            int step = Math.Max((int)Math.Floor(Mathf.Sqrt(nbUnit)) - 1, 1);
            for (int i = 0; i < squad.Units.Count; i++)
            {
                Unit unit = squad.Units[i];
                // Setting the destination to the current position stops the unit in place.
                unit.SetDestination(unit.Position);
                unit.Animations.Add(new UnitAnimationWave("panic", SurpriseTime, 0.3f, 10f, 0f, 1f));
                if (nbUnit-- % step == 0)
                {
                    GameObject unitPanicIndicator = UnityEngine.Object.Instantiate(Resources.Load("Micro/Tutorial/TutorialPanic"), unit.Position, Quaternion.identity) as GameObject;
                    unitPanicIndicator.GetComponentInChildren<SpriteAnimable>().Animations[0].AnimDuration =0.2f;
                    FollowUnitMonoBehaviour follower = unitPanicIndicator.AddComponent<FollowUnitMonoBehaviour>();
                    follower.UnitToFollow = unit;
                    follower.Offset = new Vector3(0, 2.3f, 0);
                    follower.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);

                    RemoveTimer rtimer = unitPanicIndicator.GetComponent<RemoveTimer>();
                    if (rtimer)
                    {
                        // The indicator removes itself after SurpriseTime, matching the length of
                        // the surprise phase.
                        rtimer.Timer = SurpriseTime;
                    }
                }
            }
            m_time = SurpriseTime;
        }
        else if (m_currentstate == State.Surprise)
        {
            SurpriseUpdate(squad);
        }
        else if (m_currentstate == State.Running)
        {
            RunningUpdate(squad);
        }

        return m_currentstate == State.None ? NodeState.Success : NodeState.Running;
    }


    private void RunningUpdate(Squad squad)
    {
        for (int i = 0; i < squad.Units.Count; i++)
        {
            Unit unit = squad.Units[i];

            Soldier soldier = unit as Soldier;
            if (soldier != null)
            {
                // Only soldiers without a destination get a new one, so each keeps running until
                // it reaches its current target.
                if (!soldier.HasDestination)
                {
                    // Only the x of the look direction is kept, and it is flipped, so normalizing
                    // gives -1, 0 or 1. A soldier looking straight along z gets its own position
                    // as its destination.
                    Vector3 flipLookDirection = new Vector3(-soldier.LookDirection.x, 0, 0);
                    // On the first running pass, the direction is also multiplied by the sign of a
                    // lock-step random value, so it may point either way. Later passes always run
                    // away from the look direction.
                    Vector3 dest = flipLookDirection.normalized * (RunningInitialized ? 1 : Mathf.Sign(LockStep.LSRandom.Range(-1, 1)));
                    int rand = LockStep.LSRandom.Range(6, 8);

                    // Example: a flipped x of -1 with sign 1 and rand 7 sends the soldier to its
                    // position plus (-7, 0, 7).
                    Vector3 v3 = soldier.Position + dest.x * new Vector3(rand, 0, -rand);
                    soldier.SetDestination(v3);
                }
            }
        }

        RunningInitialized = true;

        if (m_time <= 0)
        {
            m_time = 0f;
            m_currentstate = State.None;
        }
    }

    private void SurpriseUpdate(Squad squad)
    {
        if (m_time <= 0f)
        {
            m_time = CrazyTime;
            m_currentstate = State.Running;
            // Running starts in the same tick that the surprise phase ends.
            RunningUpdate(squad);
        }
    }

    protected override BehaviorNode CopyInternal()
    {
        CrazySquadAction act = new CrazySquadAction();
        act.CrazyTime = CrazyTime;
        act.SurpriseTime = SurpriseTime;
        return act;
    }
}
