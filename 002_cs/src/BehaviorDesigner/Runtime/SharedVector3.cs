/*
 * Implicit conversion wraps a Vector3 in a new SharedVector3, so vectors assign directly to shared
 * variables.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedVector3 : SharedVariable<Vector3>
    {
        public static implicit operator SharedVector3(Vector3 value) { var sharedVariable = new SharedVector3(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
