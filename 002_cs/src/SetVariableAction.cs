/*
 * Action node that writes a shared AIManager variable, either replacing it or adding to it, and
 * always reports Success.
 */
using System;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
[CategorizeClass("Common")]
public class SetVariableAction : BehaviorNode
{
    public enum SetVariableType
    {
        Set,
        Add
    }

    public string Name;
    public SetVariableType Type;
    public float Value;

    public SetVariableAction() {}

    [XmlIgnore]
    public override Vector2 EditorSize { get { return new Vector2(220, 90); } }
    public override Color Color { get { return new Color(1, 0.41f, 0); } }

    protected override NodeState UpdateInternal(float dt)
    {
        if (Type == SetVariableType.Set)
        {
            // The indexer creates the entry if the name is missing.
            AIManager.Instance.Variables[Name] = Value;
        }
        else if (Type == SetVariableType.Add)
        {
            // Add starts from 0 for a missing name: Value 5 stores 5 on the first run and 10 on
            // the second.
            AIManager.Instance.Variables[Name] = AIManager.Instance.GetVariable(Name) + Value;
        }

        return NodeState.Success;
    }

    public override void Reset()
    {

    }

    protected override BehaviorNode CopyInternal()
    {
        var node = new SetVariableAction();
        node.Name = Name;
        node.Value = Value;
        node.Type = Type;
       
        return node;
    }
}
