/*
 * A Unity component that forwards its per-frame Update to the Animable that Animable.AddAnimation
 * assigns right after adding it.
 */
using UnityEngine;

public class AnimableMonoBehavior : MonoBehaviour
{
    public Animable Animable;

    private void Update()
    {
        Animable.Update();
    }
}
