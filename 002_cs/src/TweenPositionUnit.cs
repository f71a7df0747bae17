using UnityEngine;

/// <summary>
/// A menu part that slides in with the TweenPosition on its object; its horizontal travel is
/// stretched by the screen aspect relative to 16:9, so it starts and ends at the screen edges.
/// </summary>
public class TweenPositionUnit : MonoBehaviour
{
    public void setScreenRatio(float ratio)
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        tween.from = new Vector3(tween.from.x * ratio, tween.from.y, tween.from.z);
        tween.to = new Vector3(tween.to.x * ratio, tween.to.y, tween.to.z);
    }
}
