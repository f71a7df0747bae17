using UnityEngine;

/// <summary>
/// Classe représentant une animation de rebond.
/// </summary>
internal class UnitBumpAnimation : UnitAnimation
{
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
    /// Le sprite associé.
    /// </summary>
    private Sprite m_sprite;

    /// <summary>
    /// Return the animation timer.
    /// </summary>
    public float Timer
    {
        get { return m_timer; }
        set { m_timer = value; }
    }

    /// <summary>
    /// Constructeur de la classe UnitBumpAnimation.
    /// </summary>
    /// <param name="name">Le nom de l'animation de rebond.</param>
    /// <param name="timeToWait">Le temps duquel l'animation doit attendre avant de démarrer.</param>
    /// <param name="durability">La durée de l'animation.</param>
    /// <param name="value">La valeur d'échelle.</param>
    /// <param name="color">La couleur de l'animation.</param>
    public UnitBumpAnimation(string name, float timeToWait, float durability, float value, Color color)
        : base(name)
    { 
        m_timer = 0.0f;
        m_durabilityTimer = 0.0f;
        m_timeToWait = timeToWait;
        m_durability = durability;
    }

    /// <summary>
    /// The timer runs from the first frame, but the bump only advances once the wait has elapsed,
    /// so the delay and the effect length are measured separately.
    /// </summary>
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
            // Clamps elapsed seconds, not a ratio, so only the first 0.45 s of the shared curve is
            // ever sampled; a longer durability just holds the last size.
            float timerPercent = Mathf.Clamp(m_durabilityTimer, 0.0f, 0.45f);

            unit.UnitSizeX = unit.UnitDefaultSizeX * PowerUpsManager.Instance.BumpSameSize.Curve.Evaluate(timerPercent);
            unit.UnitSizeY = unit.UnitDefaultSizeY * PowerUpsManager.Instance.BumpSameSize.Curve.Evaluate(timerPercent);
            unit.Sprite.SetSizeXY(unit.UnitSizeX, unit.UnitSizeY);
            
            // Ends on the frame where the timer reaches the duration, after that frame's size has
            // been applied.
            if (m_durabilityTimer >= m_durability)
            {
                unit.Sprite.SetSizeXY(unit.UnitSizeX, unit.UnitSizeY);
                return false;
            }
        }
        return true;
    }

    public override bool Dispose()
    {
        // Pushes both timers past their limits so any later update takes the ending branch and
        // returns false.
        m_durabilityTimer = m_durability + 1;
        m_timer = m_timeToWait + 10; 
        return base.Dispose();
    }
}
