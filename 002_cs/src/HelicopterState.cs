/*
 * Base class for helicopter states. The constructor stores the helicopter, its Ruche and the
 * helicopter's MonoBehaviour settings for subclasses such as Flying to use.
 */
using UnityEngine;
using LockStep;

public class HelicopterState
{
    protected HelicopterMonoBehavior m_helicopterBehavior;
    protected Helicopter m_helicopter;
    protected Ruche m_ruche;

    public HelicopterState(Helicopter helicopter, Ruche ruche, HelicopterMonoBehavior helicopterBehavior)
    {
        m_helicopter = helicopter;
        m_ruche = ruche;
        m_helicopterBehavior = helicopterBehavior;
    }

}
