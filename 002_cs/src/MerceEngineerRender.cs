/*
 * Draws a hovering engineer unit that also carries a ground shadow and an optional wheel effect.
 * Both follow the unit's logic position, interpolated between the previous and current steps.
 * OnKill removes both objects.
 */
using UnityEngine;

public class MerceEngineerRender : SoldierRender
{
    private GameObject m_shadow;
    private GameObject m_wheel;
    private float m_flyingTimer = 0;
    public MerceEngineerRender(int factionsId, UnitTeamType team, bool isLeader)
        : base(factionsId, team, isLeader, false)
    {
        m_shadow = GameObjectExtension.Instantiate<GameObject>("ShadowCircle", Position, Quaternion.Euler(90f, 45f, 0f));
    }

    public void InstantiateWheel()
    {
        m_wheel = GameObject.Instantiate(Resources.Load("Prefab/UnitAnimation/ef_chilun"), Position, Quaternion.identity) as GameObject;
    }

    public void DestroyWheel()
    {
        if (m_wheel != null)
        {
            GameObject.Destroy(m_wheel);
        }
    }

    /// <summary>
    /// sin(t·π)·0.4 + 0.6 bobs the drawing height between 0.2 and 1.0 over a 2-second period.
    /// </summary>
    private void UpdateYOffset(float dt)
    {
        m_flyingTimer += dt;
        float yOffset = Mathf.Sin(m_flyingTimer * Mathf.PI) * 0.4f + 0.6f;
        this.DrawingOffset = new Vector3(this.DrawingOffset.x, yOffset, this.DrawingOffset.z);
    }

    public override void RenderUpdate(float dt)
    {
        UpdateYOffset(dt);

        base.RenderUpdate(dt);

        float alpha = BattleRenderManager.InterpolationAlpha;

        if (m_shadow != null)
        {
            // Blends the logic positions by the render alpha; for example, alpha 0.25 gives 75% of
            // the previous position plus 25% of the current one. The shadow does not take the
            // hover offset.
            m_shadow.transform.position = this.LogicPosition.CurValue * alpha + this.LogicPosition.PreValue * (1f - alpha);
        }

        if(m_wheel != null)
        {
            // The wheel uses the same blend as the shadow, so the two stay aligned.
            m_wheel.transform.position = this.LogicPosition.CurValue * alpha + this.LogicPosition.PreValue * (1f - alpha);
        }
    }

    public void OnKill()
    {
        if (m_shadow != null)
        {
            GameObject.Destroy(m_shadow);
        }

        if(m_wheel!= null)
        {
            GameObject.Destroy(m_wheel);
        }
    }
}
