/*
 * Drives a boss model's visuals through its PVPBossMonoBehavior. The constructor places the model,
 * and the Show methods play named clips on its legacy Animation component. ShowMuzzle and
 * HideMuzzle switch the fireEffect and dankeEffect objects on or off together. Kill only raises a
 * flag that makes RenderUpdate return right after the base update; the death clip itself comes
 * from ShowDeadAnimation.
 */
using UnityEngine;

public class PVPBossRender : UnitRender
{
    PVPBossMonoBehavior m_BossMono;
    Quaternion m_rotation;
    bool m_isKilled;
    public MemoryValue<Quaternion> LogicRotation = new MemoryValue<Quaternion>();

    public PVPBossRender(PVPBossMonoBehavior obj, Vector3 position)
    {
        m_BossMono = obj;
        m_BossMono.transform.position = position;
        m_isKilled = false;
    }


    public void SetPaintingPercent(float remainingLifePercent)
    {

    }


    #region Animation Handling
    public void Hit()
    {
        // Adds a hit animation only when none is already queued, so rapid hits do not stack
        // copies.
        if (GetAnimation<UnitAnimationHit>() == null)
        {
            Animations.Add(new UnitAnimationHit("Hit", m_BossMono.gameObject));
        }
    }
    #region Shoot Animation

    /// <summary>
    /// 死亡动画
    /// </summary>
    public void ShowDeadAnimation()
    {
        // Animation.Play in its default mode stops other clips on the same layer, so each Show
        // call replaces whatever clip was running.
        m_BossMono.animation.Play("pvp_boss_siwang");
    }

    /// <summary>
    /// 出生动画
    /// </summary>
    public void ShowChushengAnimation()
    {
        m_BossMono.animation.Play("PvP_boss_chusheng");
    }

    
        
    /// <summary>
    /// 射击动画
    /// </summary>
    public void ShowShootingAnimation()
    {
        m_BossMono.animation.Play("PvP_boss");
    }




    public void ShowShootWaiting()
    {
        m_BossMono.animation.Play("PvP_boss_daiji");
    }

    public void SetMuzzleFlashPosition()
    {
    }
    #endregion

    public void ShowMuzzle()
    {
        m_BossMono.fireEffect.SetActive(true);
        m_BossMono.dankeEffect.SetActive(true);
    }
    public void HideMuzzle()
    {
        m_BossMono.fireEffect.SetActive(false);
        m_BossMono.dankeEffect.SetActive(false);
    }

    #endregion

    public override void RenderUpdate(float dt)
    {
        base.RenderUpdate(dt);

        // if dead
        if (m_isKilled)
        {
            return;
        }




    }




    public void Kill()
    {
        m_isKilled = true;
    }

}
