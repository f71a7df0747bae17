/*
 * Draws a machine-gun unit with a muzzle-flash sprite and shake and flash animations for waiting
 * and shooting. The muzzle sprite is taken from the shared soldier sprite batch when the unit is
 * built and starts hidden. SetMuzzleFlashPosition places the sprite using one of eight hand-tuned
 * offsets chosen from the aim angle. While the sprite is visible, RenderUpdate makes it flicker,
 * and Destroy returns it to its sprite manager.
 */
using System;
using UnityEngine;

public class MerceTerminatorRender : SoldierRender
{
    private global::Sprite m_spriteMuzzle;

    public MerceTerminatorRender(int factionsId, UnitTeamType team, bool isLeader)
        : base(factionsId, team, isLeader, false)
    {
        CreateMuzzleFlash();
        HideMuzzle();
    }

    private void CreateMuzzleFlash()
    {
        // The sprite is added at the origin; SetMuzzleFlashPosition moves it to the gun later.
        m_spriteMuzzle = SoldiersManager.Instance.SpriteBatchInfos.AddSprite(3.5f, 3.5f, "Machine_Gun_0002",
                                                                             new Vector3(0, 0, 0));
        m_spriteMuzzle.Anchor = global::Sprite.EnumAnchor.Center;
        m_spriteMuzzle.SetColor(Color.white);
        m_spriteMuzzle.SetSizeXY(6f, 6f);
    }

    /// <summary>
    /// If no wave animation is found, a "WAITING" wave is added. If the found wave is "WAITING", it
    /// is extended 0.1 s past its current timer. A wave with any other name is left as it is.
    /// </summary>
    public void ShowShootWaiting()
    {
        var animation = this.GetAnimation<UnitAnimationWave>();
        if (animation == null)
        {
            this.Animations.Add(new UnitAnimationWave("WAITING", 0.1f, 0.05f, 5.0f, 0f, 1f));
        }
        else if (animation.Name == "WAITING")
        {
            animation.TimeEnd = animation.Timer + 0.1f;
        }
    }

    public void ShowMuzzle()
    {
        m_spriteMuzzle.hidden = false;
    }

    public void HideMuzzle()
    {
        m_spriteMuzzle.hidden = true;
    }

    /// <summary>
    /// Makes the flash visible and puts it 4.5 units along the snapped direction and 3.9 units up.
    /// Its draw layer is based on the ground point without the height, so sorting follows the floor
    /// position.
    /// </summary>
    public void SetMuzzleFlashPosition(Vector3 direction, Vector3 pos)
    {
        float zOffset = 3.9f;
        float multiple = 4.5f;
        m_spriteMuzzle.hidden = false;
        direction = AngleToFixDirection(Mathf.Atan2(direction.x, direction.z));
        m_spriteMuzzle.SetPosition(this.Position + new Vector3(0, zOffset, 0) + direction * multiple, true);
        m_spriteMuzzle.SetDrawLayerFromPosition(this.Position + direction * multiple);
    }

    /// <summary>
    /// The angle comes from Atan2(x, z), is shifted by −π/4 and wrapped back into range. It is then
    /// sorted into 45° sectors whose borders lie at odd multiples of π/8. Example: direction (0, 0,
    /// 1) gives 0, shifted to −π/4, which falls between −3π/8 and −π/8 and returns (−0.5, 0, 0.2).
    /// Direction (1, 0, 1) gives π/4, shifted to 0, and returns (0.4, 0, 0.35).
    /// </summary>
    private Vector3 AngleToFixDirection(float angle)
    {
        angle -= (float)Math.PI / 4f;
        // Atan2 lies in (−π, π], so after the shift, values below −π are moved up by 2π into
        // (3π/4, π).
        if (angle < -Math.PI)
        {
            angle += (float)Math.PI * 2f;
        }
        if (angle >= 0)
        {
            if (angle < Math.PI / 8)
            {
                return new Vector3(0.4f, 0, 0.35f);
            }
            if (angle < Math.PI * 3 / 8)
            {
                return new Vector3(0.2f, 0, -0.55f);
            }
            if (angle < Math.PI * 5 / 8)
            {
                return new Vector3(0, 0, -0.95f);
            }
            if (angle < Math.PI * 7 / 8)
            {
                return new Vector3(-0.45f, 0, -1.2f);
            }

            return new Vector3(-1.0f, 0, -1.05f);
        }
        if (angle > -Math.PI / 8)
        {
            return new Vector3(0.4f, 0, 0.35f);
        }
        if (angle > -Math.PI * 3 / 8)
        {
            return new Vector3(-0.5f, 0, 0.2f);
        }
        if (angle > -Math.PI * 5 / 8)
        {
            return new Vector3(-0.85f, 0, -0.05f);
        }
        if (angle > -Math.PI * 7 / 8)
        {
            return new Vector3(-1.1f, 0, -0.45f);
        }

        return new Vector3(-1.0f, 0, -1.05f);
    }

    /// <summary>
    /// The shake follows the same add-or-extend rule as ShowShootWaiting, but is stronger and uses
    /// the name "SHOOTING". A red "SHOOTINGFLASH" tint is added when no flash animation exists.
    /// </summary>
    public void ShowShootingAnimation()
    {
        var animation = this.GetAnimation<UnitAnimationWave>();
        if (animation == null)
        {
            this.Animations.Add(new UnitAnimationWave("SHOOTING", 0.1f, 0.3f, 30f, 0f, 1f));
        }
        else if (animation.Name == "SHOOTING")
        {
            animation.TimeEnd = animation.Timer + 0.1f;
        }

        var flashAnimation = this.GetAnimation<UnitAnimationFlash>();
        if (flashAnimation == null)
        {
            this.Animations.Add(new UnitAnimationFlash("SHOOTINGFLASH", 0, 0.1f, 0.5f,
                                                       new Color(0.5f, 0.1f, 0.1f)));
        }
        else if (flashAnimation.Name == "SHOOTING")
        {
            flashAnimation.Durability = 0.1f;
        }
    }

    public override void RenderUpdate(float dt)
    {
        // While visible, the flash alternates every frame between size 8 at alpha 0.8 and size 6
        // at alpha 1.
        if (!m_spriteMuzzle.hidden)
        {
            if (Time.frameCount % 2 == 0)
            {
                m_spriteMuzzle.SetSizeXY(8f, 8f);
                m_spriteMuzzle.SetColor(new Color(0, 0, 0, 0.8f));
            }
            else
            {
                m_spriteMuzzle.SetSizeXY(6f, 6f);
                m_spriteMuzzle.SetColor(new Color(0, 0, 0, 1.0f));
            }
        }
        base.RenderUpdate(dt);
    }

    public override void Destroy()
    {
        // After this the sprite field is null, so the show, hide and position methods must not be
        // called again.
        m_spriteMuzzle.manager.RemoveSprite(m_spriteMuzzle);
        m_spriteMuzzle = null;
        base.Destroy();
    }
}
