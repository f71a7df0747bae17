/*
 * Runs a list of behavior nodes on each Update until they all report success, with resets deferred
 * into Update so nodes rerun and the per-run global variables are emptied. Named root sequences
 * registered on a tree can be started as separate child trees, which are handed to AIManager. A
 * child's owner is the launching tree unless the caller overrides it. Out-object calls climb owner
 * links to the first tree whose owner is not a BehaviorTree. Update publishes the running tree and
 * its owner through static fields, so nodes see the right values only while that call is active.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class BehaviorTree : IScriptOwner
{
    public string Name;
	public List<BehaviorNode> m_children;
    public static BehaviorTree CurrentTree;
    public float Frequency = 0.5f;

    /// <summary>
    /// Lists keyed by node guid; they are filled only on a tree whose Owner is not a BehaviorTree,
    /// because all other trees forward these calls upward.
    /// </summary>
    private readonly Dictionary<string, List<object>> m_outObjects;
    public Dictionary<string, RootSequence> m_rootSequences;
    /// <summary>
    /// Named values that nodes share during one run; InternalReset empties them.
    /// </summary>
    private Dictionary<string, object> m_globalVars = new Dictionary<string, object>();

    private bool m_done;
    /// <summary>
    /// Set by Reset so the reset work happens inside Update instead of in the middle of a tick.
    /// </summary>
    private bool m_needReset;
    private bool m_enabled;
    private bool m_paused;
    private bool m_resume;

    public BehaviorTree(object owner, float frequency)
    {
        Name = System.Guid.NewGuid().ToString();
        Owner = owner;
        Frequency = frequency;
        m_children = new List<BehaviorNode>();
        m_outObjects = new Dictionary<string, List<object>>();
        m_rootSequences = new Dictionary<string, RootSequence>();
        
    }

    public object Owner { get; set; }

    public TempRoot TempRoot { get; set; }

    public object Parameter { get; set; }

    public bool Enabled
    {
        get { return m_enabled; }
        set { m_enabled = value; }
    }

    public bool Paused
    {
        get { return m_paused; }
        set { m_paused = value; }
    }

    public bool Resume
    {
        get { return m_resume; }
        set { m_resume = value; }
    }

    public bool Done
    {
        get { return m_done; }
        set { m_done = value; }
    }

    public List<BehaviorNode> GetActions()
    {
        return m_children;
    }

    public List<RootSequence> GetRootSequences()
    {
        return new List<RootSequence>(m_rootSequences.Values);
    }

    public RootSequence FindSequence(string sequenceName)
    {
        foreach (RootSequence rootSequence in m_rootSequences.Values)
        {
            // The match ignores case, unlike GetRootSequenceByname; when names repeat, the first
            // one in dictionary order wins.
            if (string.Compare(rootSequence.Name, sequenceName, true) == 0)
                return rootSequence;
        }

        return null;
    }

    public void Update(float dt)
    {
        // A pending reset on a finished tree runs before the Done check, so the tree executes
        // again in this same call instead of returning.
        if (Done && m_needReset)
            InternalReset();

        if (Done)
            return;

        CurrentTree = this;

        BehaviorNode.CurrentOwner = Owner;

        if (TempRoot != null) // commanded tree, we don't want any logic, just exec the root node
            TempRoot.Update(dt);
        else
        {
            // Every child is updated on every call, even one that already succeeded. For example,
            // Success, Running, Success counts 2 of 3 and the tree keeps going. With no children,
            // 0 equals 0 and the tree finishes on its first Update.
            int doneChildren = 0;
            for (int i = 0; i < m_children.Count; i++)
            {
                BehaviorNode node = m_children[i];
                NodeState state = node.Update(dt);

                if (state == NodeState.Success)
                    ++doneChildren;
            }


            if (doneChildren == m_children.Count)
                m_done = true;
        }

        // A Reset requested during this tick takes effect at its end.
        if (m_needReset)
            InternalReset();
    }

    public void AddChild(BehaviorNode child)
    {
        m_children.Add(child);
    }

    public void Reset()
    {
        m_needReset = true;
    }

    private void InternalReset()
    {
        for (int i = 0; i < m_children.Count; i++)
            m_children[i].Reset();

        m_done = false;
        m_needReset = false;
        m_globalVars.Clear();
    }

    public void AddOutObject(string nodeGuid, object obj)
    {
        // A child tree keeps no outputs of its own and forwards each call to its owning tree.
        BehaviorTree tree = Owner as BehaviorTree;
        if (tree != null)
        {
            tree.AddOutObject(nodeGuid, obj);
            return;
        }

        List<object> objects = null;
        if (!m_outObjects.TryGetValue(nodeGuid, out objects))
        {
            objects = new List<object>();
            m_outObjects.Add(nodeGuid, objects);
        }
        objects.Add(obj);
    }

    public void ClearOutObject(string nodeGuid)
    {
        BehaviorTree tree = Owner as BehaviorTree;
        if (tree != null)
        {
            tree.ClearOutObject(nodeGuid);
            return;
        }

        // An empty list is created even when the guid is unknown, so a later GetOutObject returns
        // an empty list rather than null.
        List<object> objects = null;
        if (!m_outObjects.TryGetValue(nodeGuid, out objects))
        {
            objects = new List<object>();
            m_outObjects.Add(nodeGuid, objects);
        }
        objects.Clear();
    }

    public List<object> GetOutObject(string nodeGuid)
    {
        BehaviorTree tree = Owner as BehaviorTree;
        if (tree != null)
            return tree.GetOutObject(nodeGuid);

        List<object> objects;
        if (m_outObjects.TryGetValue(nodeGuid, out objects))
            return objects;

        return null;
    }

    public void AddRootSequence(RootSequence rootSequence)
    {
        // Entries are keyed by Guid, so Dictionary.Add throws on a duplicate guid.
        m_rootSequences.Add(rootSequence.Guid, rootSequence);
    }

    public BehaviorTree PlayRootSequence(string name)
    {
        RootSequence rootSequence = GetRootSequenceByname(name);
        if (rootSequence == null)
            return null;

        // Create Bheviour Tree
        BehaviorTree tree = new BehaviorTree(this, 0.016f); // 60Hz
        // The child's owner is this tree, so its out-object calls reach this tree's store.
        tree.AddChild(rootSequence);

        // Add it to AI manager
        AIManager.Instance.AddBehaviorTree(tree);

        return tree;
    }
    
    public void PlayParalleleRootSequence(string guid, float frequency, object owner = null)
    {
        RootSequence seq;
        if ( m_rootSequences.TryGetValue(guid, out seq) )
        {
            BehaviorTree tree = new BehaviorTree(this, frequency);
            tree.AddChild(seq);

            // With a non-tree owner, out-objects stay on the child tree and nodes see this owner
            // as CurrentOwner.
            if (owner != null)
                tree.Owner = owner;

            AIManager.Instance.AddBehaviorTree(tree);
        }
        else
            UnityEngine.Logger.LogError("can't find sequence" + guid, LogLevel.Error, "NONE");
    }

    

    private RootSequence GetRootSequenceByname(string name)
    {
        foreach (RootSequence rootSequence in m_rootSequences.Values)
        {
            // Exact, case-sensitive name match.
            if (rootSequence.Name == name)
                return rootSequence;
        }

        return null;
    }

    public void Stop()
    {
        // Later Updates return at once until Reset is called.
        m_done = true;
    }

    public void AddGlobalVar(string name, object o)
    {
        // An existing name is overwritten.
        if (m_globalVars.ContainsKey(name))
            m_globalVars[name] = o;
        else
            m_globalVars.Add(name, o);
    }

    public object GetGlobalVar(string name)
    {
        if (m_globalVars.ContainsKey(name))
            return m_globalVars[name];

        return null;
    }
}
