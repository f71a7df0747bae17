/*
 * Makes the last NumberUnitShoot units of the squad shoot, alternating a firing phase with a
 * pause. Firing time starts counting at the first update where a shooter has a target. After
 * Duration, the node pauses for Latency before firing again, and a shooter without a target clears
 * both phases.
 */
using UnityEngine;

[System.Serializable()]
[CategorizeClass("Micro/SquadAction")]
public class SquadTurtleShootTarget : BehaviorNode, IInableBehavior
{
	public int NumberUnitShoot;
	public float Duration = 5.0f;
	public float Latency = 2.0f;
	private bool m_initTimerDuration = false;
	private bool m_initTimerLatency = false;
	private float m_timerDuration = 0.0f;
	private float m_timerLatency = 0.0f;

	public SquadTurtleShootTarget()
	{}

	public override Vector2 EditorSize
	{
		get { return new Vector2(200, 80); }
	}

	protected override NodeState UpdateInternal(float dt)
	{
		Squad squad = BehaviorNode.CurrentOwner as Squad;

		if (m_initTimerLatency)
		{
			// These checks compare accumulated time with Duration and
			// Latency.
			m_timerLatency += dt;
			bool timeIsUpLatency = m_timerLatency >= Latency;
			m_initTimerLatency = !timeIsUpLatency;

		}
		else
		{
			if (m_initTimerDuration)
			{
				m_timerDuration += dt;
			}
			bool timeIsUpDuration = m_timerDuration >= Duration;

			// With Duration 5 and Latency 2, shooters fire for 5 seconds from the first targeted
			// update, then rest for 2 seconds.
			if (timeIsUpDuration && m_initTimerDuration)
			{
				m_initTimerDuration = false;
				m_initTimerLatency = true;
				m_timerLatency = 0.0f;
			}
			else
			{
				for (int i = squad.Units.Count - 1; i >= 0; i--)
				{
					if (i >= squad.Units.Count - NumberUnitShoot)
					{
						squad.Units[i].Shoot();

						if (squad.Units[i].Target != null)
						{
							if (!m_initTimerDuration)
							{
								m_initTimerDuration = true;
								m_timerDuration = 0.0f;
							}
						}
						else
						{
							// A shooter without a target stops the duration count, so the next
							// targeted update restarts it from zero. Units are visited from the
							// end, so an untargeted unit earlier in the list undoes a start made
							// by a later one in the same update.
							m_initTimerLatency = false;
							m_initTimerDuration = false;
						}
					}
				}
			}
		}

		return NodeState.Success;
	}

	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
		SquadTurtleShootTarget node = new SquadTurtleShootTarget();
		node.NumberUnitShoot = NumberUnitShoot;
		node.Duration = Duration;
		node.Latency = Latency;
		return node;
	}
}
