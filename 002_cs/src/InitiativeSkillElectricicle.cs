/*
 * Runs an electric ring around the caster's squad whose radius grows to the effect's maximum,
 * shrinks back to zero and repeats. Cast records the squad and creates the effect at its centre,
 * with a radius of 0. After WarningTime the skill casts. On each update while casting,
 * UpdateEffect moves the ring to follow the squad, and each scheduled tick attacks with the
 * current centre and radius. The skill finishes after overTime or once the squad is gone or empty.
 */
using UnityEngine;

public class InitiativeSkillElectricicle : InitiativeSkillItem
{
    SkillElectricicleRender m_skillEffect;

    Vector3 m_position;
    float m_radius;
    float m_speed;
    Squad m_squad;
    public override void LOGIC_UPDATE(float time)
    {
        if (phase == SkillPhase.WARNING)
        {
            WarningTimeCnt += time;
            if( WarningTimeCnt >= WarningTime)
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
            // Runs before the tick loop, so a tick in this frame uses the radius and position just
            // updated.
            UpdateEffect(time);
            for (int i = 0; i < damageTime.Count; ++i)
            {
                if (!damageTime[i].isDone)
                {
                    if (castingTimer * 1000 >= damageTime[i].damageTime)
                    {
                        damageTime[i].isDone = true;
                        // Uses the overload that takes a radius, passing the ring's current size.
                        DoRangeAttack(m_position, m_radius);
                    }
                }
            }
        }

    }

    public override void Cast()
    {
        AudioController.Play("skill_electricring");
        // The squad is kept for the whole cast so the ring can follow its centre of mass each
        // frame.
        m_squad= SoldiersManager.Instance.GetPlayerSquadByFactionsId(m_factionId);
        m_skillEffect = SkillElectricicleRender.Create(m_squad.CenterOfMass, m_factionId);
        m_position = m_squad.CenterOfMass;
        m_radius = 0;
        m_speed = m_skillEffect.RadiusSpeed;
        phase = SkillPhase.WARNING;
    }

    public override void Clean()
    {
        base.Clean();
        // The effect is released without a null check, so Clean expects Cast to have run first.
        m_skillEffect.Destroy();
    }

    void UpdateEffect(float time)
    {
        // When the squad dies out the phase becomes FINISH, but the tick loop in LOGIC_UPDATE
        // still runs in this same frame using the last position.
        if (m_squad == null || m_squad.Count == 0)
        {
            phase = SkillPhase.FINISH;
            return;
        }
        // The speed flips only after a step has crossed a bound, so the radius can overshoot. With
        // radius 5.5, speed 2, max 6 and a 0.5 s step, it reaches 6.5 before turning back.
        if(m_radius >= m_skillEffect.MaxRadiusValue )
        {
            m_speed = -m_skillEffect.RadiusSpeed;
        }
        else if(m_radius <= 0 )
        {
            m_speed = m_skillEffect.RadiusSpeed;
        }
        m_radius += m_speed * time;
        m_position = m_squad.CenterOfMass;
        m_skillEffect.UpdatePosition(m_position, m_radius);
    }
}
