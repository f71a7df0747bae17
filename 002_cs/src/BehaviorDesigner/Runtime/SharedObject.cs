/*
 * Explicit conversion, so a cast is required, wraps a Unity Object in a new SharedObject.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedObject : SharedVariable<Object>
    {
        public static explicit operator SharedObject(Object value) { var sharedVariable = new SharedObject(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
