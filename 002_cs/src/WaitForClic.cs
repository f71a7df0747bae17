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
        // Success comes one update after the pause was seen as off, not on the same update.
        if (NextFrameValidation)
        {
            return NodeState.Success;
        }

        // Test pause
        if (!ClassicGameplay.Instance.GameplayPaused)
        {
            // The flag is cleared by Reset, so a run after the tree resets this node waits again.
            NextFrameValidation = true;
        }
        return NodeState.Running;
    }  

    public override void Reset()
    {
        NextFrameValidation = false;
    }


    protected override BehaviorNode CopyInternal()
    {
        return new WaitForClic();
    }

}
