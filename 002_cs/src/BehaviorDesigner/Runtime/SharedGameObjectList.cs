/*
 * Implicit conversion wraps a GameObject list in a new SharedGameObjectList, storing the same list
 * reference rather than a copy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedGameObjectList : SharedVariable<List<GameObject>>
    {
        public static implicit operator SharedGameObjectList(List<GameObject> value) { var sharedVariable = new SharedGameObjectList(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
