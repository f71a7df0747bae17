/*
 * Serializable per-tile data: tint, grid position, atlas index and rectangle, sprite name, and a
 * Y-axis orientation in degrees. The orientation setter keeps m_localRotation in step with it.
 * Build turns the stored name into an atlas index and recomputes the rotation.
 */
using UnityEngine;

[System.Serializable]
public class TileParameter
{
    public Color m_color;
    public Vector2 m_Position;
    public int m_spriteInfoIndex;
    public Vector4 m_Coords;

    [SerializeField]
    private string m_name;
    public bool lockName;

    [SerializeField]
    private int m_orientation;
    public Quaternion m_localRotation;

    public TileParameter()
    {
        m_color = Color.white;
        m_Position = Vector2.zero;
        orientation = 0;
        m_spriteInfoIndex = 0;
    }

    public TileParameter(TileParameter other)
    {
        CopyParameter(other);
    }

    public void Build(exAtlas atlas)
    {
        // TilesManager.Start treats -1 from this lookup as a name missing from the atlas.
        m_spriteInfoIndex = atlas.GetIndexByName(m_name);
        m_localRotation = Quaternion.Euler(new Vector3(0, m_orientation, 0));
    }

    /// <summary>
    /// Only colour, position, index and orientation are copied; m_Coords, the name and lockName are
    /// not.
    /// </summary>
    public void CopyParameter(TileParameter other)
    {
        m_color = other.m_color;
        m_Position = other.m_Position;
        m_spriteInfoIndex = other.m_spriteInfoIndex;
        orientation = other.orientation;
    }

    public int orientation
    {
        get
        {
            return m_orientation;
        }
        set
        {
            m_orientation = value;
            m_localRotation = Quaternion.Euler(new Vector3(0, m_orientation, 0));
        }
    }

    /// <summary>
    /// While lockName is set, the stored name is kept.
    /// </summary>
    public void SetSpriteName(string spriteName)
    {
        if (!lockName)
        {
            m_name = spriteName;
        }
    }

    public string GetName()
    {
        return m_name;
    }
}
