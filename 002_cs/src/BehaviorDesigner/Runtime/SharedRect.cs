/*
 * Implicit conversion wraps a Rect value in a new SharedRect holding that value.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedRect : SharedVariable<Rect>
    {
        public static implicit operator SharedRect(Rect value) { var sharedVariable = new SharedRect(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
