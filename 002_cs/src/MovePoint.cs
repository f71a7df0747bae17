/*
 * PVE action node that moves the spawn point named targetPoint onto the position of the one named
 * desitinationPoint and succeeds. Both are resolved through GameplayHelper.GetSpawnPoint. Only the
 * position is copied, and each tick repeats the copy.
 */
using UnityEngine;
using System;
using BehaviorDesigner.Runtime;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("PVE")]
public class MovePoint : BehaviorNode
{
    /// <summary>
    /// The Order values list targetPoint first in the editor, even though it is declared second.
    /// </summary>
    [Order(2)]
    public string desitinationPoint;
    [Order(1)]
    public string targetPoint;

    public MovePoint()
    {
        ;
    }

    public MovePoint(string itargetPoint, string idesitinationPoint)
    {
        targetPoint = itargetPoint;
        desitinationPoint = idesitinationPoint;
    }

    [XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(260, 60f);
        }
    }

    [XmlIgnore]
    public override Color Color
    {
        get
        {
            return Color.red;
        }
    }

    public override void Initialize()
    {
        ;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        var targetGameObject = GameplayHelper.GetSpawnPoint(targetPoint);
        var desitinationGameObject = GameplayHelper.GetSpawnPoint(desitinationPoint);
        targetGameObject.position = desitinationGameObject.position;
        return NodeState.Success;
    }

    public override void Reset()
    {
        ;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new MovePoint(targetPoint, desitinationPoint);
        copy.targetPoint = targetPoint;
        copy.desitinationPoint = desitinationPoint;
        return copy;
    }
}
