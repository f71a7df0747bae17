/// <summary>
/// Mouse button index for Input.GetMouseButton*.
/// </summary>
public enum MouseButton
{
    MBTN_LEFT = 0,
}
