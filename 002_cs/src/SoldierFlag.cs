/*
 * Shows the flag renderer only while IsShow is true, as Awake sets it, and ClassicGameplay is
 * Playing. Update rechecks both every frame, so clearing IsShow hides the flag on the next frame.
 */
using UnityEngine;

public class SoldierFlag : MonoBehaviour
{
    public SoldierFlag()
    {

    }

    public bool IsShow
    {
        get;
        set;
    }

    void Awake()
    {
        IsShow = true;
    }

    bool ShouldShowFlag()
    {
        if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing)
        {
            return true;
        }
        return false;
    }

    void Update()
    {
        if (IsShow && ShouldShowFlag())
        {
            renderer.enabled = true;
        }
        else
        {
            renderer.enabled = false;
        }
    }
}
