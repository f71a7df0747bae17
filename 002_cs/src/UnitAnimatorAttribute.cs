using System;

/// <summary>
/// Names the unit animation a UnitAnimation class plays (the name it passes to its base).
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class UnitAnimatorAttribute : Attribute
{
    public string Name;

    public UnitAnimatorAttribute(string name)
    {
        Name = name;
    }
}
