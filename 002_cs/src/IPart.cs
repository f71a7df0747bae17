using System.Collections.Generic;

/// <summary>
/// A piece of logic attached to a PartsContainer (life, team, buffs, bullet...).
/// </summary>
public interface IPart
{
    IPartsContainer Container { get; set; }

    void Start();

    void Over();

    void Update(float dt);
}

/// <summary>
/// Holds at most one part of each type and updates them in the order they were added.
/// </summary>
public interface IPartsContainer
{
    IList<IPart> Parts { get; }

    T AddPart<T>() where T : IPart, new();

    void RemovePart(IPart part);

    void RemovePart<T>() where T : class, IPart;

    T GetPart<T>() where T : class, IPart;

    void Update(float dt);
}

/// <summary>
/// An object (unit, bullet) that owns a parts container.
/// </summary>
public interface IPartsContainerHolder
{
    IPartsContainer PartsContainer { get; }
}
