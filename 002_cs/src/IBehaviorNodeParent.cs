using System.Collections.Generic;

/// <summary>
/// A behavior node holding child nodes.
/// </summary>
public interface IBehaviorNodeParent
{
    List<BehaviorNode> Children { get; }

    void Add(BehaviorNode node);
}

/// <summary>
/// A parent whose children run in their list order.
/// </summary>
public interface ISortedNodeParent
{
}
