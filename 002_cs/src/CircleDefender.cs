/*
 * CircleDefender is an immobile, non-living mercenary that exists only while a capture point is
 * active. Initialize disables movement and spawns a wheel effect at 0.4 scale at the unit's
 * position. On each logic step, once CapturePoint.CurrentPoint is null, it kills itself and
 * destroys the wheel. It ignores squad center of mass, and it exposes no behaviour infos.
 */
using System;
using UnityEngine;
using cs;

[Serializable]
public class CircleDefenderInfos : MercenaryBehaviourInfos
{
}

public class CircleDefender : Mercenary
{
    public GameObject m_wheel;
    public override float Spacing => 2f;
    public override float Radius => 2.5f;    //单位半径      地图格子划分成5的倍数,所以给个偶数挺好的
    public override bool HasDestination => false;
    public override bool IgnoreCenterOfMass => true;
    public override bool IsLivingThing => false;

    public override void Initialize()
    {
        base.Initialize();
        CanMove = false;
        // The wheel is a separate scene object, so it is destroyed here rather than with the unit.
        m_wheel = UnityEngine.Object.Instantiate(Resources.Load("Prefab/UnitAnimation/ef_chilun"), Position, Quaternion.identity) as GameObject;
        m_wheel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
    }

    public override void LogicUpdate(bool stopMove, float dt)
    {
        base.LogicUpdate(stopMove, dt);
        if (!IsDefending())
        {
            //不在点上，必须死
            Kill(true, 0);
            if (m_wheel != null)
            {
                UnityEngine.Object.Destroy(m_wheel);
            }
        }
    }

    public override void DoShoot()
    {

        Vector3 direction = Target.GetHitPosition() - Position;
        direction.y = 0;
        float distance = direction.magnitude;
        direction.Normalize();

        //发射点
        Vector3 springBulletPosition = Position;
        springBulletPosition.y = 1.5f;

        float dianliuAngelToY = Mathf.Atan2(direction.z, direction.x) + CameraRotationOffset;
        if (dianliuAngelToY < -Mathf.PI)
        {
            dianliuAngelToY += 2 * Mathf.PI;
        }
        float dianliuAngelToMyShootAngel = dianliuAngelToY * 180 / Mathf.PI;

    }

    /// <summary>
    /// True only while some capture point is current; no position check is made.
    /// </summary>
    public bool IsDefending()
    {
        return CapturePoint.CurrentPoint != null;
    }

    public override MercenaryBehaviourInfos GetBehaviourInfos()
    {
        return null;
    }
}
