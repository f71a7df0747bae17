/*
 * Implicit conversion wraps a float in a new SharedFloat, storing it through Value.
 */
namespace BehaviorDesigner.Runtime
{
    [System.Serializable]
    public class SharedFloat : SharedVariable<float>
    {
        public static implicit operator SharedFloat(float value) { var sharedVariable = new SharedFloat(); sharedVariable.Value = value; return sharedVariable; }
    }
}
