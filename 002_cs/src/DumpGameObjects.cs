/*
 * Logs a text dump of the whole scene hierarchy as soon as it is constructed: each root object is
 * walked depth first, and each object's name, components and their public and non-public instance
 * properties are written with one more space of indent per level. The shared builder is logged and
 * emptied after each object, so each log entry covers one object.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public class DumpGameObjects
{
    private readonly StringWriter m_stringWriter;
    /// <summary>
    /// Indent width in spaces; raised around components and children and lowered again after them.
    /// </summary>
    private int m_shift;

    public DumpGameObjects()
    {
        m_stringWriter = new StringWriter();
        m_shift = 0;
        foreach (GameObject obj in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
        {
            // Only roots start a walk, since Traverse already reaches every child.
            if (obj.transform.parent == null)
            {
                Traverse(obj);
            }
        }
        UnityEngine.Logger.Log(m_stringWriter.ToString(), LogLevel.Info, "NONE");
    }

    void Traverse(GameObject obj)
    {
        Dump(obj);
        m_shift++;
        foreach (Transform t in obj.transform)
        {
            Traverse(t.gameObject);
        }
        m_shift--;
    }

    void DumpComponentProperty(Component cp, PropertyInfo propertyInfo)
    {
        m_stringWriter.GetStringBuilder().Append(' ', m_shift);
        m_stringWriter.GetStringBuilder().Append(propertyInfo.PropertyType + " " + propertyInfo.Name);
        try
        {
            m_stringWriter.GetStringBuilder().Append(" = " + propertyInfo.GetValue(cp, null) + "\n");
        }
        catch (Exception)
        {
            try
            {
                // A property whose plain read throws is retried as an indexer with one null
                // argument; a second failure writes its message instead of stopping the dump.
                m_stringWriter.GetStringBuilder().Append("[0] = " + propertyInfo.GetValue(cp, new object[1]) + "\n");
            }
            catch (Exception ex)
            {
                m_stringWriter.GetStringBuilder().Append("Boom : " + ex.Message + "\n");
            }
        }
    }

    void DumpComponent(Component cp)
    {
        m_stringWriter.GetStringBuilder().Append(' ', m_shift);
        Type type = cp.GetType();
        m_stringWriter.GetStringBuilder().AppendLine(type + " " + cp.name);
        PropertyInfo[] propertyInfos = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic |
                                                          BindingFlags.Instance);
        foreach (PropertyInfo propertyInfo in propertyInfos)
        {
            DumpComponentProperty(cp, propertyInfo);
        }
    }

    void Dump(GameObject obj)
    {
        m_stringWriter.GetStringBuilder().Append(' ', m_shift);
        m_stringWriter.GetStringBuilder().AppendLine(obj.name);
        m_shift++;
        Component[] components = obj.GetComponents<Component>();
        foreach (Component cp in components)
        {
            DumpComponent(cp);
        }
        m_shift--;
        UnityEngine.Logger.Log(m_stringWriter.GetStringBuilder().ToString(), LogLevel.Info, "NONE");
        m_stringWriter.GetStringBuilder().Length = 0;
    }
}
