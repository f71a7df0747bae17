using UnityEngine;

/// <summary>
/// Class representing a X bump animation.
/// </summary>
internal class UnitBumpXAnimation : UnitAnimation
{
    /// <summary>
    /// The default scale X.
    /// </summary>
    private float m_defaultScaleX;
    
    /// <summary>
    /// The default scale Y.
    /// </summary>
    private float m_defaultScaleY;
    
    /// <summary>
    /// The bump curve.
    /// </summary>
    private AnimationCurve m_bumpCurve;
    
    /// <summary>
    /// The animation duration.
    /// </summary>
    private float m_durability;

    /// <summary>
    /// The current animation duration.
    /// </summary>
    private float m_durabilityTimer;
    
    private Sprite m_sprite;


    /// <summary>
    /// Constructor of the UnitBumpXAnimation class.
    /// </summary>
    /// <param name="name">the animation name</param>
    /// <param name="durability">The animation duration.</param>
    public UnitBumpXAnimation(string name, float durability) : base(name)
    {
        m_durabilityTimer = 0.0f;
        m_durability = durability;
    }

    /// <summary>
    /// Initialise animation values.
    /// </summary>
    /// <param name="merc">the mercenary</param>
    public void Initialise(Mercenary merc)
    {
        // Stored as an absolute width, not a factor; the curve keys are widths too.
        m_defaultScaleX = merc.UnitSizeX;
        m_bumpCurve = new AnimationCurve();
        // Width rises to 110% at half time, returns at 70%, dips to 75% at 85% and ends at the
        // base width; height is never touched.
        m_bumpCurve.AddKey(0.0f, m_defaultScaleX);
        m_bumpCurve.AddKey(0.5f, 1.1f * m_defaultScaleX);
        m_bumpCurve.AddKey(0.7f, m_defaultScaleX);
        m_bumpCurve.AddKey(0.85f, 0.75f * m_defaultScaleX);
        m_bumpCurve.AddKey(1.0f, m_defaultScaleX);
    }

    protected override bool UpdateInternal(object unit, float deltaTime)
    {
        m_durabilityTimer += deltaTime;
        return ApplyEffect(unit);
    }

    public override bool ApplyEffect(object unit)
    {
        var soldier = unit as SoldierRender;
        float timerPercent = m_durabilityTimer / m_durability;
        float scale = m_bumpCurve.Evaluate(timerPercent);

        Rescale(soldier, scale);
        if (m_durabilityTimer > m_durability)
        {
            Rescale(soldier, m_defaultScaleX);
            return false;
        }

        return true;
    }
    
    private void Rescale(SoldierRender soldier, float scale)
    {
        // Takes an absolute width, unlike the other bumps that multiply a base size.
        soldier.UnitSizeX = scale;
        soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
    }

    public override bool Dispose()
    {
        m_durabilityTimer = m_durability + 1;
        return base.Dispose();
    }
}
