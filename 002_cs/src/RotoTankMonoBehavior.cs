/*
 * Unity component that spawns a RotoTank's visual prefab as its child and returns a new RotoTank;
 * that unit later reads its Level, Scale and sound names.
 */
using UnityEngine;

public class RotoTankMonoBehavior : UnitMonoBehaviour
{
	public string[] ReferencableObjects;

	public string[] ReferencableRenderers;

	public string[] AllLoppingSounds;

	public GameObject RealUnitObject;

	public GameObject PrefabUnit;

	public float Scale = 1f;

	[Header("级别:轻、中、重")]
	public int Level = 1;

	protected override Unit CreateUnit()
	{
		RotoTank rotoTank = new RotoTank();
		GameObject visualObject = Object.Instantiate(PrefabUnit) as GameObject;
		visualObject.transform.parent = base.transform;
		visualObject.transform.localRotation = Quaternion.identity;
		visualObject.transform.position = base.transform.position;
		// The scale goes on this component's own transform, which is the prefab's new parent, so
		// it scales the whole unit.
		visualObject.transform.parent.localScale = Vector3.one * Scale;
		RealUnitObject = visualObject;
		return rotoTank;
	}
}
