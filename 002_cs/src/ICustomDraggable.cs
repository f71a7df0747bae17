/// <summary>
/// An item of a custom scroll list (alpha fades with its place in the panel).
/// </summary>
public interface ICustomDraggable
{
}
