/*
 * Defines a unit that never moves and never has a destination, with spacing and radius fixed at 2,
 * plus static helpers that spawn it as a computer-team squad.
 */
using UnityEngine;

public class Tesla : Unit
{
    public Tesla() { }

    public override float Spacing
    {
        get
        {
            return 2; // Default spacing.
        }
    }

    public override float Radius
    {
        get { return 2; }
    }

    public override bool HasDestination
    {
        get
        {
            return false;
        }
    }
    public override void LogicUpdate(bool stopMove, float dt)
    {

    }

    public override void Stop()
    {

    }

    public override void Initialize()
    {
        base.Initialize();

        // Other units can't focus or target it, and touching it doesn't kill it.
        Focusable = false;
        KillOnTouch = false;
        Targetable = false;
    }

    protected override void InternalKill()
    {
        base.InternalKill();
    }

    public static Squad Create(int unitId, int factionsId, Vector3 position)
    {
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, position);
        // The squad is created with shooting off, so its damage comes only from what its behaviour
        // spawns.
        squad.DisableShoot = true;

        return squad;
    }

    /// <summary>
    /// Spawns through Create, then takes the TeslaFieldBehavior on the squad's first unit and moves
    /// it to the requested position.
    /// </summary>
    public static TeslaFieldBehavior CreateTesla(int unitId, int factionsId, Vector3 position)
    {
        Squad squad = Create(unitId, factionsId, position);
        TeslaFieldBehavior teslaField = squad.FirstUnit.GameObject.GetComponent<TeslaFieldBehavior>();
        teslaField.transform.position = position;
        return teslaField;
    }
}
