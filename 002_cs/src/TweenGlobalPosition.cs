/*
 * Animates an object's world position between two points. Begin takes the object's current world
 * position as the start, so calling it mid-move continues from where the object is.
 */
using UnityEngine;

/// <summary>
/// Tweens the world position of an object (TweenPosition moves the local one).
/// </summary>
public class TweenGlobalPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position { get { return transform.position; } set { transform.position = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

    public static TweenGlobalPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenGlobalPosition comp = UITweener.Begin<TweenGlobalPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        // A zero or negative duration jumps to the end value at once and turns the tween off.
        if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
        return comp;
    }
}
