  /*
   * Keeps a list of timed animations for one object and advances them each frame. The static
   * AddAnimation finds or creates the holder, either on a Unit or on a GameObject's
   * AnimableMonoBehavior, and that component's Update drives Update here.
   */
  using System.Collections.Generic;
using UnityEngine;

public class Animable
{
    public GameObject GameObject;

    private readonly List<AnimationBase> m_animations = new List<AnimationBase>();

    /// <summary>
    /// obj must be a Unit or a GameObject. A Unit keeps its holder in its own field; a GameObject
    /// gets one through a component that is added when missing.
    /// </summary>
    public static void AddAnimation(object obj, AnimationBase animation)
    {
        var go = obj as GameObject;
        var unit = obj as Unit;

        Animable animable;
        if (unit != null)
        {
            if (unit.Animable == null)
            {
                unit.Animable = new Animable();
            }

            animable = unit.Animable;
        }
        else
        {
            var animableMonoBehavior = go.GetComponent<AnimableMonoBehavior>();
            if (animableMonoBehavior == null)
            {
                animableMonoBehavior = go.AddComponent<AnimableMonoBehavior>();
            }

            if (animableMonoBehavior.Animable == null)
            {
                animableMonoBehavior.Animable = new Animable();
            }

            animable = animableMonoBehavior.Animable;
            // The GameObject is stored only on this branch, so animations that touch
            // animable.GameObject rely on it being set here.
            animable.GameObject = go;
        }

        animable.AddAnimation(animation);
    }

    public void AddAnimation(AnimationBase animation)
    {
        m_animations.Add(animation);
    }

    public void Update()
    {
        // Walks the list backwards so that RemoveAt does not shift entries not yet visited.
        for (int i = m_animations.Count - 1; i >= 0; i--)
        {
            AnimationBase anim = m_animations[i];
            // An animation waits until CurrentTimer reaches StartTimer, which at 60 fps with
            // StartTimer 0.5 is about 30 frames, and it is dropped the first time Update returns
            // false.
            if (anim.CurrentTimer >= anim.StartTimer && !m_animations[i].Update(this))
            {
                m_animations.RemoveAt(i);
            }

            anim.CurrentTimer += Time.deltaTime;
        }
    }

    public void Clear()
    {
        m_animations.Clear();
    }
}
