using UnityEngine;


/// <summary>
/// A node that writes a string to the log
/// </summary>
[System.Serializable]
[CategorizeClass("Common")]
public class WriteAction : BehaviorNode
{
    public WriteAction(string text)
    {
        Text = text;
    }
    public string Text
    {
        get;
        set;
    }

    protected override NodeState UpdateInternal(float dt)
    {
        // "Write" is joined to Text with no space between them. A null Text logs just "Write".
        Logger.Log("Write" + Text, LogLevel.Info, "NONE");
        // Logs once on every update it runs and never keeps running.
        return NodeState.Success;
    }

    protected override BehaviorNode CopyInternal()
    {
        return new WriteAction(Text);
    }
}
