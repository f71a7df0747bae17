/*
 * Behaviour-tree action that enables or disables trigger areas by name. It looks only at the
 * direct children of the "Triggers" object and sets the TriggerBehavior flag on every child named
 * ColliderName. It always returns success, logging an error when "Triggers" is missing.
 */
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable()]
[CategorizeClass("Micro")]
public class TriggerEnableAction : BehaviorNode
{
	public string ColliderName;
	public bool Enable;

	public TriggerEnableAction()
	{}

	[XmlIgnore]
	public override Vector2 EditorSize
	{
		get { return new Vector2(290, 60); }
	}

	/// <summary>
	/// Excluded from XML; it only colours the node blue in the editor.
	/// </summary>
	[XmlIgnore]
	public override Color Color
	{
		get { return Color.blue; }
	}

	protected override NodeState UpdateInternal(float dt)
	{
		GameObject triggersGo = GameObject.Find("Triggers");

		if (triggersGo == null)
		{
			Logger.LogError("Triggers == null");
			
			// The error is logged but success is returned, so the tree carries on without the
			// triggers.
			return NodeState.Success;
		}

		for (int i = 0; i < triggersGo.transform.childCount; ++i)
		{
			Transform t = triggersGo.transform.GetChild(i);

			// Several children with the same name are all switched, and grandchildren are never
			// checked.
			if (t.name == ColliderName)
			{
				t.GetComponent<TriggerBehavior>().Enabled = Enable;
			}
		}

		return NodeState.Success;
	}
	
	public override void Reset()
	{
	}

	protected override BehaviorNode CopyInternal()
	{
		return new TriggerEnableAction() { ColliderName = ColliderName, Enable = Enable};
	}
}
