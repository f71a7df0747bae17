/// <summary>
/// Result of a behavior node update, returned to its parent.
/// </summary>
public enum NodeState
{
    Success,
    Running,
    Fail,
}
