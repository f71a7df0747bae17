/*
 * Ranks all registered turtle squads by distance to the player's squad and links them into a
 * chain, so the nearest leads and each farther squad follows the one ahead of it. The chain is
 * rebuilt at most once a second on the logic tick, and not at all while the leading squad has its
 * doors open. The leader moves at full speed, and each follower's speed factor is half of the
 * squad ahead of it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TurtleSquadManager : MonoBehaviour
{
    class TurtleSquadComparer : IComparer<TurtleSquad>
    {
        /// <summary>
        /// Orders squads by ascending squared distance to the player.
        /// </summary>
        public int Compare(TurtleSquad x, TurtleSquad y)
        {
            return x.DistanceToPlayer.CompareTo(y.DistanceToPlayer);
        }
    }

    private static TurtleSquadManager s_instance;

    private List<TurtleSquad> m_squads = new List<TurtleSquad>();
    private List<TurtleSquad> m_sortedSquads = new List<TurtleSquad>();
    private float m_timeToCheck = 0;

    /// <summary>
    /// Creates a new manager object on first access. Its Awake then subscribes to the logic tick.
    /// </summary>
    public static TurtleSquadManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                var go = new GameObject("TurtleSquadManager");
                s_instance = go.AddComponent<TurtleSquadManager>();
            }
            return s_instance;
        }
    }

    private void Awake()
    {
        Messenger.AddListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    private void OnDestroy()
    {
        s_instance = null;
        Messenger.RemoveListener<float>("MSG_COREPLAY_LOGIC_UPDATE", LogicUpdate);
    }

    /// <summary>
    /// Squads are never removed from this list. Destroyed ones compare equal to null through
    /// Unity's overloaded equality and are skipped when sorting.
    /// </summary>
    public void AddSquad(TurtleSquad squad)
    {
        m_squads.Add(squad);
    }

    private void LogicUpdate(float dt)
    {
        m_timeToCheck -= dt;

        if(m_timeToCheck > 0)
        {
            return;
        }

        // While the leader's doors are open the chain stays frozen. The timer is not reset, so the
        // check repeats every tick.
        if(m_sortedSquads.Count > 0 && m_sortedSquads[0].State == TurtleSquad.TurtleSquadState.DoorOpen)
        {
            return;
        }

        SortTurtleSquad();
        m_timeToCheck = 1;
    }

    private void SortTurtleSquad()
    {
        var currentPlayerSquad = SoldiersManager.Instance.GetPlayerSquadByFactionsId(BattleDataCenter.Instance.CtrledPlayerFactionId);

        m_sortedSquads.Clear();

        for (int i = 0; i < m_squads.Count; ++i)
        {
            var squad = m_squads[i];
            // Only squads with a first unit take part, and none do when the player has no squad or
            // first unit. Excluded squads keep their previous follow settings.
            if (squad != null && squad.Squad.FirstUnit != null && currentPlayerSquad != null && currentPlayerSquad.FirstUnit != null)
            {
                var distance = (squad.Squad.FirstUnit.Position - currentPlayerSquad.FirstUnit.Position).sqrMagnitude;

                squad.DistanceToPlayer = distance;

                m_sortedSquads.Add(squad);
            }
        }

        m_sortedSquads.Sort(new TurtleSquadComparer());

        if (m_sortedSquads.Count > 0)
        {
            m_sortedSquads[0].SquadToFollow = null;
            m_sortedSquads[0].FollowSpeedFactor = 1;
        }

        // For example, three squads get factors 1, 0.5 and 0.25.
        for (int i = 1; i < m_sortedSquads.Count; ++i)
        {
            m_sortedSquads[i].SquadToFollow = m_sortedSquads[i - 1];
            m_sortedSquads[i].FollowSpeedFactor = m_sortedSquads[i - 1].FollowSpeedFactor / 2;
        }
    }
}
