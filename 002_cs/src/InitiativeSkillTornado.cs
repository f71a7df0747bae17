/*
 * Tornado skill. Cast plays a sound, spawns the render at a drop point chosen by FindTarget and
 * enters WARNING. LOGIC_UPDATE then steps through PRECAST into CASTING. There, scheduled damage
 * entries strike the tornado's current position while it drifts toward an enemy player squad,
 * until overTime ends the cast. Clean destroys the render that Cast created.
 */
using UnityEngine;


public class InitiativeSkillTornado : InitiativeSkillItem
{
    SkillTornadoRender m_skillEffect;
    Vector3 m_position;
    Squad m_target;
    public InitiativeSkillTornado()
    {
    }

    public override void LOGIC_UPDATE(float time)
    {
        if (phase == SkillPhase.WARNING)
        {
            WarningTimeCnt += time;
            if (WarningTimeCnt >= WarningTime)
            {
                WarningTimeCnt = 0;
                phase = SkillPhase.PRECAST;
            }
        }
        else if (phase == SkillPhase.PRECAST)
        {
            phase = SkillPhase.CASTING;
        }
        else if (phase == SkillPhase.CASTING)
        {
            castingTimer += time;
            if (castingTimer >= overTime)
            {
                phase = SkillPhase.FINISH;
            }
            for (int i = 0; i < damageTime.Count; ++i)
            {
                if (damageTime[i].isDone) continue;
                // Each entry fires once, when castingTimer times 1000 reaches its damageTime.
                // Because m_position moves every update, later hits land wherever the tornado has
                // drifted to by then.
                if (castingTimer * 1000.0f >= damageTime[i].damageTime)
                {
                    damageTime[i].isDone = true;
                    DoRangeAttack(m_position);
                }
            }

            UpdateEffect(time);

        }

    }

    public override void Cast()
    {
        AudioController.Play("skill_tornado");
        var centerPoint = GetSkillDropPoint(SkillDropPointType.FindTarget);
        m_skillEffect =  SkillTornadoRender.Create(centerPoint, m_factionId);
        m_position = centerPoint;
        phase = SkillPhase.WARNING;
    }

    public override void Clean()
    {
        base.Clean();
        m_skillEffect.Destroy();
    }

    void UpdateEffect(float time)
    {
        // A target is searched for only while none is held. Once one is found, it is kept for the
        // rest of the cast.
        if (m_target == null)
        {
            m_target = GetTarget();
        }
        if (m_target != null)
        {
            // The tornado moves Speed times time along the unit vector to the target's center of
            // mass. For example, Speed 4 with time 0.5 moves it 2 units. If the tornado is already
            // on the center, Normalize gives a zero vector and it stays put.
            var dis = m_target.CenterOfMass - m_position;
            dis.Normalize();
            m_position += dis * m_skilldata.Speed * time;

            m_skillEffect.UpdatePosition(m_position);
        }
    }

    Squad GetTarget()
    {
        // Returns the first squad in iteration order that has a first unit, is an enemy of the
        // caster and belongs to a player team. Returns null when no squad matches.
        foreach (var sol in SoldiersManager.Instance.Squads)
        {
            if (sol != null
                && sol.FirstUnit != null
                && BattleDataCenter.Instance.IsEnemey(m_factionId, sol.FactionsId)
                && sol.TeamType == UnitTeamType.Player)
            {
                return sol;
            }
        }
        return null;
    }
}
