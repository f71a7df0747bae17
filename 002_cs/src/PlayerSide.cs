/// <summary>
/// Side of the PVP map a player starts on.
/// </summary>
public enum PlayerSide
{
    InValide,
    Left,
    Right,
}
