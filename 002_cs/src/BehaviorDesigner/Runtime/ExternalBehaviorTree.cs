using System;

namespace BehaviorDesigner.Runtime
{
    // ExternalBehavior component that stores a BehaviorTree.
    [Serializable]
    public class ExternalBehaviorTree : ExternalBehavior
    {

    }
}
