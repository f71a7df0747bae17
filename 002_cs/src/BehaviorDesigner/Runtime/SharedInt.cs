/*
 * Implicit conversion wraps an int in a new SharedInt holding that value.
 */
namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedInt : SharedVariable<int>
    {
        public static implicit operator SharedInt(int value) { var sharedVariable = new SharedInt(); sharedVariable.mValue = value; return sharedVariable; }
    }
}
