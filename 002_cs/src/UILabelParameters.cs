using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Format arguments for the localised text of the UILabel on the same object.
/// </summary>
public class UILabelParameters : MonoBehaviour
{
    public List<string> Parameters = new List<string>();
}
