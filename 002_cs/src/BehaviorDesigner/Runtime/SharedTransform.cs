/*
 * Implicit conversion wraps a Transform reference in a new SharedTransform holding that same
 * reference.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedTransform : SharedVariable<Transform>
    {
        public static implicit operator SharedTransform(Transform value) { var sharedVariable = new SharedTransform(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
