/*
 * Action node that finds a scene object by name and sets each of its direct children active or
 * inactive; it succeeds even if no object is found.
 */
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class EnableGameObjectChildren : BehaviorNode
{
	public string GameObjectName;
	public bool Activate;

	public EnableGameObjectChildren() { }


	protected override NodeState UpdateInternal(float dt)
	{
		var parent = GameObject.Find(GameObjectName);
		if (parent != null)
		{
			// Only direct children change; the parent itself and deeper descendants keep their
			// state.
			for (int i = 0; i < parent.transform.childCount; i++)
			{
				var child = parent.transform.GetChild(i);

				var childGO = child.gameObject;
				childGO.SetActive(Activate);
			}
		}

		return NodeState.Success;

	}

	protected override BehaviorNode CopyInternal()
	{
		var node = new EnableGameObjectChildren();
		node.GameObjectName = GameObjectName;
		node.Activate = Activate;
		return node;
	}
}
