/*
 * Holds serializable logger settings in an asset: a global output flag, a show-all-categories
 * flag, and a list of named categories, each with its own on/off flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoggerHolder : ScriptableObject
{
    public LoggerSettingsData   Content;
}

[Serializable]
public class LoggerSettingsData
{
    public bool LogEnabled          = true;
    public bool AllCategoriesShown = true;

    public List<ActivableCategory> BooleanCategories;
}

[Serializable]
public class ActivableCategory
{
    public string CategoryName;
    public bool   Enabled;

    public ActivableCategory(string category, bool enable)
    {
        CategoryName    = category;
        Enabled         = enable;
    }
}
