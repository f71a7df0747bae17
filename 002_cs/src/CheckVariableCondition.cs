/*
 * Behavior-tree condition that compares a shared AIManager variable with a fixed value and
 * succeeds when they match.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Common")]
public class CheckVariableCondition : BehaviorNode
{
    public enum CompareType
    {
        Equal
    }

    public string Name;
    public CompareType TypeOfCompare;
    public float Value;
    public bool IsBlocking;

    public CheckVariableCondition() { }

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(220, 120); } }
    public override Color Color { get { return new Color(1, 0.41f, 0); } }

    protected override NodeState UpdateInternal(float dt)
    {
        // Equal treats values within 0.001 as equal, so 2.0005 matches 2; a missing variable reads
        // as 0.
        if (TypeOfCompare == CompareType.Equal)
        {
            if (Math.Abs(AIManager.Instance.GetVariable(Name) - Value) < 0.001f)
            {
                return NodeState.Success;
            }

            // On a mismatch, a blocking node reports Running so that it is checked again on later
            // updates instead of failing.
            if (IsBlocking)
            {
                return NodeState.Running;
            }
            else
            {
                return NodeState.Fail;
            }
            
         }

        return NodeState.Fail;
    }

    public override void Reset()
    {

    }

    /// <summary>
    /// Copies the four configured fields; the node holds no run state.
    /// </summary>
    protected override BehaviorNode CopyInternal()
    {
        var node = new CheckVariableCondition();
        node.Name = Name;
        node.Value = Value;
        node.TypeOfCompare = TypeOfCompare;
        node.IsBlocking = IsBlocking;
        return node;
    }
}
