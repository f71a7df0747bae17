/*
 * Implicit conversion wraps a Transform list in a new SharedTransformList, storing the same list
 * reference rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedTransformList : SharedVariable<List<Transform>>
    {
        public static implicit operator SharedTransformList(List<Transform> value) { var sharedVariable = new SharedTransformList(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
