/*
 * A component that builds a behavior tree from an XML ScriptAsset and registers it with AIManager.
 * Awake creates an empty tree, Start fills it with copies of the asset's action nodes and root
 * sequences, and Execute or PlayRootSequence then hand trees to AIManager. Parsed assets are
 * cached in a static dictionary shared by all instances, and every node is copied so that each
 * component gets its own node state. Stop and OnDestroy remove the main tree and every
 * root-sequence tree this component started.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using BehaviorDesigner.Runtime;
using UnityEngine;

public class ScriptBehavior : MonoBehaviour
{
    public GameObject[] Objects;
    public TextAsset ScriptAsset;
    public string BehaviorTreeName;

    protected BehaviorTree m_behaviorTree;
    private List<BehaviorTree> m_rootSequences;
    /// <summary>
    /// The key is the untrimmed TextAsset name. This cache is separate from ScriptAssetsManager's,
    /// although it parses with that class's serializer.
    /// </summary>
    private static Dictionary<string, ScriptAsset> s_loadedScripts = new Dictionary<string, ScriptAsset>();

    protected virtual void ExecuteScript()
    {
    }

    public void Awake()
    {
        // 0.2f matches Initialize's default frequency. The tree exists from Awake onward, so
        // AddChild and Execute can use it before Start.
        m_behaviorTree = new BehaviorTree(null, 0.2f);
    }

    private void Start()
    {
        LoadScriptAsset();
    }

    /// <summary>
    /// Replaces the tree with a new one filled from the given asset. If this runs before Start and
    /// ScriptAsset is set, Start then appends that asset's nodes to this new tree as well.
    /// </summary>
    public void Initialize(ScriptAsset asset, float frequency = 0.2f)
    {
        m_behaviorTree = new BehaviorTree(null, frequency);
        foreach (BehaviorNode node in asset.Actions)
        {
            m_behaviorTree.AddChild(node.Copy());
        }
        foreach (RootSequence rootSequence in asset.RootSequences)
        {
            m_behaviorTree.AddRootSequence(rootSequence.Copy() as RootSequence);
        }
    }

    public void LoadScriptAsset()
    {
        // Each call appends another copy of the nodes, so calling it again duplicates the tree's
        // contents.
        if (m_behaviorTree == null)
            return;

        if (ScriptAsset != null)
        {
            string scriptText = ScriptAsset.text;
            var serializer = new SimpleXmlSerializer();

            ScriptAsset resultdat = null;
            if (!s_loadedScripts.TryGetValue(ScriptAsset.name, out resultdat))
            {
                resultdat = serializer.LoadFromString<ScriptAsset>(scriptText, ScriptAssetsManager.Serializer);
                s_loadedScripts.Add(ScriptAsset.name, resultdat);
            }


            // The cached asset is never modified; the tree only receives copies.
            foreach (BehaviorNode node in resultdat.Actions)
            {
                m_behaviorTree.AddChild(node.Copy());
            }

            foreach (RootSequence rootSequence in resultdat.RootSequences)
            {
                m_behaviorTree.AddRootSequence(rootSequence.Copy() as RootSequence);
            }
        }
    }

    public BehaviorTree Execute(IScriptOwner owner = null)
    {
        // A paused owner is only marked to resume, and nothing is registered.
        if (owner != null && owner.Paused)
        {
            owner.Resume = true;
            return null;
        }

        m_behaviorTree.Owner = owner;
        // Without an asset, subclasses fill the tree in the ExecuteScript hook, typically through
        // AddChild.
        if (ScriptAsset == null)
        {
            ExecuteScript();
        }


        // An unnamed tree is only added, while a named tree is added and also played by name.
        // Every call registers the same tree object again.
        if (string.IsNullOrEmpty(BehaviorTreeName))
        {
            AIManager.Instance.AddBehaviorTree(m_behaviorTree);
        }
        else
        {
            AIManager.Instance.AddNamedBehaviorTree(BehaviorTreeName, m_behaviorTree);
            AIManager.Instance.PlayBehaviorTree(BehaviorTreeName);
        }

        return m_behaviorTree;
    }

    public void PlayRootSequence(object owner, string sequenceName, object parameter = null)
    {
        if (m_rootSequences == null)
            m_rootSequences = new List<BehaviorTree>();

        // The owner is set on the main tree before the lookup, so the root sequence is created
        // with that owner.
        m_behaviorTree.Owner = owner;
        BehaviorTree tree = m_behaviorTree.PlayRootSequence(sequenceName);

        if (tree != null)
        {
            tree.Parameter = parameter; 
            // Trees are tracked here so that Stop and OnDestroy can remove them from AIManager.
            m_rootSequences.Add(tree);
        }
        else if (ScriptAsset != null)
        {
            Logger.Log("can't find " + sequenceName + " in " + ScriptAsset.name);
        }

    }

    public List<BehaviorNode> GetActions()
    {
        if (m_behaviorTree == null)
            return null;

        // Returns the tree's live child list, so changes to it alter the running tree.
        return m_behaviorTree.m_children;
    }

    public List<RootSequence> GetRootSequences()
    {
        if (m_behaviorTree == null)
            return null;
        // Returns a new list, so changes to it do not affect the tree.
        return new List<RootSequence>(m_behaviorTree.m_rootSequences.Values);
    }

    protected void AddChild(BehaviorNode node)
    {
        m_behaviorTree.AddChild(node);
    }

    internal void Stop()
    {
        AIManager.Instance.RemoveBehaviorTree(m_behaviorTree);
        if (m_rootSequences != null)
        {
            foreach (BehaviorTree r in m_rootSequences)
            {
                AIManager.Instance.RemoveBehaviorTree(r);
            }
            m_rootSequences.Clear();
        }
    }

    private void OnDestroy()
    {
        // Returns early when GetInstanceWithoutCreate is null, so Instance is only reached when a
        // manager is reported to exist.
        if (AIManager.GetInstanceWithoutCreate == null)
            return;

        AIManager.Instance.RemoveBehaviorTree(m_behaviorTree);
        if (m_rootSequences != null)
        {
            foreach (BehaviorTree r in m_rootSequences)
            {
                AIManager.Instance.RemoveBehaviorTree(r);
            }
            m_rootSequences.Clear();
        }
    }


    // ---------------------- QA Methods ----------------------- //
    public static void ClearCache()
    {
        // After this, the next LoadScriptAsset for any asset parses the XML again.
        s_loadedScripts.Clear();
    }

    public static ScriptAsset GetScriptAsset(string name)
    {
        if (s_loadedScripts.ContainsKey(name))
            return s_loadedScripts[name];

        return null;
    }
}
