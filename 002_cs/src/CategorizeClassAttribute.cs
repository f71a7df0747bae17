using System;

/// <summary>
/// Editor category of a behavior node class, e.g. "Micro/Generic".
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class CategorizeClassAttribute : Attribute
{
    public string Category;

    public CategorizeClassAttribute(string category)
    {
        Category = category;
    }
}
