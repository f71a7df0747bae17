using UnityEngine;

/// <summary>
/// Classe représentant une animation de rebond.
/// </summary>
internal class UnitBumpSaucerAnimation : UnitAnimation
{
    /// <summary>
    /// Le soldat mercenaire.
    /// </summary>
    private MercenaryMedalsCollector m_mercenary;

    /// <summary>
    /// La position par défaut du mercenaire.
    /// </summary>
    private Vector3 m_defaultPosition;

    /// <summary>
    /// La courbe du bump.
    /// </summary>
    private AnimationCurve m_bumpCurve;

    /// <summary>
    /// La courbe de rotation.
    /// </summary>
    private AnimationCurve m_rotCurve;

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
    /// La valeur d'échelle.
    /// </summary>
    private float m_value;

    /// <summary>
    /// Return the animation timer.
    /// </summary>
    public float Timer
    {
        get { return m_timer; }
        set { m_timer = value; }
    }

    /// <summary>
    /// Constructeur de la classe UnitBumpSaucerAnimation.
    /// </summary>
    /// <param name="name">Le nom de l'animation de rebond.</param>
    /// <param name="timeToWait">Le temps duquel l'animation doit attendre avant de démarrer.</param>
    /// <param name="durability">La durée de l'animation.</param>
    /// <param name="value">La valeur d'échelle (1.0f == scale normal).</param>
    /// <param name="color">La couleur de l'animation.</param>
    public UnitBumpSaucerAnimation(string name, float timeToWait, float durability, float value, Color color)
        : base(name)
    {
        m_timer = 0.0f;
        m_durabilityTimer = 0.0f;
        m_timeToWait = timeToWait;
        m_durability = durability;
        m_value = value;
    }

    /// <summary>
    /// Initialise les valeurs de l'animation.
    /// </summary>
    /// <param name="merc">the mercenary</param>
    public void Initialise(MercenaryMedalsCollector merc)
    {
        m_mercenary = merc;
        // Captured once; every frame offsets from this point, so the unit is not moved by anything
        // else while the bump runs.
        m_defaultPosition = merc.Position;
        m_bumpCurve = new AnimationCurve();
        m_bumpCurve.AddKey(0f, 0f);
        // Peak offset is value minus one, so value 1.2 lifts the unit by 0.2 at 30% of the
        // duration, and value 1.0 gives no movement.
        m_bumpCurve.AddKey(0.3f, m_value - 1f);
        m_bumpCurve.AddKey(1f, 0f);

        // Built here but no method below reads it.
        m_rotCurve = new AnimationCurve();
        m_rotCurve.AddKey(0f, 0f);
        m_rotCurve.AddKey(0.25f, -1f);
        m_rotCurve.AddKey(0.5f, 0f);
        m_rotCurve.AddKey(0.75f, -1f);
        m_rotCurve.AddKey(1f, 0f);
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
        var unit = (objUpdate as Unit);
        if (m_timer > m_timeToWait)
        {
            // Checked before the curve is sampled so the last frame snaps back to the default
            // position and ray scale instead of an interpolated one.
            if (m_durabilityTimer >= m_durability)
            {
                unit.Position = m_defaultPosition;
                m_mercenary.RescaleRay(1.0f);
                return false;
            }

            // A durability of zero would divide by zero; the check above returns first whenever
            // the timer has reached it.
            float timerPercent = m_durabilityTimer / m_durability;
            float value = m_bumpCurve.Evaluate(timerPercent);
            // The ray gets the offset around 1, which sits at 1 at both ends of the curve, matching
            // the ending branch.
            m_mercenary.RescaleRay(1f + value);
            unit.Position = m_defaultPosition + new Vector3(0f, value, 0f);
        }
        return true;
    }

    public override bool Dispose()
    {
        m_durabilityTimer = m_durability + 1;
        m_timer = m_timeToWait + 10; 
        return base.Dispose();
    }
}
