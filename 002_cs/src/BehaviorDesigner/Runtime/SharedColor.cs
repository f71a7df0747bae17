/*
 * Implicit conversion wraps a Unity Color in a new SharedColor holding that value.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedColor : SharedVariable<Color>
    {
        public static implicit operator SharedColor(Color value) { var sharedVariable = new SharedColor(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
