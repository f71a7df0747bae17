/*
 * Implicit conversion wraps a list of Unity Objects in a new SharedObjectList, keeping the same
 * list reference.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedObjectList : SharedVariable<List<Object>>
    {
        public static implicit operator SharedObjectList(List<Object> value) { var sharedVariable = new SharedObjectList(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
