/*
 * Shows or hides a scene object found by name, returning Running until the object can be found and
 * Success once its active state is set. A static list shared by every ActiveAction instance keeps
 * objects found while hiding them. GameObject.Find only returns active objects, so a hidden object
 * can be reached again only through this list.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("PVE")]
public class ActiveAction : BehaviorNode
{
    public bool Active;
    // ReSharper disable once InconsistentNaming
    public string ObjName;

    public ActiveAction()
    {
    }

    public ActiveAction(string objName, bool active)
    {
        ObjName = objName;
        Active = active;
    }

    /// <summary>
    /// Shared by all instances and never cleared here. Only the hide branch adds to it, and only
    /// after a successful GameObject.Find.
    /// </summary>
    private static System.Collections.Generic.List<GameObject> m_gameObjects = new System.Collections.Generic.List<GameObject>();

    protected override NodeState UpdateInternal(float dt)
    {
        if (Active)
        {
            // The show branch looks only in the shared list, so it keeps returning Running until
            // an earlier hide has stored an object with this name.
            var target = m_gameObjects.Find(o => o.name == ObjName);
            if (target == null)
            {
                return NodeState.Running;
            }
            target.SetActive(Active);
        }
        else
        {
            var target = m_gameObjects.Find(o => o.name == ObjName);
            if (target == null)
            {
                target = GameObject.Find(ObjName);
                if (target != null)
                {
                    m_gameObjects.Add(target);
                }
            }
            if (target == null)
            {
                return NodeState.Running;
            }
            target.SetActive(Active);
        }
        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new ActiveAction(ObjName, Active);
    }
}
