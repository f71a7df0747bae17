/*
 * Plays one ObjectPartAnimable on one object with a normalized timer that runs from a negative
 * delay up to 1. AnimableObjectAnimations calls InternalUpdate twice per frame, after restoring
 * the object's snapshot. The first pass writes the non-additive channels starting from the
 * snapshot in InitialTransformByGo. The second adds the additive channels and advances the timer.
 * Looping wraps the timer; otherwise it clamps at 1 and the second pass reports Finished.
 */
using System;
using UnityEngine;

public class RunningAnimation
{
    public string EventName;
    public bool Finished = false;
    /// <summary>
    /// Set by stop requests; it makes a looping animation finish at the end of its current cycle.
    /// </summary>
    public bool StopAsked = false;

    // Attributes
    private GameObject m_go;

    /// <summary>
    /// Axis for OrthogonalIsXAxis rotation; m_rightOfDirection is this axis rotated by
    /// GenericTool.QuaternionRotRight and serves OrthogonalIsZAxis.
    /// </summary>
    private Vector3 m_orthogonalOfDirection;
    private Vector3 m_rightOfDirection;

    private ObjectPartAnimable m_animablePart;
    private float m_timer;

    private float m_duration;
    private float m_speed;
    /// <summary>
    /// Caller amplitude, multiplied into every curve value.
    /// </summary>
    private float m_userAmplitude = 1.0f;
    private bool m_loop;

    public RunningAnimation (GameObject go, ObjectPartAnimable animable, float speed, Vector3 orthogonal,  float delay = 0.0f, float amplitude = 1.0f)
    {
        m_go = go;
        m_speed = speed;
        m_userAmplitude = amplitude;
        m_animablePart = animable;
        m_duration = animable.Duration;
        m_loop = animable.Loop;

        m_orthogonalOfDirection = orthogonal;
        m_rightOfDirection = GenericTool.QuaternionRotRight * orthogonal;

        // Starts below zero by both delays, in normalized units, so the curves are evaluated at
        // negative times until the delay has elapsed.
        m_timer = -delay - animable.Delay;
    }

    public bool AnimationAllowedToFinish
    {
        get
        {
            return m_animablePart.LoopAllowFinish;
        }
    }

    public Transform TransformAnimable
    {
        get
        {
            return m_go.transform;
        }
    }

    public GameObject GameObject
    {
        get
        {
            return m_go;
        }
    }

