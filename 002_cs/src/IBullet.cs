/// <summary>
/// A bullet that a PartBullet reports to: it flies until it destroys itself.
/// </summary>
public interface IBullet
{
    bool IsWorking();

    void DestroySelf();
}
