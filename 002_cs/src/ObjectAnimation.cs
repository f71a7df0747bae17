/*
 * Serializable configuration for object animations: a category holds ObjectAnimation entries, each
 * mapping a name to an ObjectPartAnimable with timing, loop flags and per-axis curve groups for
 * position, rotation, scale and UV.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class ObjectAnimationCategory
{
    public string CategoryName;
    public List<ObjectAnimation> Animations;

    public ObjectAnimationCategory()
    {
    }

}

[Serializable]
public class ObjectAnimation
{
    public string AnimationName;
    public ObjectPartAnimable AnimationPart;

    public ObjectAnimation()
    {
    }
}

[Serializable]
public class ObjectPartAnimable
{
    public bool Loop;
    /// <summary>
    /// When true, a stop request lets a looping animation finish its current cycle instead of being
    /// removed at once.
    /// </summary>
    public bool LoopAllowFinish;
    /// <summary>
    /// Seconds for one pass of the timer from 0 to 1 at speed 1; Delay is in those normalized
    /// units, so Delay 0.5 with Duration 2 waits one second.
    /// </summary>
    public float Duration;
    public float Delay;

    public XYZPartCurveTranslate Position;
    public XYZPartCurveRotation Rotation;
    public XYZPartCurve Scale;
    public UVPartCurve UVPosition;

    public ObjectPartAnimable()
    {
    }
}

[Serializable]
public class XYZPartCurve {

    public bool Enabled;

    /// <summary>
    /// Chooses the pass: false writes absolute values from the stored base, true adds onto the
    /// result.
    /// </summary>
    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
    public ObjectPartCurveOffset CurveZ;

}

[Serializable]
public class XYZPartCurveRotation {

    public bool Enabled;
    public bool OrthogonalIsXAxis;
    public bool OrthogonalIsZAxis;
    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
    public ObjectPartCurveOffset CurveZ;

}

[Serializable]
public class XYZPartCurveTranslate {

    public bool Enabled;

    public bool UseLocalAxis;
    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
    public ObjectPartCurveOffset CurveZ;

}

[Serializable]
public class UVPartCurve {
    public bool Enabled;

    public bool Additive;

    public ObjectPartCurveOffset CurveX;
    public ObjectPartCurveOffset CurveY;
}

[Serializable]
public class ObjectPartCurveOffset {
    public AnimationCurve Curve;
    public float Offset;

    /// <summary>
    /// A curve's value is Evaluate(t) * caller amplitude * Amplitude + Offset; for example, curve
    /// 0.5 with amplitudes 2 and 1 and offset 1 gives 2. Curves with fewer than two keys are
    /// skipped.
    /// </summary>
    public float Amplitude = 1.0f;
}
