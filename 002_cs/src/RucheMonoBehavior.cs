/*
 * Scene component that creates the Ruche unit and holds its editor-set anchor transforms, sprites
 * and tuning values. Ruche reads all of these through its m_ruche reference, which Initialize
 * looks up.
 */
using UnityEngine;
using LockStep;

class RucheMonoBehavior : UnitMonoBehaviour
{
	public Transform Reload;
	public Transform In;
	public Transform Out;
	public Transform Right;
	public Transform Left;
	public Transform Smoke1;
	public Transform Smoke2;
	public Transform[] ExitPositions;

	public exSprite Visual;
	public exSprite VisualLow;

	[Header("Object References")]
	public float HeightMaxIn = 4.75f;
	public float HeightMinIn = 3.53f;

	public float DistanceMinimumRecomputing = 20f;
	public int HelicopterSpawnCount = 1;
	public float DeadSpawnTime = 2f;
	public float AmplitudeCurve = 1f;
	public float AmplitudeCurveMax = 50f;
	public float DelayBetweenHelicopters = 0.2f;
	public float DelayBetweenHelicoptersReloading = 0.2f;
	public float AnticipationCoefficient = 3f;

	protected override Unit CreateUnit()
	{
		return new Ruche();
	}
}
