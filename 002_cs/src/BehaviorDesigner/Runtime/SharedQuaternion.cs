/*
 * Implicit conversion wraps a Quaternion in a new SharedQuaternion, so rotations assign directly
 * to shared variables.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedQuaternion : SharedVariable<Quaternion>
    {
        public static implicit operator SharedQuaternion(Quaternion value) { var sharedVariable = new SharedQuaternion(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
