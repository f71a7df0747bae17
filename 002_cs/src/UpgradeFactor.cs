/*
 * Splits a factor string on underscores into a type text, an id and a value; null or empty input
 * leaves the default values.
 */
using UnityEngine;
using System;

public class UpgradeFactor
{
    public const string Type_P = "P";
    public const string Type_A = "A";
    public const string Type_B = "B";

    public string type;
    public int id;
    public int value;

    public UpgradeFactor(string factor)
    {
        if (!string.IsNullOrEmpty(factor))
        {
            string[] parts = factor.Split('_');
            type = parts[0];
            id = int.Parse(parts[1]);
            value = int.Parse(parts[2]);
        }
    }
}
