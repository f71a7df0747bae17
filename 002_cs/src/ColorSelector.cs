using UnityEngine;

/// <summary>
/// One colour choice of the profile creation; clicking it makes it the player's colour.
/// SelectedColorIndex is -1 until a colour is chosen.
/// </summary>
public class ColorSelector : MonoBehaviour
{
    public static int SelectedColorIndex = -1;

    public int ColorIndex;

    void OnClick()
    {
        SelectedColorIndex = ColorIndex;
        DataCenter.Instance.player.colorIndex = ColorIndex;
    }
}
