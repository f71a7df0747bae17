using System;
using UnityEngine;

/// <summary>
/// One sprite of a SpriteBatch atlas: its UV rectangle, its trimmed rectangle and the size of the
/// untrimmed original, in pixels.
/// </summary>
[Serializable]
public class SpriteElement
{
    public string Name;
    public Rect UVs;
    public Rect TrimRect;
    public int OriginalWidth;
    public int OriginalHeight;
}
