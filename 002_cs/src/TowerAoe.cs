/*
 * Builds a computer-controlled area-of-effect tower and mirrors its state into a TowerAoeRender.
 * Initialize fetches the mono behaviour, builds the render, adds the AI, orients the base and sets
 * up the HP bar. Hits refresh painting and HP and broadcast MSG_TOWER_GET_HIT with the object
 * name. A kill plays a sound, removes the unit from its squad and plays an optional particle.
 * RenderStateUpdate copies m_direction, Position and m_warningDistance into the render each frame.
 */
using UnityEngine;
using System.Collections.Generic;

internal class TowerAoe : TowerAoeBase
{
    private TowerAoeRender m_render;

    public static Squad Create(int factionsId, Vector3 position, int unitId, string customname = "")
    {
        Squad tSquad = SoldiersManager.Instance.CreateASquadOfVer2(unitId, factionsId, UnitTeamType.Computer, position, null, 0, true, string.Empty, false, false, true);
        if (customname != string.Empty)
            tSquad.FirstUnit.GameObject.name = customname;
        return tSquad;
    }

    /// <summary>
    /// Sets the logic direction and the render rotation at once, so the new facing shows before the
    /// next RenderStateUpdate.
    /// </summary>
    public void RotationTo(Vector3 face)
    {
        m_direction = face;
        m_render.LogicRotation.Value = Quaternion.LookRotation(face);
    }


    void InitRender(TowerAoeMonoBehavior obj)
    {
        m_render = new TowerAoeRender(obj, Position, this.Squad.FactionsId);
        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        // Warning ring starts at 0 until RenderStateUpdate copies m_warningDistance.
        m_render.LogicWarningDistance.Value = 0f;
    }

    public override void Initialize()
    {
        TurretMono = GameObject.GetComponent<TowerAoeMonoBehavior>();
        CylinderSize = 3.5f;
        InitRender(TurretMono);
        m_render.SetPaintingPercent(1f);

        this.Squad.DisableShoot = true;
        this.Squad.AddAI(this.PartBattleUnitInfo.UnitInfo.AIName, 0.2f);

        // The base faces a diagonal picked by world x: towers with x > 0 get yaw 45, all others,
        // including x = 0, get the opposite 225.
        if (TurretMono.transform.position.x > 0)
            TurretMono.BaseRotationObj.transform.rotation = Quaternion.Euler(new Vector3(0, 45f, 0));
        else
            TurretMono.BaseRotationObj.transform.rotation = Quaternion.Euler(new Vector3(0, 225f, 0));

        m_render.InitHpProgress(PartBattleUnitInfo.UnitInfoId, Life.IntValue);
    }

    protected override void InternalKill()
    {
        AudioController.Play("tower_destroy");
        base.InternalKill();
        this.Squad.Remove(this);
        m_render.Kill();
        this.Squad.ComputeCenterOfMass();

        // The boom particle is optional on the mono behaviour, so it is only played when assigned.
        if(TurretMono.boomParticle != null)
        {
            TurretMono.boomParticle.Play();
        }
    }

    protected override void InternalHit()
    {
        base.InternalHit();

        float perc = (Life / InitialLife).FloatValue;
         
        m_render.SetPaintingPercent(perc);
        m_render.Hit();
        m_render.UpdateHpProgress(perc, Life.IntValue);
        Messenger.Broadcast<string>("MSG_TOWER_GET_HIT", this.GameObject.name);
    }

    public override void ShowWarning()
    {
        m_render.ShowWarning();
    }

    public override void RenderStateUpdate(float dt)
    {
        base.RenderStateUpdate(dt);

        m_render.LogicRotation.Value = Quaternion.LookRotation(m_direction);
        m_render.LogicPosition.Value = Position;
        m_render.LogicWarningDistance.Value = m_warningDistance;
    }
}
