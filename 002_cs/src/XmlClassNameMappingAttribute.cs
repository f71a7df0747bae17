using System;

/// <summary>
/// Name under which a behavior node class is written in the XML scripts.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class XmlClassNameMappingAttribute : Attribute
{
    public string ClassName;

    public XmlClassNameMappingAttribute(string className)
    {
        ClassName = className;
    }
}
