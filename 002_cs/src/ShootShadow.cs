/*
 * A fading shadow sprite drawn at an offset from a moving bullet. Init adds the sprite to
 * ShootManager's shadowsSpriteBatch and enables it. RenderUpdate then repositions and rotates it
 * and changes Alpha linearly by AlphaSpeed per second. Reset returns the sprite to its manager and
 * disables the object for reuse.
 */
using UnityEngine;

/// <summary>
/// 影子效果.
/// </summary>
internal class ShootShadow
{
    public float Alpha = 0.1f;
    public float AlphaSpeed = 0;
    public Sprite Sprite;
    public Vector3 PosOffset;
    bool m_enable = false;

	public void Reset () 
	{
        AlphaSpeed = 0f;
        Alpha = 0.1f;
		if (Sprite != null) 
		{
            Sprite.manager.RemoveSprite(Sprite);
            Sprite = null;
        }
        m_enable = false;
    }

    /// <summary>
    /// 渲染数据.
    /// </summary>
    public void RenderUpdate(float dt, Vector3 position, float ratation)
    {
        // Until Init runs, or after Reset, Sprite is null and the call does nothing.
        if (!m_enable)
            return;

        position += PosOffset;
        Sprite.SetPosition(position, false);
        Sprite.SetRotation(Vector3.up, ratation);
        // Alpha is not clamped, so a negative AlphaSpeed keeps lowering it below zero.
        Alpha += dt * AlphaSpeed;
        Sprite.SetColor(new Color(1f, 1f, 1f, Alpha));
    }

    public void Init(Vector3 position, Vector3 posOffset, float alphaSpeed, float alphaStart)
    {
        m_enable = true;        
        PosOffset = posOffset;
        position += PosOffset;

        AlphaSpeed = alphaSpeed;
        Sprite = CorePlayManager.Instance.ShootMgr.shadowsSpriteBatch.AddSprite(3, 3, "Shoot_0006_0001", position);
        Sprite.SetColor(new Color(1f, 1f, 1f, alphaStart));
        // The draw layer falls as x+z grows. For example, position (1, 0, 2) gives -(3*1000 + 1 -
        // 2) = -2999. The x - z term breaks ties between points that share the same x+z.
        Sprite.SetDrawLayer(-(int)((position.x + position.z) * 1000 + position.x - position.z));
    }
}
