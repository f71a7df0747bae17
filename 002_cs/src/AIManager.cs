/*
 * Keeps one scene-wide manager that advances behavior trees each time LogicUpdate is called. Trees
 * passed to AddBehaviorTree run anonymously. Named trees are first stored by name and then put
 * into play with PlayBehaviorTree. Stopping a tree only marks it Done, and LogicUpdate drops it on
 * a later pass. Variables is a shared name-to-float table. Awake builds every collection, so no
 * other method works until it has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIManager : MonoBehaviour
{
	private static AIManager s_instance;

	/// <summary>
	/// Returns the cached instance or null, without searching the scene or creating one.
	/// </summary>
	public static AIManager GetInstanceWithoutCreate
	{
		get
		{
			return s_instance;
		}
	}

	/// <summary>
	/// Looks for an existing AIManager in the scene first and creates a new GameObject holding one
	/// only when none is found; the result is cached.
	/// </summary>
	public static AIManager Instance
	{
		get
		{
			if (s_instance != null)
				return s_instance;

			s_instance = FindObjectOfType(typeof(AIManager)) as AIManager;

			if (s_instance == null)
				s_instance = new GameObject("AIManager").AddComponent<AIManager>();
			return s_instance;
		}
	}

	/// <summary>
	/// Clearing the static lets the next Instance access find or create a live manager instead of
	/// returning a destroyed one.
	/// </summary>
	private void OnDestroy()
	{
		s_instance = null;
	}


	private List<BehaviorTree> m_behaviorTrees;

	private List<BehaviorTree> m_namedBehaviorTree;

	public Dictionary<string, float> Variables;

    /// <summary>
    /// A name that is not present reads as 0 instead of throwing.
    /// </summary>
    public float GetVariable(string variableName)
    {
        if (Variables.ContainsKey(variableName))
        {
           return Variables[variableName];
        }

        return 0;
    }

    private Dictionary<string, BehaviorTree> m_storedBehaviorTree;

	void Awake()
	{
		m_behaviorTrees = new List<BehaviorTree>();
		m_namedBehaviorTree = new List<BehaviorTree>();
		m_storedBehaviorTree = new Dictionary<string, BehaviorTree>();
        Variables = new Dictionary<string, float>();
	}


	public void ClearAllTrees()
	{
		m_behaviorTrees.Clear();
		m_namedBehaviorTree.Clear();
	}


	public void LogicUpdate(float dt)
	{
		// Walking backwards keeps RemoveAt from shifting entries that have not been visited yet.
		for (int i = m_behaviorTrees.Count - 1; i >= 0; i--)
		{
			if (m_behaviorTrees[i] == null)
			{
				m_behaviorTrees.RemoveAt(i);
				continue;
			}

			m_behaviorTrees[i].Update(dt);

			if (m_behaviorTrees[i].Done)
			{
				m_behaviorTrees.RemoveAt(i);
				continue;
			}
		}

		for (int i = m_namedBehaviorTree.Count - 1; i >= 0; i--)
		{
			if (m_namedBehaviorTree[i] == null)
			{
				m_namedBehaviorTree.RemoveAt(i);
				continue;
			}

			m_namedBehaviorTree[i].Update(dt);

			if (m_namedBehaviorTree[i].Done)
			{
				m_namedBehaviorTree.RemoveAt(i);
				continue;
			}
		}

	}


	public void AddBehaviorTree(BehaviorTree behaviorTree)
	{
		m_behaviorTrees.Add(behaviorTree);

	}
	/// <summary>
	/// Only flags the tree; LogicUpdate removes it from the list on a later pass.
	/// </summary>
	public void RemoveBehaviorTree(BehaviorTree behaviorTree)
	{
		behaviorTree.Done = true;
	}


	public void AddNamedBehaviorTree(string behaviorTreeName, BehaviorTree behaviorTree)
	{
		// Dictionary.Add throws ArgumentException if the name is already stored.
		m_storedBehaviorTree.Add(behaviorTreeName, behaviorTree);
	}

	public void PlayBehaviorTree(string behaviorTreeName)
	{
		if (!m_storedBehaviorTree.ContainsKey(behaviorTreeName))
		{
			Debug.LogError("there's no named behavior tree with this name : " + behaviorTreeName);
			return;
		}

		//Already playing
		var playingTree = GetNamedBehaviorTree(behaviorTreeName);
		if (playingTree != null && !playingTree.Done)
		{
			return;
		}

		// Copies stopped but not yet removed by LogicUpdate are dropped before playing again.
		m_namedBehaviorTree.RemoveAll(t => t != null && t.Name == behaviorTreeName && t.Done);

		// The stored instance itself is played, so its state carries over from one play to the
		// next.
		var behaviorTree = m_storedBehaviorTree[behaviorTreeName];
		behaviorTree.Name = behaviorTreeName;

		m_namedBehaviorTree.Add(behaviorTree);
	}

	public void StopBehaviorTree(string behaviorTreeName, bool FullStop = false)
	{
		if (!m_storedBehaviorTree.ContainsKey(behaviorTreeName))
		{
			return;
		}

		RemoveNamedBehaviorTree(behaviorTreeName);
		// A full stop also forgets the stored tree, so a later PlayBehaviorTree with that name
		// logs an error.
		if (FullStop)
		{
			m_storedBehaviorTree.Remove(behaviorTreeName);
		}
	}

	/// <summary>
	/// Returns the first list entry whose Name matches, whether or not it is Done.
	/// </summary>
	private BehaviorTree GetNamedBehaviorTree(string behaviorTreeName)
	{
		for (int i = 0; i < m_namedBehaviorTree.Count; i++)
		{
			var behaviorTree = m_namedBehaviorTree[i];

			if (behaviorTree.Name == behaviorTreeName)
			{
				return behaviorTree;
			}
		}

		return null;
	}

	/// <summary>
	/// Flags every matching entry Done instead of removing it; removal happens in LogicUpdate or
	/// the next PlayBehaviorTree.
	/// </summary>
	private void RemoveNamedBehaviorTree(string behaviorTreeName)
	{
		for (int i = m_namedBehaviorTree.Count - 1; i >= 0; i--)
		{
			var behaviorTree = m_namedBehaviorTree[i];

			if (behaviorTree.Name == behaviorTreeName)
			{
				behaviorTree.Done = true;
			}
		}
	}
}
