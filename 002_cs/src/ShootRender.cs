/*
 * Renders a projectile sprite taken from a shared sprite batch. Init takes a sprite from the
 * attacker or opponent batch and enables rendering. RenderUpdate places the sprite between the
 * previous and current logic positions using the render manager's interpolation factor and spins
 * it. Reset returns the sprite to its manager and clears all state so the object can be reused.
 */
using UnityEngine;

public class ShootRender : BaseBattleRender
{
    public Sprite Sprite;
    public float Rotation;
    public float RotationSpeed;
    private bool m_isEnable;

    private ShootShadow m_shadow;

    public MemoryValue<Vector3> LogicPosition = new MemoryValue<Vector3>();
    private Vector3 m_position;

    public ShootRender()
    {
        m_isEnable = false;
    }

    public void Init(float size, string shootName, Vector3 pos, bool isAttacker)
    {
        ShootManager shootManager = CorePlayManager.Instance.ShootMgr;
        // The side picks the batch, so attacker and opponent shots are kept in separate sprite
        // batches.
        SpriteBatchInfos sprBats = isAttacker ? shootManager.shootSpriteBatch : shootManager.shootOppoSpriteBatch;
        Sprite = sprBats.AddSprite(size, shootName, pos);
        sprBats.SpriteBatch.UpdateBounds();
        LogicPosition.Value = pos;
        m_isEnable = true;
    }

    public void Reset()
    {
        // The sprite is removed through the manager it belongs to and then dropped, so a second
        // Reset skips this step.
        if (Sprite != null)
        {
            var sprMgr = Sprite.manager;
            sprMgr.RemoveSprite(Sprite);
            Sprite = null;
        }
        if (m_shadow != null)
            m_shadow.Reset();

        RotationSpeed = 0f;
        Rotation = 0;
        LogicPosition.Reset();
        m_position = Vector3.zero;
        m_isEnable = false;
    }

    public override void RenderUpdate(float dt)
    {
        // Before Init or after Reset nothing is drawn, because Sprite may be null then.
        if (!m_isEnable)
            return;
        // A linear blend: with alpha 0.25, a previous position of (0,0,0) and a current one of
        // (4,0,0) give (1,0,0).
        m_position = LogicPosition.PreValue * (1.0f - BattleRenderManager.InterpolationAlpha) +
                     LogicPosition.CurValue * BattleRenderManager.InterpolationAlpha;
        Sprite.SetPosition(m_position, false);
        // Rotation builds up across frames: a speed of 90 and dt 0.5 add 45.
        Rotation += RotationSpeed * dt;
        Sprite.SetRotation(Rotation);

        if (m_shadow != null)
            m_shadow.RenderUpdate(dt, m_position, Rotation);
    }

    public void ShowShadow(float alphaSpeed, float alphaStart, Vector3 posOffset)
    {

    }
}
