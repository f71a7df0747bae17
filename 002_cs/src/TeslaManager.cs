/*
 * Lazily created singleton that tracks every registered TeslaFieldBehavior and assigns nodes to
 * numbered groups. A destroyed node splits its group into runs of surviving nodes ordered by
 * TeslaIndex, and each run becomes a new group. It also restarts a group's first node when the
 * second-last node finishes firing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeslaManager : MonoBehaviour
{
    public static TeslaManager Instance
    {
        get
        {
            // The first access creates a new GameObject that holds the manager.
            if (s_instance == null)
            {
                GameObject managerObject = new GameObject();
                managerObject.name = "TeslaManger";
                s_instance = managerObject.AddComponent<TeslaManager>();
            }

            return s_instance;
        }
    }

    /// <summary>
    /// Post-increment, so the first group is 0 and every later group gets a fresh number.
    /// </summary>
    public int GetNewGroupIndex()
    {
        return groupIndexer++;
    }

    /// <summary>
    /// Only registered nodes take part in regrouping and restarts.
    /// </summary>
    public void AddTesla(TeslaFieldBehavior tesla)
    {
        m_teslaList.Add(tesla);
    }

    public void OnTeslaDestroied(TeslaFieldBehavior teslsDestroied)
    {
        int teslaGroupIndex = teslsDestroied.GroupIndex;
        m_helpListFs.Clear();
        for (int i = 0; i < m_teslaList.Count; i++)
        {
            if (m_teslaList[i].GroupIndex == teslaGroupIndex)
            {
                m_helpListFs.Add(m_teslaList[i]);
            }
        }

        // Ascending TeslaIndex puts nodes back in chain order before the list is split.
        m_helpListFs.Sort(SortTeslaByIndex);

        m_helpListSe.Clear();
        for (int i = 0; i < m_helpListFs.Count; i++)
        {
            TeslaFieldBehavior tesla = m_helpListFs[i];
            // A destroyed node closes the current run. For example, with indices 0 to 4 and node 2
            // destroyed, the runs are [0, 1] and [3, 4].
            if (tesla.State == TeslaFieldBehavior.TeslaState.Destroied)
            {
                BuildOneNewGroup(m_helpListSe);
                m_helpListSe.Clear();
            }
            else
            {
                m_helpListSe.Add(tesla);
            }
        }

        // Builds the run after the last destroyed node. BuildOneNewGroup ignores empty runs.
        BuildOneNewGroup(m_helpListSe);
    }

    /// <summary>
    /// Restarts the first node of the group that seLastTesla belongs to.
    /// </summary>
    public void OnSecondLastLightingDone(TeslaFieldBehavior seLastTesla)
    {
        for (int i = 0; i < m_teslaList.Count; i++)
        {
            TeslaFieldBehavior tesla = m_teslaList[i];
            if (tesla.IsFirst && seLastTesla.GroupIndex == tesla.GroupIndex)
            {
                tesla.StartLauching();
                if (tesla.State == TeslaFieldBehavior.TeslaState.Wait)
                {
                    tesla.ReadyToNextAct = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Flags and renumbers one run in order. NextPoint is left as it was, so a run's last node may
    /// still point at a destroyed node, and LaunchLightning then leaves it in Wait.
    /// </summary>
    public void BuildOneNewGroup(List<TeslaFieldBehavior> teslaList)
    {
        if (teslaList == null || teslaList.Count == 0)
            return;

        int groupIndex = GetNewGroupIndex();
        for (int i = 0; i < teslaList.Count; i++)
        {
            TeslaFieldBehavior tesla = teslaList[i];

            if (i == 0)
            {
                tesla.IsFirst = true;
            }
            else
            {
                tesla.IsFirst = false;
            }

            // In a two-node run, the first node is also second-last, and a single-node run has no
            // second-last node.
            if (i == teslaList.Count - 2)
            {
                tesla.IsSecondLast = true;
            }
            else
            {
                tesla.IsSecondLast = false;
            }
            tesla.GroupIndex = groupIndex;
        }

        int readyToAct = 0;
        // Every node but the last must be waiting before the chain can restart. For a three-node
        // run with two waiting nodes, 2 ≥ 2, so the first node is marked ready.
        for (int i = 0; i < teslaList.Count - 1; i++)
        {
            TeslaFieldBehavior tesla = teslaList[i];
            if (tesla.State == TeslaFieldBehavior.TeslaState.Wait)
            {
                readyToAct++;
            }
        }

        if (readyToAct >= teslaList.Count - 1)
        {
            teslaList[0].ReadyToNextAct = true;
        }
    }

    private int SortTeslaByIndex(TeslaFieldBehavior a, TeslaFieldBehavior b)
    {
        return a.TeslaIndex.CompareTo(b.TeslaIndex);
    }

    private static TeslaManager s_instance;

    private List<TeslaFieldBehavior> m_teslaList = new List<TeslaFieldBehavior>();
    private int groupIndexer = 0;

    private List<TeslaFieldBehavior> m_helpListFs = new List<TeslaFieldBehavior>();
    private List<TeslaFieldBehavior> m_helpListSe = new List<TeslaFieldBehavior>();
}
