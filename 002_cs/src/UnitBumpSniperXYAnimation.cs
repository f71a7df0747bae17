using UnityEngine;

/// <summary>
/// Class representing a XY bump animation.
/// </summary>
internal class UnitBumpSniperXYAnimation : UnitAnimation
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
    
    /// <summary>
    /// The scale value.
    /// </summary>
    private float m_value;
    
    private Sprite m_sprite;

    /// <summary>
    /// Constructor of the UnitBumpSniperXYAnimation class.
    /// </summary>
    /// <param name="name">The name of the bump XY animation.</param>
    /// <param name="durability">The animation duration.</param>
    /// <param name="value">The scale value (1.0f == normal scale).</param>
    /// <param name="color">The color of the animation.</param>
    public UnitBumpSniperXYAnimation(string name, float durability, float value, Color color) : base(name)
    {
        m_durabilityTimer = 0.0f;
        m_durability = durability;
        m_value = value;
    }

    /// <summary>
    /// Initialise animation values.
    /// </summary>
    /// <param name="merc">the mercenary</param>
    public void Initialise(Mercenary merc)
    {
        // Sizes are read once here, so calling this before the render size is set records the
        // wrong base size.
        m_defaultScaleX = (merc.GetRender() as SoldierRender).UnitSizeX;
        m_defaultScaleY = (merc.GetRender() as SoldierRender).UnitSizeY;
        m_bumpCurve = new AnimationCurve();
        m_bumpCurve.AddKey(0.0f, 0.0f);
        // The curve holds the extra scale, added to 1 below; value 0.2 peaks at 1.2 times the base
        // size at 30% of the duration.
        m_bumpCurve.AddKey(0.3f, m_value);
        m_bumpCurve.AddKey(1.0f, 0.0f);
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
        float value = m_bumpCurve.Evaluate(timerPercent);
        Rescale(soldier, 1f + value);
        // Strictly greater, so the frame landing exactly on the duration still uses the curve
        // before the reset on the next frame.
        if (m_durabilityTimer > m_durability)
        {
            Rescale(soldier, 1.0f);
            return false;
        }
        return true;
    }
    
    private void Rescale(SoldierRender soldier, float percentProgression)
    {
        soldier.UnitSizeX = m_defaultScaleX * percentProgression;
        soldier.UnitSizeY = m_defaultScaleY * percentProgression;
        soldier.Sprite.SetSizeXY(soldier.UnitSizeX, soldier.UnitSizeY);
    }

    public override bool Dispose()
    {
        m_durabilityTimer = m_durability + 1;
        return base.Dispose();
    }
}
