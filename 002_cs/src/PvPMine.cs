/*
 * Static PvP mine unit with fixed 2.0 spacing and radius, no destination, and empty update and
 * stop. Initialize makes it untargetable and not killed on touch before base setup. Create spawns
 * a squad of unit type 3501 with shooting disabled and configures each member's trigger.
 */
using LockStep;
using UnityEngine;

public class PvPMine : Unit
{
    public PvPMine()
    {
    }

    public override float Spacing
    {
        get
        {
            return 2.0f; ; // Default spacing.
        }
    }

    public override float Radius
    {
        get { return 2.0f; }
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

    public override void Initialize()
    {
        KillOnTouch = false;
        Targetable = false;

        base.Initialize();
    }

    public override void Stop()
    {

    }

    public static Squad Create(int factionsId, Vector3 position, int upgradeIndex)
    {
        Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(3501, factionsId, UnitTeamType.Computer, position);
        squad.DisableShoot = true;

        // Every unit shares the life time from PvP skill data entry 4, and lifeTimeCnt restarts at
        // zero.
        FInt shareTimeAmout = FInt.Create(ResBinData.Instance.GetPvpSkillDataById(4).lastTime);
        for (int i = 0; i < squad.Units.Count; i++)
        {
            squad.Units[i].GameObject.GetComponent<PVPTriggerBehavior>().FactionId = factionsId;
            squad.Units[i].GameObject.GetComponent<PVPTriggerBehavior>().LifeTime = shareTimeAmout;
            squad.Units[i].GameObject.GetComponent<PVPTriggerBehavior>().lifeTimeCnt = FInt.Create(0);
        }

        return squad;
    }
}
