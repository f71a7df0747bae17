using UnityEngine;

/// <summary>
/// The player colours. A colour index is a place in the palette; -1 (no colour yet) and other
/// indices outside it give the neutral grey. Index i and i + 4 are opposite colours (0 blue, 4 red).
/// </summary>
public static class ColorTool
{
    private static readonly Color[] s_palette =
    {
        new Color(0.13f, 0.45f, 0.95f), // blue
        new Color(0.2f, 0.8f, 0.25f),   // green
        new Color(0.98f, 0.85f, 0.15f), // yellow
        new Color(0.6f, 0.3f, 0.9f),    // purple
        new Color(0.92f, 0.17f, 0.15f), // red
        new Color(0.95f, 0.45f, 0.8f),  // pink
        new Color(1f, 0.55f, 0.1f),     // orange
        new Color(0.15f, 0.85f, 0.85f), // cyan
    };

    // 3v3: allies 0..2 (blues), enemies 3..5 (reds).
    private static readonly Color[] s_triVTri =
    {
        new Color(0.13f, 0.45f, 0.95f), new Color(0.15f, 0.85f, 0.85f), new Color(0.35f, 0.3f, 0.95f),
        new Color(0.92f, 0.17f, 0.15f), new Color(1f, 0.55f, 0.1f), new Color(0.95f, 0.45f, 0.8f),
    };

    private static readonly Color[] s_triVTriBase = { new Color(0.1f, 0.3f, 0.7f), new Color(0.7f, 0.12f, 0.1f) };

    public static Color NeutralColor { get { return new Color(0.5f, 0.5f, 0.5f); } }

    public static Color GetColorFromIndex(int index)
    {
        return index >= 0 && index < s_palette.Length ? s_palette[index] : NeutralColor;
    }

    /// <summary>
    /// Palette index of the colour, or -1.
    /// </summary>
    public static int GetColorIndex(Color color)
    {
        for (int i = 0; i < s_palette.Length; i++)
        {
            if (s_palette[i] == color)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// The opponent's colour in training and robot fights: the opposite of the player's.
    /// </summary>
    public static Color GetColorForTraining(int playerColorIndex)
    {
        if (playerColorIndex < 0 || playerColorIndex >= s_palette.Length)
            return s_palette[4];
        return s_palette[(playerColorIndex + s_palette.Length / 2) % s_palette.Length];
    }

    public static Color GetRandomColorExceptSelf(int selfIndex)
    {
        int index = Random.Range(0, s_palette.Length - 1);
        if (index >= selfIndex && selfIndex >= 0)
            index++;
        return s_palette[index];
    }

    public static Color GetTriVTriColorByIndex(int index)
    {
        return s_triVTri[index];
    }

    public static Color GetTriVTriBaseColorByIndex(int index)
    {
        return s_triVTriBase[index];
    }

    /// <summary>
    /// Stores the player's own colour as the one the creation map is drawn with.
    /// </summary>
    public static void SetColorForCreationMap()
    {
        PlayerPrefsX.SetColor("PlayerColor", DataCenter.Instance.player.color);
    }
}
