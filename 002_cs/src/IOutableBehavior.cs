/// <summary>
/// A behavior node that publishes out objects to the node with this guid (see
/// BehaviorNode.AddOutObject).
/// </summary>
public interface IOutableBehavior
{
    string NodeDestinationGuid { get; set; }
}
