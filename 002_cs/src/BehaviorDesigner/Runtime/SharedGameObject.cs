/*
 * Implicit conversion wraps a GameObject reference in a new SharedGameObject; each conversion
 * creates a separate instance.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedGameObject : SharedVariable<GameObject>
    {
        public static implicit operator SharedGameObject(GameObject value) { var sharedVariable = new SharedGameObject(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
