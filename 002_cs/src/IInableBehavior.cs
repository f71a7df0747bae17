/// <summary>
/// Marks a behavior node that other nodes can link into (an entry of the graph).
/// </summary>
public interface IInableBehavior
{
}
