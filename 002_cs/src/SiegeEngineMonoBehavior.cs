/*
 * Unity component whose CreateUnit supplies a new SiegeEngine logic unit for this object.
 */
using UnityEngine;


public class SiegeEngineMonoBehavior : TankMonoBehavior
{
    public Animator animator;
    public ParticleSystem fireEffect;
    public ParticleSystem hitEffect;
    protected override Unit CreateUnit()
    {
        return new SiegeEngine();
    }
}
