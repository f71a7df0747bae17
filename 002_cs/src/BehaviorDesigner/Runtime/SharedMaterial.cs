/*
 * Implicit conversion wraps a Material reference in a new SharedMaterial holding that same
 * reference.
 */
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedMaterial : SharedVariable<Material>
    {
        public static implicit operator SharedMaterial(Material value) { var sharedVariable = new SharedMaterial(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
