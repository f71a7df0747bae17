/*
 * Behavior-tree node that keeps returning Running until an update finds gameplay unpaused, then
 * succeeds on the update after that.
 */
using UnityEngine;

/// <summary>
/// A node that waits clic
/// </summary>
[System.Serializable]
[CategorizeClass("Common")]
public class WaitForClic : BehaviorNode
{
    private bool NextFrameValidation = false;

    [System.Xml.Serialization.XmlIgnore]
    public override Color Color { get { return Color.yellow; } }

    public WaitForClic() { }


    protected override NodeState UpdateInternal(float dt)
    {
        if (NextFrameValidation)
        {
            return NodeState.Success;
        }

        // Test pause
        if (!ClassicGameplay.Instance.GameplayPaused)
        {
            // Success is put off by one update: this call still returns Running, and the next call
            // returns Success at the check above.
            NextFrameValidation = true;
        }
        return NodeState.Running;
    }  


    protected override BehaviorNode CopyInternal()
    {
        WaitForClic copy = new WaitForClic();
        return copy;
    }

}
