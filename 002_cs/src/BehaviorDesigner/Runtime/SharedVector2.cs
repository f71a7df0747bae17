/*
 * Implicit conversion wraps a Vector2 in a new SharedVector2, so vectors assign directly to shared
 * variables.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedVector2 : SharedVariable<Vector2>
    {
        public static implicit operator SharedVector2(Vector2 value) { var sharedVariable = new SharedVector2(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
