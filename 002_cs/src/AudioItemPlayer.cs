/*
 * Plays the AudioItem sound once, either for the single UI event chosen in trigger or at start,
 * and only while the component is enabled.
 */
using UnityEngine;

public class AudioItemPlayer : MonoBehaviour
{
    public string AudioItem;
    public enum Trigger
    {
        OnStart,
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease
    }
    public Trigger trigger = Trigger.OnClick;

    // Use this for initialization
    void Start()
    {
        if (enabled && trigger == Trigger.OnStart)
        {
            AudioController.Play(AudioItem);
        }
    }

    void OnHover(bool isOver)
    {
        // Unity still delivers event messages to disabled components, so this enabled check is
        // what silences the player.
        if (enabled)
        {
            // isOver is true on entering and false on leaving, which lets one handler serve both
            // hover triggers.
            if ((isOver && trigger == Trigger.OnMouseOver) ||
                (!isOver && trigger == Trigger.OnMouseOut))
            {
                AudioController.Play(AudioItem);
            }
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if ((isPressed && trigger == Trigger.OnPress) ||
                (!isPressed && trigger == Trigger.OnRelease))
            {
                AudioController.Play(AudioItem);
            }
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            AudioController.Play(AudioItem);
        }
    }
}
