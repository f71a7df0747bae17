/*
 * Tutorial action that, in a single update, asks the gameplay singleton to load the login scene,
 * hides its fade fireworks object and returns Success.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[Serializable]
[CategorizeClass("Tuto")]
public class TutoLoginAction : BehaviorNode
{
    public TutoLoginAction()
	{
	}

    /// <summary>
    /// XmlIgnore keeps this fixed editor color out of the serialized node data.
    /// </summary>
    [XmlIgnore]
    public override Color Color { get { return new Color(0.7f, 1.0f, 0.0f); } }

    protected override NodeState UpdateInternal(float dt)
    {
        ClassicGameplay.Instance.LoadLoginScene();
        ClassicGameplay.Instance.FadeFireworks.SetActive(false);

        return NodeState.Success;
    }

    public override void Reset()
    {
    }

    protected override BehaviorNode CopyInternal()
    {
        return new TutoLoginAction();
    }
}
