/*
 * Keeps a behavior tree branch running until a named AI variable, read fresh from AIManager on
 * each update, matches Value within a small tolerance. It holds no per-run state, so Reset has
 * nothing to clear.
 */
using System;
using UnityEngine;

/// <summary>
/// A node that keeps running until the named AI variable equals Value.
/// </summary>
[Serializable]
[CategorizeClass("Common")]
public class WaitVariableAction : BehaviorNode
{
    [System.Xml.Serialization.XmlType("WaitVariableCompareType")]
    public enum CompareType
    {
        Equal,
    }

    public string Name;
    public CompareType TypeOfCompare;
    public float Value;

    /// <summary>
    /// The comparison the update uses, fixed at construction; the parameterless constructor leaves
    /// it at its default, Equal.
    /// </summary>
    private readonly CompareType m_compareType;

    [System.Xml.Serialization.XmlIgnore]
    public override Vector2 EditorSize
    {
        get
        {
            return new Vector2(220, 90);
        }
    }

    public override Color Color { get { return new Color(1.0f,0.41f,0.0f); } }
    
    public WaitVariableAction() { }

    public WaitVariableAction(string name, float value, CompareType compareType)
    {
        Name = name;
        Value = value;
        m_compareType = compareType;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        if(m_compareType == CompareType.Equal)
        {
            // Example: a variable of 2.00005 against a Value of 2 differs by 0.00005, which is
            // under 0.0001, so the node succeeds.
            if(Math.Abs(AIManager.Instance.GetVariable(Name) - Value) < 0.0001f)
            {
                return NodeState.Success;
            }
            else
            {
                return NodeState.Running;
            }
        }
        
        return NodeState.Fail;
    }

    public override void Reset()
    {
        return;
    }

    protected override BehaviorNode CopyInternal()
    {
        // Passing m_compareType makes the clone compare the same way as this node.
        return new WaitVariableAction(Name, Value, m_compareType);
    }
}
