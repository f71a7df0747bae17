/*
 * Damage and death handling for a unit. Hit records the attacker and drains temporary life before
 * real life. When life reaches zero it either turns a leader into a captured prisoner bubble or
 * calls Kill with details of the killer. Kill marks the unit dead, broadcasts the death and runs
 * InternalKill. Destroy later removes the game object, and flags the unit for removal only if Kill
 * asked for that.
 */
using System;
using UnityEngine;
using dataconfig;
using Assets.Code.Gameplay.AI;
using Assets.Code;
using LockStep;

public partial class Unit
{
    public virtual Vector3 GetHitPosition()
    {
        // A body radius under 0.00001 is treated as a point, so the hit lands on Position.
        if (FInt.Abs(CylinderSize) < FInt.Create(0.00001))
        {
            return Position;
        }

        // The angle comes from the lockstep random source LSRandom, and the point lies on the
        // circle of radius CylinderSize in the XZ plane.
        var per = LSRandom.Range(0, 2 * Mathf.PI);

        return Position + new Vector3((float)CylinderSize * Mathf.Cos(per), 0, (float)CylinderSize * Mathf.Sin(per));
    }

    public virtual void Hit(FInt damage, Unit attacker, AttackerStamp attackerStamp, int attackerFactionId = Int32.MinValue, bool isSkill = false)
    {
        // Leader capture is refreshed on every hit before the dead check, so hits on a fallen
        // leader keep resetting its prisoner timer.
        if (IsLeader)
        {
            CaptureLeader();
        }

        if (IsDead || Life < 0)
        {
            return;
        }

        // m_partTeam is already filled here because the IsLeader getter above caches it.
        m_partTeam.Hit(attacker);

        AtkStamp = attackerStamp;

        // Temporary life soaks damage first: with TempLife 5 and damage 8, TempLife becomes -3 and
        // Life drops by 3.
        if (TempLife <= FInt.Zero)
        {
            Life -= damage;
        }
        else
        {
            TempLife -= damage;
            if (TempLife < FInt.Zero)
            {
                Life += TempLife;
            }
        }

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Index{0} get hit: damage{1:F3} curLife{2:F3}", Index, damage, Life), 0);
        }

        InternalHit();

        // A leader is only flagged dead and shown as a prisoner bubble, with no Kill call and no
        // death message; any other unit goes through Kill.
        if (Life <= 0 && !IsDead)
        {
            if (IsLeader)
            {
                IsDead = true;

                if (IsLeader)
                {
                    HitToBubble();
                }
            }
            else
            {
                BattleUnit attackerUnitInfo = null;
                int factionId = int.MinValue;
                UnitTeamType teamType = UnitTeamType.Computer;
                if (attacker != null)
                {
                    attackerUnitInfo = attacker.PartBattleUnitInfo.UnitInfo;
                    factionId = attacker.Squad.FactionsId;
                    teamType = attacker.TeamType;
                }
                else
                {
                    if (isSkill)
                    {
                        teamType = UnitTeamType.Manual;
                    }
                    else
                    {
                        teamType = UnitTeamType.Computer;
                    }
                }

                // An explicit attackerFactionId overrides the faction read from the attacker;
                // without an attacker, the team is Manual for skills and Computer otherwise.
                if (attackerFactionId != int.MinValue)
                {
                    factionId = attackerFactionId;
                }

                Kill(true, 0f, attackerUnitInfo, factionId, teamType);
            }
        }
    }

    private void CaptureLeader()
    {
        this.PrisonnerTimer = 1;
        if (this.Prisonner != null)
        {
            this.Prisonner.GetComponent<PrisonnerSoldier>().ResetTimer();
        }
    }

    private void HitToBubble()
    {
        // Creates the prisoner bubble only once, at the unit's screen position mapped into the UI
        // camera's space. After that the unit is hidden, KillOnTouch is turned off and the squad
        // is held from moving.
        if (this.Prisonner == null)
        {
            AudioController.Play("Gui_BubbleCaptureLeader_Intro");

            Vector3 screenPosition = Camera.main.WorldToViewportPoint(Position);
            screenPosition.z = 0;
            screenPosition = UI.Instance.CameraUI.ViewportToWorldPoint(screenPosition);

            GameObject prisonersParent = GameObject.Find("PrisonnersParent");
            GameObject vfx = GameObjectExtension.Instantiate("Feedbacks/Prisonner", screenPosition, Quaternion.identity);
            GenericTool.SetParentNGUI(vfx, prisonersParent);
            this.Prisonner = vfx;
        }

        Hide();
        
        this.KillOnTouch = false;

        this.Prisonner.GetComponent<PrisonnerSoldier>().Squad = Squad;
        this.PrisonnerTimer = 1;

        this.Squad.WaitForMove = float.MaxValue;
    }

    public void Kill(bool removeFromSquad, float killTimer = 0.0f, BattleUnit killerInfo = null, int killerFactionid = Int32.MinValue, UnitTeamType teamType = UnitTeamType.Computer)
    {
        // Invulnerable units ignore the kill entirely; tutorial invulnerability also sets Life
        // back to one so that the unit survives.
        if (Invulnerable)
        {
            return;
        }

        if (InvulnerableTuto)
        {
            Life = FInt.OneF;
            return;
        }
        
        KillTimer = killTimer;
        IsDead = true;
        // Kept for Destroy, which sets ToBeRemoved only when the kill asked to remove the unit
        // from its squad.
        m_removeFromSquad = removeFromSquad;

        SendDeadMsg(killerInfo, killerFactionid, teamType);

        InternalKill();

        if (LSDeterminismTester.NeedLogLogicBehaviour)
        {
            LSDeterminismTester.LogLogicBehaviour(string.Format("Unit:{0} Be Killed", Index), 0);
        }
    }

    public void Destroy()
    {
        if (m_removeFromSquad)
        {
            ToBeRemoved = true;
        }
        if (this.GameObject != null)
        {
            GameObject.Destroy(this.GameObject);
        }

        if (this.Prisonner != null)
        {
            // Only the reference to the prisoner bubble is dropped here.
            this.Prisonner = null;
        }
    }
}
