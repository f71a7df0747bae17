/*
 * Implicit conversion wraps a plain bool in a new SharedBool holding that value.
 */
namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedBool : SharedVariable<bool> 
    {
        public static implicit operator SharedBool(bool value) { var sharedVariable = new SharedBool(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
