/*
 * Defines the catapult trap as a stationary, untargetable unit with spacing and radius of 2 that
 * ignores movement updates and stops. Create spawns it as a computer-team squad with shooting
 * disabled and initializes its DalleTrapFieldBehavior at once, so the trap is listed and has read
 * its guard range right after spawning.
 */
using UnityEngine;

public class DalleTrap : Unit
{
	public override float Spacing
	{
		get
		{
			return 2f;
		}
	}

	public override float Radius
	{
		get
		{
			return 2f;
		}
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
		base.Initialize();
		this.KillOnTouch = false;
        this.Targetable = false;
    }

    public override void Stop()
    {
    }

    public static Squad Create(int unitId, int factionsId, Vector3 position)
	{
		Squad squad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, position, null, 0, true, string.Empty, false, false, true);
		squad.DisableShoot = true;
		squad.FirstUnit.GameObject.GetComponent<DalleTrapFieldBehavior>().Initialize();
		return squad;
	}
}
