/*
 * Ties a Unity GameObject to a mercenary unit built by type through an explicit Initial call,
 * since CreateUnit here yields no unit.
 */
using cs;
using UnityEngine;

internal class MercenaryMonoBehavior : UnitMonoBehaviour
{
    protected override void Awake()
    {

    }
    protected override Unit CreateUnit()
    {
        return null;
    }

    public void Initial(EnmCorpsType type, int id)
    {
        UnitInMono = MercenariesManager.CreateMercenaryUnit(type);
        UnitInMono.GameObject = gameObject;
    }
}
