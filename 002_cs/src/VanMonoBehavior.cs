/// <summary>
/// Holds the inspector settings for a van and creates its logic unit. CreateUnit instantiates
/// PrefabUnit as a child at this object's position with identity local rotation, scales this object
/// uniformly by Scale, keeps the instance in RealUnitObject and returns a new Van.
/// </summary>
public class VanMonoBehavior : UnitMonoBehaviour
{
	public string[] ReferencableObjects;

	public string[] ReferencableRenderers;

	public string[] AllLoppingSounds;

	public UnityEngine.GameObject RealUnitObject;

	public UnityEngine.GameObject PrefabUnit;

	public float Scale = 1f;

	[UnityEngine.Header("死亡后爆炸伤害范围")]
	public float DeadRange = 15f;

	[UnityEngine.Header("死亡后爆炸伤害")]
	public float DeadDamage = 1000f;

	[UnityEngine.Header("级别:轻、中、重")]
	public int Level = 1;

	[UnityEngine.Header("每次发射的子弹数")]
	public int ShootCount = 15;

	[UnityEngine.Header("子弹伤害范围")]
	public float ShootDamage = 2f;

	protected override Unit CreateUnit()
	{
		Van result = new Van();
		UnityEngine.GameObject unitObject = UnityEngine.Object.Instantiate(PrefabUnit) as UnityEngine.GameObject;
		unitObject.transform.parent = base.transform;
		unitObject.transform.localRotation = UnityEngine.Quaternion.identity;
		unitObject.transform.position = base.transform.position;
		// The parent here is this object's own transform, so Scale also resizes everything under
		// it.
		unitObject.transform.parent.localScale = UnityEngine.Vector3.one * Scale;
		RealUnitObject = unitObject;
		return result;
	}
}
