/*
 * Component that creates a PVPBoss unit; RotationPart is the object PVPBoss.LookAt turns.
 */
using UnityEngine;

public class PVPBossMonoBehavior : UnitMonoBehaviour
{
	public GameObject RotationPart;
	public GameObject fireEffect;
    public GameObject dankeEffect;
    protected override Unit CreateUnit()
	{
		return new PVPBoss();
	}
}
