/*
 * Implicit conversion wraps a Vector4 in a new SharedVector4, so vectors assign directly to shared
 * variables.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedVector4 : SharedVariable<Vector4>
    {
        public static implicit operator SharedVector4(Vector4 value) { var sharedVariable = new SharedVector4(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
