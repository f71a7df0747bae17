/*
 * Sets the classic gameplay overlay camera object active or inactive from the Active flag and
 * succeeds in the same tick.
 */
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]

[CategorizeClass("Micro/Gameplay")]
public class ActiveOverlayCamera : BehaviorNode
{
  public bool Active;

    public ActiveOverlayCamera()
    {
    }

    public ActiveOverlayCamera(bool active)
    {
        Active = active;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        ClassicGameplay.Instance.OverlayCamera.SetActive(Active);

        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        // Copies carry only the Active flag.
        return new ActiveOverlayCamera(Active);
    }
}
