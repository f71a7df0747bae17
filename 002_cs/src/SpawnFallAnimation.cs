/*
 * Drops a unit from the sky and lands it with a squash. Step 0 sets the height from
 * PowerUpsManager's SkyFallingCurve, scaled by FallingHeight over FallingTime. At 0.1 or lower it
 * snaps to the ground, squashes and tilts the unit, and spawns growing smoke. Step 1, 0.2 seconds
 * later, reverses the squash and tilt. Step 2, after another 0.2 seconds, pins the saved rotation
 * and returns false.
 */
using UnityEngine;

class SpawnFallAnimation : UnitAnimation
{
    public float FallingTime;
    public float LandingSmokeScale;
    public float FallingHeight;

    private bool m_initialized;
    private float m_time;
    private readonly float ScaleTime = 0.2f;

    private int m_step;
    private Quaternion m_bossInitialRotation;

    /// <summary>
    /// This constructor leaves FallingTime, LandingSmokeScale and FallingHeight at zero, so a
    /// caller fills these public fields before the first update.
    /// </summary>
    public SpawnFallAnimation()
        : base("SpawnFallAnimation", 0f)
    {

    }

    public SpawnFallAnimation(float landingSmokeScale, float fallingHeight, float fallingTime)
        : base("SpawnFallAnimation", 0f)
    {
        FallingTime = fallingTime;
        LandingSmokeScale = landingSmokeScale;
        FallingHeight = fallingHeight;
    }

    protected override bool UpdateInternal(object objUpdate, float deltaTime)
    {
        Unit unit = objUpdate as Unit;

        if (!m_initialized)
        {
            m_initialized = true;
            m_time = 0f;
        }

        m_time += deltaTime;

        if (m_step == 0)
        {
            float height = PowerUpsManager.Instance.SkyFallingCurve.Evaluate(m_time / FallingTime) * FallingHeight;
            unit.Position = new Vector3(unit.Position.x, height, unit.Position.z);

            // The 0.1 threshold catches the landing even when no frame puts the height at exactly
            // zero.
            if (unit.Position.y <= 0.1)
            {
                unit.Position = new Vector3(unit.Position.x, 0f, unit.Position.z);
                m_step = 1;
                // Widens X and Z by 6/5.5 (about 1.09) and flattens Y to five sixths. With a scale
                // of 5, that gives roughly 5.45, 4.17 and 5.45.
                TweenScale.Begin(unit.GameObject, ScaleTime, new Vector3(unit.GameObject.transform.localScale.x * 6.0f / 5.5f,
                                                                          unit.GameObject.transform.localScale.y * 5.0f / 6.0f,
                                                                          unit.GameObject.transform.localScale.z * 6.0f / 5.5f));
                // Resetting m_time also stops the step 1 check, which runs later in this same
                // frame, from firing at once.
                m_time = 0f;
                ShowSmoke(unit.GameObject.transform);

                m_bossInitialRotation = unit.GameObject.transform.rotation;
                Vector3 euler = m_bossInitialRotation.eulerAngles;
                TweenRotation.Begin(unit.GameObject, ScaleTime / 2.0f, Quaternion.Euler(euler.x - 5.0f, euler.y, euler.z - 5.0f));
            }
        }

        if (m_step == 1 && m_time > ScaleTime)
        {
            m_step = 2;
            // The inverse factors undo the squash, starting from the scale the first 0.2-second
            // tween has reached.
            TweenScale.Begin(unit.GameObject, ScaleTime, new Vector3(unit.GameObject.transform.localScale.x * 5.5f / 6.0f,
                                                                     unit.GameObject.transform.localScale.y * 6.0f / 5.0f,
                                                                     unit.GameObject.transform.localScale.z * 5.5f / 6.0f));
            m_time = 0f;

            TweenRotation.Begin(unit.GameObject, ScaleTime / 2.0f, m_bossInitialRotation);
        }

        if (m_step == 2 && m_time > ScaleTime)
        {
            // Setting the saved rotation directly makes the final pose exact, regardless of where
            // the rotation tween stands.
            unit.GameObject.transform.rotation = m_bossInitialRotation;
            return false;
        }

        return true;
    }

    private void ShowSmoke(Transform parent)
    {
        GameObject smoke = GameObjectExtension.Instantiate("Feedbacks/TurretHitGround", Vector3.zero, Quaternion.identity);
        smoke.transform.parent = parent;
        smoke.transform.localPosition = Vector3.zero;
        smoke.transform.localScale = Vector3.one * LandingSmokeScale;
        TweenScale.Begin(smoke, 0f, Vector3.zero);

        // Over 2 seconds the smoke grows from zero to LandingSmokeScale. The replacement curve
        // reaches 30 percent in the first 0.2 seconds, then slows.
        TweenScale scale = TweenScale.Begin(smoke, 2f, Vector3.one * LandingSmokeScale);
        scale.animationCurve.RemoveKey(0);
        scale.animationCurve.RemoveKey(0);
        scale.animationCurve.AddKey(0f, 0f);
        scale.animationCurve.AddKey(0.1f, 0.3f);
        scale.animationCurve.AddKey(1f, 1f);
    }
}
