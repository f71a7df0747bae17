/*
 * Unity component that creates its Unit in Awake and links it to this game object. In each
 * LateUpdate it copies the unit's logical Position onto the transform, unless UpdatePosition is
 * cleared.
 */
using UnityEngine;

public abstract class UnitMonoBehaviour : MonoBehaviour
{
	public Unit UnitInMono;
	protected abstract Unit CreateUnit();

	public bool UpdatePosition = true;

	protected virtual void Awake()
	{
		UnitInMono = CreateUnit();
		UnitInMono.GameObject = this.gameObject;
		this.transform.position = UnitInMono.Position;
	}

	private void LateUpdate()
	{
		if (!UpdatePosition)
		{
			return;
		}
		this.transform.position = UnitInMono.Position;
	}
}
