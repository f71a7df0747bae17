/*
 * Keeps a list of unit animations, advances each one on every render update, and disposes and
 * removes any whose Update returns false. Lookups return the first match by type or by name, or
 * null.
 */
using System.Collections.Generic;

public class UnitRender : BaseBattleRender
{
    public Animable Animable;
    public List<UnitAnimation> Animations = new List<UnitAnimation>();

    public override void RenderUpdate(float dt)
    {
        UpdateAnimations(dt);
    }

    protected void UpdateAnimations(float dt)
    {
        // Walking backwards lets RemoveAt run mid-loop without skipping an element, because only
        // already-visited indices shift.
        for (int i = Animations.Count - 1; i >= 0; i--)
        {
            // A false result from Update marks the animation as finished.
            if (!Animations[i].Update(this, dt))
            {
                Animations[i].Dispose();
                Animations.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Uses an "as" cast, so a subclass or interface implementation of T also matches.
    /// </summary>
    public T GetAnimation<T>() where T : class
    {
        if (Animations == null) return null;
        for (int i = 0; i < Animations.Count; i++)
        {
            UnitAnimation animation = Animations[i];
            T unitAnim = animation as T;

            if (unitAnim != null)
            {
                return animation as T;
            }
        }

        return null;
    }

    public UnitAnimation GetAnimation(string animationName)
    {
        for (int i = 0; i < Animations.Count; i++)
        {
            UnitAnimation animation = Animations[i];
            if (animation.Name == animationName)
            {
                return animation;
            }
        }
        return null;
    }

    /// <summary>
    /// Counts every animation with that exact name, so duplicates add up. Zero means no match.
    /// </summary>
    public int GetAllAnimationsCount(string animationName)
    {
        int count = 0;
        for (int i = 0; i < Animations.Count; i++)
        {
            UnitAnimation animation = Animations[i];
            if (animation.Name == animationName)
            {
                count++;
            }
        }

        return count;
    }

    public virtual void Hide()
    { }

    public virtual void Show()
    { }
}
