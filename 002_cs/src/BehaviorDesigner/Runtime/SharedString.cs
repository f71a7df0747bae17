/*
 * Implicit conversion wraps a string in a new SharedString holding that value.
 */
namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedString : SharedVariable<string>
    {
        public static implicit operator SharedString(string value) { var sharedVariable = new SharedString(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
