/*
 * Enables or disables the collider of every child named ColliderName under the scene object
 * "Camera Colliders", then succeeds. If that parent cannot be found, it logs an error and still
 * returns Success, so the tree moves on.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[CategorizeClass("Micro/Camera")]
public class CameraColliderEnableAction : BehaviorNode
{
    public string ColliderName;
    public bool Enable;

    public CameraColliderEnableAction()
    {
    }

    public CameraColliderEnableAction(string name, bool enable)
    {
        ColliderName = name;
        Enable = enable;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get { return new Vector2(290, 60); }
    }

    [XmlIgnore]
    public override Color Color
    {
        get { return Color.blue; }
    }

    protected override NodeState UpdateInternal(float dt)
    {
        GameObject collidersParent = GameObject.Find("Camera Colliders");
        if (collidersParent == null)
        {
            Logger.LogError("collidersParent == null");
            return NodeState.Success;
        }

        // Only direct children are checked. The loop does not stop at the first match, so several
        // children with the same name are all switched.
        for (int i = 0; i < collidersParent.transform.childCount; ++i)
        {
            Transform collider = collidersParent.transform.GetChild(i);
            if (collider.name == ColliderName)
            {
                collider.collider.enabled = Enable;
            }
        }

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new CameraColliderEnableAction(ColliderName, Enable);
    }
}
