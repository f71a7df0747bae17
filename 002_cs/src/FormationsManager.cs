/*
 * Loads named formation layouts from text resources into a static cache and turns them into lists
 * of ground-plane offsets. Initialize preloads a fixed set of resources, and GetFormation loads
 * any other name the first time it is asked for. Each resource holds a point count on its first
 * line, then the x and y of each point on alternating lines. GetFormation can rotate the offsets
 * toward a movement direction, while QuadFormation builds a square grid without any resource.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class FormationsManager
{
    /// <summary>
    /// Keys are the trimmed, lowercased resource paths; ReadFormation is the only writer, and
    /// GetFormation reads it.
    /// </summary>
    private static readonly Dictionary<string, Formation> s_formations = new Dictionary<string, Formation>();
    
    public static void Initialize()
    {
        Precache();
    }

    private static void Precache()
    {
        UnityEngine.Logger.Log("TIME Start Precache Formations " + UnityEngine.Time.realtimeSinceStartup, LogLevel.DEBUG,Predefine.LOG_FILETER_TIMER);
        
        // Mixed-case paths collapse to one key after lowercasing, and a repeated entry such as
        // rel_rectangle_17x11_s is skipped by the early return in ReadFormation.
        ReadFormation("Release/Rel_Ligne_3");
        ReadFormation("Release/Rel_Ligne_5");
        ReadFormation("Release/Rel_cercle_14_vide");
        ReadFormation("Release/Rel_Triangle_3_vide");
        ReadFormation("Release/Rel_Triangle_7_vide");
        ReadFormation("Release/Rel_Ligne_7");
        ReadFormation("Release/Rel_Ligne_11");
        ReadFormation("Release/Rel_Rectangle_5x9_plein");
        ReadFormation("Release/Rel_ligne_5_D2");
        ReadFormation("Release/Rel_ligne_5_D1");
        ReadFormation("Release/Rel_Rectangle_3x5_vide");
        ReadFormation("Release/Rel_Cercle_8_vide");
        ReadFormation("Release/rel_Rectangle_15x13_vide");
        ReadFormation("release/rel_rectangle_5x3_plein");
        ReadFormation("release/rel_cercle_21_vide");
        ReadFormation("release/rel_rectangle_20x20_vide");
        ReadFormation("release/rel_rectangle_4x9_vide");
        ReadFormation("release/rel_rectangle_4x9_plein");
        ReadFormation("release/rel_triangle_13_plein");
        ReadFormation("release/rel_cercle_35_vide");
        ReadFormation("release/rel_triangle_13_vide");
        ReadFormation("release/rel_triangle_11_plein");
        ReadFormation("release/rel_triangle_9_plein");
        ReadFormation("release/rel_triangle_7_plein");
        ReadFormation("release/Rel_Ligne_7_D1");
        ReadFormation("release/Rel_Ligne_7_D2");
        ReadFormation("release/Rel_rectangle_5x5_vide");
        ReadFormation("release/Rel_rectangle_3x3_vide");
        ReadFormation("release/rel_rectangle_4x4_vide");
        ReadFormation("release/rel_rectangle_20x20_plein");
        ReadFormation("release/rel_cercle_28_vide");
        ReadFormation("release/rel_rectangle_5x5_plein");
        ReadFormation("release/rel_rectangle_7x9_vide");
        ReadFormation("release/rel_rectangle_7x9_plein");
        ReadFormation("release/rel_rectangle_3x3_plein");
        ReadFormation("release/rel_rectangle_3x9_plein");
        ReadFormation("release/rel_rectangle_10x10_vide");
        ReadFormation("release/rel_rectangle_4x5_vide");
        ReadFormation("release/rel_rectangle_17x11_s");
        ReadFormation("release/rel_rectangle_17x11_s");
        ReadFormation("release/rel_cercle_14_plein");
        ReadFormation("release/rel_ligne_15");
        ReadFormation("release/rel_ligne_15_v");
        ReadFormation("release/rel_ligne_15_d1");
        ReadFormation("release/rel_ligne_15_d2");
        ReadFormation("release/rel_ligne_21");
        ReadFormation("release/rel_triangle_11_vide");
        ReadFormation("release/rel_v_6");
        ReadFormation("release/rel_triangle_5_vide");
        ReadFormation("release/rel_v_7");
        ReadFormation("release/Rel_rectangle_17x11_S2");
        
        UnityEngine.Logger.Log("TIME End Precache Formations  " + UnityEngine.Time.realtimeSinceStartup, LogLevel.DEBUG,Predefine.LOG_FILETER_TIMER);
    }

    private static void ReadFormation(string formationName)
    {
        // Only trailing spaces are removed, so "Release/Rel_Ligne_3" and "release/rel_ligne_3"
        // share one cache entry.
        formationName = formationName.TrimEnd(new char[] { ' ' }).ToLower();

        if (s_formations.ContainsKey(formationName))
        {
            return;
        }

        var res = Resources.Load(formationName, typeof(TextAsset)) as TextAsset;

        // Nothing is cached on a missing resource, so each later GetFormation call for that name
        // tries the load again.
        if (res == null)
        {
            Logger.LogError("can't find " + formationName, LogLevel.ERROR);
            return;
        }

        // A trailing '\r' left by CRLF line endings still parses, because the default number
        // styles of int.Parse and float.Parse allow trailing whitespace.
        var file = res.text.Split('\n');

        var formation = new Formation();
        // Example: the text "2\n1\n0\n-1\n0" gives two offsets, (1,0) and (-1,0). A file with
        // fewer than 1 + 2 * count lines throws while parsing.
        var pointCount = int.Parse(file[0]);

        for (int i = 0; i < pointCount; i++)
        {
            Vector2 position;
            // Parsed with the invariant culture, so "0.5" reads the same under a decimal comma
            // locale.
            position.x = float.Parse(file[1 + i*2], CultureInfo.InvariantCulture);
            position.y = float.Parse(file[1 + i * 2 + 1], CultureInfo.InvariantCulture);

            formation.Offsets.Add(position);
        }

        s_formations.Add(formationName, formation);
    }

    //isCalculateDirection: 根据走动方向计算阵群模式。
    public static List<Vector3> GetFormation(string formationName, Vector3 lookAt, bool isCalculateDirection = true)
    {
        formationName = formationName.TrimEnd(new char[] { ' ' }).ToLower();
        
        // A near-zero direction (length under about 0.03) is replaced by (-1,0,-1).
        if (Math.Abs(lookAt.sqrMagnitude) < 0.001f)
        {
            lookAt = new Vector3(-1,0,-1);         
        }

        // Only the horizontal heading matters, so the vertical part is dropped before normalizing.
        lookAt.y = 0;
        lookAt.Normalize();

        var rotRef = Quaternion.LookRotation(lookAt, Vector3.up);

        // For the default direction (-1,0,-1), LookRotation gives a yaw of 225 degrees, and the
        // -225 cancels it. Offsets are therefore stored as seen when facing (-1,0,-1), and other
        // headings turn them by the difference.
        var rot = rotRef * Quaternion.Euler(0, -225f, 0);

        var positions = new List<Vector3>();

        Formation formation = null;

        // A name that was not preloaded is logged as an error and then loaded and cached, so the
        // next call finds it.
        if (!s_formations.ContainsKey(formationName))
        {
            UnityEngine.Logger.Log(formationName + " not precached  " + formationName.GetHashCode(), LogLevel.ERROR);
            ReadFormation(formationName);
        }
        
        if (s_formations.TryGetValue(formationName, out formation))
        {
            foreach (var p in formation.Offsets)
            {
                if (isCalculateDirection)
                {
                    positions.Add(rot * new Vector3(p.x, 0,p.y));
                }
                else
                {
                    // Without direction, the file's x and y become world X and Z unchanged.
                    positions.Add(new Vector3(p.x, 0,p.y));
                }
                
            }

            return positions;
        }

        // An unknown name returns an empty list, never null.
        UnityEngine.Logger.Log(formationName + " doesn't exist", LogLevel.ERROR);

        return positions;
    }

    public static List<Vector3> QuadFormation(int count, float spacing)
    {
        var positions = new List<Vector3>();
        // The largest square that fits is filled first. Example: count 10 and spacing 2 give
        // lineCount 3, a 3x3 grid at -2, 0 and 2 on each axis, and one leftover point at x -2, z
        // 4. With an even lineCount, the grid sits one spacing off center.
        var lineCount = (int)Mathf.Sqrt(count);
        var remainCount = count - lineCount * lineCount;
        
        for (var i = 0; i < lineCount; i ++)
        {
            for (var j = 0; j < lineCount;j++)
            {
                var position = new Vector3(-(lineCount / 2)*spacing + i * spacing, 0,-(lineCount/2)*spacing + j * spacing);
                positions.Add(position);
            }
        }

        // Leftovers form one extra row along X past the last Z row. There can be up to 2 *
        // lineCount of them, so this row can be wider than the grid.
        for (var i = 0; i < remainCount; i ++)
        {
            var position = new Vector3(-(lineCount / 2) * spacing + i * spacing, 0, -(lineCount / 2) * spacing + lineCount * spacing);
            positions.Add(position);
        }

        return positions;
    }
}

/// <summary>
/// Holds one formation's offsets in file order. Each Vector2's x maps to world X and its y to world
/// Z.
/// </summary>
internal class Formation
{
    public List<Vector2> Offsets;

    public Formation()
    {
        Offsets = new List<Vector2>();
    }
}
