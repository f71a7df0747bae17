/*
 * Concrete soldier that keeps the base spacing and radius and supplies a BattleSoldierSonRender,
 * which loads its own prefab.
 */
using UnityEngine;

public class BattleSoldierSon : BattleSoldier
{
    public override float Spacing
    {
        get
        {
            return 2.0f;
        }
    }

    public override float Radius
    {
        get
        {
            return 2.5f;
        }
    }

    public BattleSoldierSon()
        : base()
    {
    }

    public override BattleSoldierRender LoadRender()
    {
        return new BattleSoldierSonRender();
    }
}
