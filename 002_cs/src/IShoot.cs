/// <summary>
/// One of the boss's attack patterns; Update returns true once the attack animation is finished.
/// </summary>
public interface IShoot
{
    string Name { get; }

    Unit ShootTarget { set; }

    void Initialize(Unit unit, BossMonoBehavior bossMonoBehavior);

    bool Update(float dt);
}

/// <summary>
/// A component of the boss prefab that provides an attack pattern.
/// </summary>
public interface IShootBehavior
{
    IShoot GetHandler();
}
