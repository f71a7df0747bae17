using UnityEngine;

/// <summary>
/// Classe représentant une animation de rebond.
/// </summary>
internal class UnitBumpXYAnimation : UnitAnimation
{
    /// <summary>
    /// Le sprite associé.
    /// </summary>
    private Sprite m_sprite;

    /// <summary>
    /// Le temps duquel l'animation doit attendre avant de démarrer.
    /// </summary>
    private float m_timeToWait;

    /// <summary>
    /// La durée de l'animation.
    /// </summary>
    private float m_durability;

    /// <summary>
    /// Le timer courrant de l'animation.
    /// </summary>
    private float m_timer;

    /// <summary>
    /// Le durability timer (durée courrante avec valeur maximum = durability).
    /// </summary>
    private float m_durabilityTimer;

    /// <summary>
    /// Tailles par defaut du sprite associé.
    /// </summary>
    private float m_savedSize;

    /// <summary>
    /// Return the animation timer.
    /// </summary>
    public float Timer
    {
        get { return m_timer; }
        set { m_timer = value; }
    }

    /// <summary>
    /// Constructeur de la classe UnitBumpXYAnimation.
    /// </summary>
    /// <param name="name">Le nom de l'animation de rebond.</param>
    /// <param name="timeToWait">Le temps duquel l'animation doit attendre avant de démarrer.</param>
    /// <param name="durability">La durée de l'animation.</param>
    /// <param name="value">La valeur d'échelle.</param>
    /// <param name="color">La couleur de l'animation.</param>
    public UnitBumpXYAnimation(string name, float timeToWait, float durability, float value, Color color)
        : base(name)
    { 
        m_timer = 0.0f;
        m_durabilityTimer = 0.0f;
        m_timeToWait = timeToWait;
        m_durability = durability;
    }

    protected override bool UpdateInternal(object unit, float deltaTime)
    {
        m_timer += deltaTime;
        if (m_timer > m_timeToWait)
        {
            m_durabilityTimer += deltaTime;
            return ApplyEffect(unit);
        }
        return true;
    }
    public override bool ApplyEffect(object objUpdate)
    {       
        if (m_timer > m_timeToWait)
        {
            var unit = (objUpdate as SoldierRender);

            // Ratio is clamped to 0..1 so overshooting frames sample the curve's end rather than
            // extrapolating.
            float timerPercent = Mathf.Clamp01(m_durabilityTimer / m_durability);

            unit.UnitSizeX = unit.UnitDefaultSizeX * PowerUpsManager.Instance.BumpCurve.Curve.Evaluate(timerPercent);
            unit.UnitSizeY = unit.UnitDefaultSizeY * PowerUpsManager.Instance.BumpCurve.Curve.Evaluate(timerPercent);

            unit.Sprite.SetSizeXY(unit.UnitSizeX, unit.UnitSizeY);
            
            // After the last curve frame both the sprite and the stored sizes are reset to
            // defaults, so rounding in the curve leaves no residue.
            if (m_durabilityTimer > m_durability)
            {
                unit.Sprite.SetSizeXY(unit.UnitDefaultSizeX, unit.UnitDefaultSizeY);
                unit.UnitSizeX = unit.UnitDefaultSizeX;
                unit.UnitSizeY = unit.UnitDefaultSizeY;
                return false;
            }
        }
        return true;
    }

    public override bool Dispose()
    {
        // Both timers pushed past their limits so the next update ends the animation.
        m_durabilityTimer = m_durability + 10;
        m_timer = m_timeToWait + 10; 
        return base.Dispose();
    }
}
