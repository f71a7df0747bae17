/*
 * Wraps the A* pathfinding graph as a lazily created singleton that finds a path synchronously and
 * returns it snapped to a 0.1 grid on the y = 0 plane. Awake builds a start-end modifier and a
 * funnel modifier once. FindPath runs the search, applies those two modifiers in that fixed order
 * and copies the snapped waypoints into the caller's list. GetOneAvailablePoint answers
 * nearest-walkable-point queries using a constraint built in Awake. The static counters add up
 * time and call counts over all calls, and RunModifiers chains the modifier list by priority.
 */
using UnityEngine;
using Pathfinding;
using System;
using System.Collections.Generic;
public class AstarPathWrapper : MonoBehaviour
{
    private static AstarPathWrapper s_instance = null;
    private List<IPathModifier> modifiers = new List<IPathModifier>();
    /// <summary>
    /// Running totals in the units of PathFinderPerformanceTest.GetTime, not reset in this class;
    /// FindPathCount lets FindPathTime be averaged per call.
    /// </summary>
    public static double FindPathTime = 0.0;
    public static double FindPointTime = 0.0;
    public static int FindPathCount = 0;
    FunnelModifier m_funnelModifier;
    StartEndModifier m_startEndModifier;
    NNConstraint m_constraint;
    /// <summary>
    /// Created on first access by attaching the component to a new GameObject; AddComponent runs
    /// Awake at once, so the modifiers and constraint exist before the caller gets the instance.
    /// </summary>
    public static AstarPathWrapper Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject obj = new GameObject();
                s_instance = obj.AddComponent<AstarPathWrapper>();
            }
            return s_instance;
        }
    }
    void Awake()
    {

        // The funnel modifier is a component, so it is added to this GameObject, while the
        // start-end modifier is a plain object.
        m_startEndModifier = new StartEndModifier();
        m_funnelModifier = gameObject.AddComponent<FunnelModifier>();
        modifiers.Add(m_startEndModifier);
        modifiers.Add(m_funnelModifier);
        m_constraint = NNConstraint.None;
        // Restricts GetNearest to walkable nodes, so GetOneAvailablePoint only looks at nodes that
        // can be walked on.
        m_constraint.constrainWalkability = true;
    }
    /// <summary>
    /// start and end are passed by ref because they are overwritten with their snapped values, so
    /// the caller sees the exact points searched from and to; path is cleared first and stays empty
    /// when the search fails.
    /// </summary>
    public void FindPath(ref Vector3 start, ref Vector3 end, List<Vector3> path)
    {
        double timer = PathFinderPerformanceTest.GetTime();
        path.Clear();
        start = ProcessVector(start);
        end = ProcessVector(end);
        // Claim keeps the pooled path object from being recycled while it is read here; the
        // matching Release comes after the results are copied out, on both the error and the
        // success branch.
        ABPath p = ABPath.Construct(start, end, null);
        p.Claim(this);
        // The path is queued with the push-to-front flag, and WaitForPath blocks until it is
        // computed, so FindPath returns with a finished result.
        AstarPath.StartPath(p, true);
        AstarPath.WaitForPath(p);
        if (p.error)
        {
            Logger.Log("Can't find path");
        }
        else
        {
            var sb = Utility.GetLogBuilder();
            if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
            {
                // Optional determinism trace: the waypoints' state hashes are XOR-folded into one
                // value seeded with a fixed constant, and that value is logged before any modifier
                // runs.
                int pathStateHash = 0xAFFFFFF;
                for (int i = 0; i < p.vectorPath.Count; i++)
                {
                    pathStateHash = pathStateHash ^ p.vectorPath[i].GetStateHash();            
                }
                sb.AppendFormat("Astar Pos:{0} Des:{1} OriginWayPointsHash:{2}", start.GetLog(), end.GetLog(), pathStateHash);
                LockStep.LSDeterminismTester.LogLogicBehaviour(sb.ToString());
            }
            
            // The start-end modifier runs before the funnel, and the second hash logs its result;
            // both modifiers are applied directly, bypassing RunModifiers and its enabled check.
            m_startEndModifier.Apply(p, ModifierData.All);
            if (LockStep.LSDeterminismTester.NeedLogLogicBehaviour)
            {
                int pathStateHash = 0xAFFFFFF;
                for (int i = 0; i < p.vectorPath.Count; i++)
                {
                    pathStateHash = pathStateHash ^ p.vectorPath[i].GetStateHash();
                }
                LockStep.LSDeterminismTester.LogLogicBehaviour(string.Format("After StartEndFunnel:{0}", pathStateHash));
            }
            m_funnelModifier.Apply(p, ModifierData.All);
            
            // Each output point goes through the same snapping as start and end.
            for (int i = 0; i < p.vectorPath.Count; i++)
            {
                path.Add(ProcessVector(p.vectorPath[i]));
            }
        }
        p.Release(this);
        double timer2 = PathFinderPerformanceTest.GetTime();
        FindPathTime += (timer2 - timer);
        FindPathCount++;
    }

    /// <summary>
    /// Rounds x and z up to the next 0.1 and drops y: x = 1.23 gives CeilToInt(12.3) = 13 and so
    /// 1.3, while x = -1.23 gives -12 and so -1.2, since the ceiling moves toward positive
    /// infinity.
    /// </summary>
    private Vector3 ProcessVector(Vector3 pos)
    {
        float x = Mathf.CeilToInt(pos.x*10)/10.0f;
        float z = Mathf.CeilToInt(pos.z*10)/10.0f;
        return new Vector3(x, 0, z);
    }
    /// <summary>
    /// Returns the position clamped onto the nearest walkable node and adds the lookup time to
    /// FindPointTime.
    /// </summary>
    public Vector3 GetOneAvailablePoint(Vector3 position)
    {
        double timer = PathFinderPerformanceTest.GetTime();
        var nearestNode = AstarPath.active.GetNearest(position ,m_constraint);
        double timer2 = PathFinderPerformanceTest.GetTime();
        FindPointTime += timer2 - timer;
        return nearestNode.clampedPosition;
    }
    /// <summary>
    /// Orders modifiers by descending Priority with a bubble sort, then passes the path through
    /// each one, converting the previous modifier's output kind into the kind the next one expects.
    /// </summary>
    private void RunModifiers(Path p)
    {
        bool swapped = true;
        while (swapped)
        {
            swapped = false;
            //Sort modifiers by priority
            for (int i = 0; i < modifiers.Count - 1; i++)
            {
                if (modifiers[i].Priority < modifiers[i + 1].Priority)
                {
                    IPathModifier tmp = modifiers[i];
                    modifiers[i] = modifiers[i + 1];
                    modifiers[i + 1] = tmp;
                    swapped = true;
                }
            }
        }
        // prevInput starts as All for the raw path; disabled MonoModifier entries are skipped
        // without changing it, so the next enabled modifier converts from the last enabled one's
        // output.
        ModifierData prevInput = ModifierData.All;
        IPathModifier prev = modifiers[0];
        for (int i = 0; i < modifiers.Count; i++)
        {
            MonoModifier mono = modifiers[i] as MonoModifier;
            if (mono != null)
            {
                if (!mono.enabled)
                {
                    continue;
                }
            }
            ModifierData optimizedInput = ModifierConverter.Convert(p, prevInput, modifiers[i].input);

            if (optimizedInput != ModifierData.None)
            {
                modifiers[i].Apply(p, optimizedInput);
                prevInput = modifiers[i].output;
            }
            else
            {
                // A None conversion means the two modifiers cannot be chained; the error names the
                // preceding modifier, and the loop stops after this entry.
                Logger.LogError("Error converting " + (i <= 0 ? "original" : prev.GetType().Name) + "'s output to " + modifiers[i].GetType().Name + "'s input.\nTry rearranging the modifier priorities on the Seeker.");
                prevInput = ModifierData.None;
            }
            prev = modifiers[i];
            if (prevInput == ModifierData.None)
                break;
        }
    }
}
