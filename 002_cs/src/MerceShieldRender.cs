/*
 * Draws a hovering shield unit whose height is a steady bob plus an extra lift. The lift rises or
 * falls toward its limits depending on m_isNeedSpecialOffset. Walk is overridden with an empty
 * body.
 */
using UnityEngine;

public class MerceShieldRender : SoldierRender
{
    private const float SPECIAL_Y_OFFSET_MAX = 2.2f;
    private const float SPECIAL_Y_OFFSET_MIN = 0f;
    private const float SPECIAL_Y_OFFSET_SPEED = 5f;

    private float m_flyingTimer = 0;
    private float m_spcialYOffset;

    public bool m_isNeedSpecialOffset;
    public MerceShieldRender(int factionsId, UnitTeamType team, bool isLeader)
        : base(factionsId, team, isLeader, false)
    {
    }

    /// <summary>
    /// The bob sin(t·π)·0.4 + 1.2 swings between 0.8 and 1.6 over 2 seconds. The extra lift moves 5
    /// units per second and is clamped to [0, 2.2], so a full rise takes 0.44 seconds.
    /// </summary>
    private void UpdateYOffset(float dt)
    {
        m_flyingTimer += dt;
        float yOffset = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.4f + 1.2f;
        if (m_isNeedSpecialOffset)
        {
            m_spcialYOffset += dt * SPECIAL_Y_OFFSET_SPEED;
            if (m_spcialYOffset > SPECIAL_Y_OFFSET_MAX)
            {
                m_spcialYOffset = SPECIAL_Y_OFFSET_MAX;
            }
        }
        else
        {
            m_spcialYOffset -= dt * SPECIAL_Y_OFFSET_SPEED;
            if (m_spcialYOffset < SPECIAL_Y_OFFSET_MIN)
            {
                m_spcialYOffset = SPECIAL_Y_OFFSET_MIN;
            }
        }
        this.DrawingOffset = new Vector3(this.DrawingOffset.x, yOffset + m_spcialYOffset, this.DrawingOffset.z);
    }

    public override void RenderUpdate(float dt)
    {
        UpdateYOffset(dt);

        base.RenderUpdate(dt);
    }

    public override void Destroy()
    {
        base.Destroy();
    }

    /// <summary>
    /// Empty override, so walking changes nothing for this render.
    /// </summary>
    public override void Walk()
    {
    }
}
