/*
 * Action node that sets ClassicGameplay's TutoPause flag to the configured Pause value and
 * succeeds, so the same node pauses (true) or resumes (false).
 */
using BehaviorDesigner.Runtime;
using System;
using UnityEngine;

[Serializable]
[CategorizeClass("Micro/Gameplay")]
public class PauseGame : BehaviorNode
{

    //暂停
    public bool Pause;

    public PauseGame()
    {
        ;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        ClassicGameplay.Instance.TutoPause = Pause;
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        var copy = new PauseGame();
        copy.Pause = Pause;
        return copy;
    }
}