    public bool InternalUpdate(bool secondPass = false)
    {
        // Unity's == is true for a destroyed object, so the entry reports finished and the
        // caller's second loop removes it.
        if (m_go == null)
        {
            return true;
        }

        // On loop the overshoot carries over, so 1.03 becomes 0.03. Without looping the timer
        // clamps to 1, the next frame's first pass evaluates the final pose at the curve end, and
        // that frame's second pass returns Finished.
        if (m_timer > 1.0f)
        {
            if (m_loop && !StopAsked)
            {
                m_timer -= 1.0f;
            }
            else
            {
                Finished = true;
                m_timer = 1.0f;
            }
        }

        // Each channel runs in exactly one pass, the one matching its Additive flag.
        if (m_animablePart.Rotation.Enabled && m_animablePart.Rotation.Additive == secondPass)
        {
            Vector3 rot = Vector3.zero;
            // The first pass starts from the snapshot's angles so axes without a usable curve keep
            // them; the second pass starts at zero so those axes add nothing.
            if(!secondPass) {
                rot = AnimableObjectAnimations.InitialTransformByGo[m_go].localRotation.eulerAngles;
            }

            // A curve is applied only when it has at least two keys.
            if (m_animablePart.Rotation.CurveX.Curve.keys.Length > 1) {
                rot.x = m_animablePart.Rotation.CurveX.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Rotation.CurveX.Amplitude + m_animablePart.Rotation.CurveX.Offset;
            }

            if (m_animablePart.Rotation.CurveY.Curve.keys.Length > 1) {
                rot.y = m_animablePart.Rotation.CurveY.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Rotation.CurveY.Amplitude + m_animablePart.Rotation.CurveY.Offset;
            }

            if (m_animablePart.Rotation.CurveZ.Curve.keys.Length > 1) {
                rot.z = m_animablePart.Rotation.CurveZ.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Rotation.CurveZ.Amplitude + m_animablePart.Rotation.CurveZ.Offset;
            }

            // Pre-multiplying the world rotation turns the object about a world-space axis by the
            // X or Z value, and X wins when both flags are set.
            if (m_animablePart.Rotation.OrthogonalIsXAxis || m_animablePart.Rotation.OrthogonalIsZAxis) {
                if (m_animablePart.Rotation.OrthogonalIsXAxis) {
                    m_go.transform.rotation = Quaternion.AngleAxis (rot.x, m_orthogonalOfDirection) * m_go.transform.rotation;
                } else {
                    m_go.transform.rotation = Quaternion.AngleAxis (rot.z, m_rightOfDirection) * m_go.transform.rotation;
                }
            } else {
                if (!m_animablePart.Rotation.Additive && !secondPass) {
                    m_go.transform.localRotation = Quaternion.Euler (rot);
                } else {
                    // Additive rotation adds Euler angles onto the current local rotation.
                    m_go.transform.localRotation = Quaternion.Euler(m_go.transform.localRotation.eulerAngles + rot);
                }
            }
        }

        if (m_animablePart.Position.Enabled && m_animablePart.Position.Additive == secondPass)
        {
            Vector3 translate = Vector3.zero;
            if(!secondPass) {
                translate = AnimableObjectAnimations.InitialTransformByGo[m_go].localPosition;
            }
            if (m_animablePart.Position.CurveX.Curve.keys.Length > 1) {
                translate.x = m_animablePart.Position.CurveX.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Position.CurveX.Amplitude + m_animablePart.Position.CurveX.Offset;
            }

            if (m_animablePart.Position.CurveY.Curve.keys.Length > 1) {
                translate.y = m_animablePart.Position.CurveY.Curve.Evaluate(m_timer) * m_userAmplitude * m_animablePart.Position.CurveY.Amplitude + m_animablePart.Position.CurveY.Offset;
            }
                
            if (m_animablePart.Position.CurveZ.Curve.keys.Length > 1) {
                translate.z = m_animablePart.Position.CurveZ.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Position.CurveZ.Amplitude + m_animablePart.Position.CurveZ.Offset;
            }
                
            // Re-expresses the three values along the object's current right, up and forward
            // directions.
            if (m_animablePart.Position.UseLocalAxis) {
                translate = m_go.transform.right * translate.x +
                    m_go.transform.up * translate.y +
                        m_go.transform.forward * translate.z;
            }

            if (!m_animablePart.Position.Additive && !secondPass) {
                m_go.transform.localPosition = translate;
            } else {
                m_go.transform.localPosition += translate;
            }
        }

        if (m_animablePart.Scale.Enabled && m_animablePart.Scale.Additive == secondPass)
        {
            // The second pass starts at zero, so an additive curve value of 0.2 grows that axis of
            // the scale by 0.2.
            Vector3 scale = Vector3.zero;
            if(!secondPass) {
                scale = AnimableObjectAnimations.InitialTransformByGo[m_go].localScale;

            }

            if (m_animablePart.Scale.CurveX.Curve.keys.Length > 1) {
                scale.x = m_animablePart.Scale.CurveX.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Scale.CurveX.Amplitude + m_animablePart.Scale.CurveX.Offset;
            }

            if (m_animablePart.Scale.CurveY.Curve.keys.Length > 1) {
                scale.y = m_animablePart.Scale.CurveY.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Scale.CurveY.Amplitude + m_animablePart.Scale.CurveY.Offset;
            }

            if (m_animablePart.Scale.CurveZ.Curve.keys.Length > 1) {
                scale.z = m_animablePart.Scale.CurveZ.Curve.Evaluate (m_timer) * m_userAmplitude * m_animablePart.Scale.CurveZ.Amplitude + m_animablePart.Scale.CurveZ.Offset;
            }

            if (!m_animablePart.Scale.Additive && !secondPass) {
                m_go.transform.localScale = scale;
            } else {
                m_go.transform.localScale += scale;
            }
        }

        // The timer moves only in the second pass, so once per frame: deltaTime 0.02, speed 1 and
        // Duration 2 add 0.01, and one cycle takes 100 frames. Finished is returned only here; the
        // first pass always returns false.
        if (secondPass) {
            // set finished at the end
            m_timer += Time.deltaTime * m_speed / m_duration;

            return Finished;
        } else {
            return false;
        }
    }

    /// <summary>
    /// Compares with Equals, so a match needs the same object.
    /// </summary>
    public bool TargetIs(GameObject target)
    {
        if (m_go.Equals (target))
        {
            return true;
        }
        return false;
    }
}
