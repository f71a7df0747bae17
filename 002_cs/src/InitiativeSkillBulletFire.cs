/*
 * Fires a shell from the caster's squad centre along a fixed-length path toward m_direction, and
 * lays a dotted line of markers along that path. Cast picks a clamped drop point as SkillCenterPos
 * and sets the phase to WARNING. LOGIC_UPDATE acts only in the CASTING phase. There it deals a
 * range attack at SkillCenterPos at each scheduled tick until overTime. The shell gets this item
 * and the path data so it can work with them.
 */
using UnityEngine;

public class InitiativeSkillBulletFire : InitiativeSkillItem
{
    InitiativeSkillProjectile.PathInfos pathinfos;

    public override void LOGIC_UPDATE(float time)
    {
        if (phase == SkillPhase.CASTING)
        {
            castingTimer += time;
            if (castingTimer >= overTime)
            {
                phase = SkillPhase.FINISH;
            }
            for (int i = 0; i < damageTime.Count; ++i)
            {
                if (!damageTime[i].isDone)
                {
                    // Tick times are in milliseconds and castingTimer is in seconds, so a tick at
                    // 1500 fires once castingTimer reaches 1.5.
                    if (castingTimer * 1000 >= damageTime[i].damageTime)
                    {
                        damageTime[i].isDone = true;
                        DoRangeAttack(SkillCenterPos);
                    }
                }
            }
        }
    }

    public override void Cast()
    {
        SkillCenterPos = GetSkillDropPoint(SkillDropPointType.FindTarget);
        ShootBullet();
    }

    void ShootBullet()
    {
        phase = SkillPhase.WARNING;
        Shoot();
    }

    public void Shoot()
    {
        // The path always has length range, however far away the target is. Squad at (0,0,0),
        // m_direction (0,0,50) and range 100 give an end of (0,3,100).
        float toSquadLength = range;
        Vector3 squadCenter = GetPlayerSquadCenter();

        Vector3 direction = m_direction - squadCenter;
        direction.Normalize();

        Vector3 startPos = squadCenter + direction * toSquadLength;
        // Both ends are raised 3 units so the line and the shell sit above the ground.
        pathinfos.PositionStart = squadCenter+(new Vector3(0, 3, 0));
        pathinfos.PositionEnd = (startPos) + (new Vector3(0, 3, 0));


        // Spawns 16 markers at fractions 2/18 to 17/18 of the path, leaving the first two steps
        // near the squad empty.
        for (int i = 2; i < 18; i++)
        {
            var spawnPos  = Vector3.Lerp(pathinfos.PositionStart, pathinfos.PositionEnd, i / 18f);

            GameObjectExtension.Instantiate("Feedbacks/ShootLine", spawnPos, Quaternion.identity);
        }



        ThrowBullet();
    }

    void ThrowBullet()
    {
        var spawnPos = GetPlayerSquadCenter();
        // Sets an absolute height of 3 rather than adding 3, so the shell matches the path only
        // when the squad centre is at y 0.
        spawnPos.y = 3;
        InitiativeSkillProjectile shell = ShootShell(spawnPos, Vector3.one, "shell");

        // LifeTime comes out equal to WarningTime. With range 100 and WarningTime 1, speed is 100
        // and the life is 1 second.
        var speed = range / WarningTime;
        shell.LifeTime = range / speed;
        shell.pathInfos = pathinfos;
        shell.skillitem = this;
        shell.Initialize(m_factionId);
    }

    public InitiativeSkillProjectile ShootShell(Vector3 spawnPos, Vector3 scale, string name)
    {
        // The prefab is loaded through Resources on every shot and then taken from the pool. Its
        // child renderer is turned on again in case a pooled copy was hidden.
        GameObject newBullet = PoolManager.Spawn(Resources.Load("ShellSkill") as GameObject);
        newBullet.transform.position = spawnPos;
        newBullet.transform.localScale = scale;
        newBullet.SetActive(true);
        newBullet.name = name;
        newBullet.GetComponentInChildren<Renderer>().enabled = true;
        return newBullet.GetComponent<InitiativeSkillProjectile>();
    }
}
