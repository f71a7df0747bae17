/*
 * Turns control points into a smooth Catmull-Rom polyline. CatmullRom walks each run of four
 * consecutive points and samples the span between the middle two evenly with PointOnCurve. It then
 * appends the second-to-last input, which is where the final span ends. The first and last inputs
 * only shape the curve's tangents and are never emitted themselves.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatMullRom
{
    public static bool CatmullRom(List<Vector3> inCoordinates, List<Vector3> outCoordinates, int samples)
    {
        // With fewer than four points there is no complete span to sample, so the method reports
        // failure.
        if (inCoordinates.Count < 4)
        {
            outCoordinates = null;
            return false;
        }

        if (outCoordinates == null)
        {
            outCoordinates = new List<Vector3>();
        }

        // All but last
        for (int i = 1; i < inCoordinates.Count - 2; i++)
        {
            // t takes the values 0, 1/samples, and so on, stopping short of 1. For example, 5
            // inputs with samples 4 give spans i=1 and i=2, which is 8 points, plus the closing
            // point for 9 in all.
            for (int j = 0; j < samples; j++)
            {
                outCoordinates.Add(PointOnCurve(
                        inCoordinates[i - 1],
                        inCoordinates[i],
                        inCoordinates[i + 1],
                        inCoordinates[i + 2],
                        (1.0f / samples) * j));
            }
        }

        // Last
        outCoordinates.Add(inCoordinates[inCoordinates.Count - 2]);
        return true;
    }

    public static Vector3 PointOnCurve(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        Vector3 p;
        p = new Vector3();
        // At t = 0 the weights are 0, 1, 0, 0, giving p1; at t = 1 they are 0, 0, 1, 0, giving p2.
        // Adjacent spans therefore join exactly.
        p.x = (p0.x * (((-t + 2) * t - 1) * t) * 0.5f +
                     p1.x * (((3.0f * t - 5) * t) * t + 2) * 0.5f + //due to the fact t^2 is different in four formulas, I didn't calculate this variable in advance
                     p2.x * (((-3 * t + 4) * t + 1) * t) * 0.5f +
                     p3.x * ((t - 1) * t) * t * 0.5f);             // p = .5f * ((h00 * p0) + (h10 * p1) + (h01 * p2) + (h11 * p3))
        p.y = (p0.y * (((-t + 2) * t - 1) * t) * 0.5f +
                  p1.y * (((3 * t - 5) * t) * t + 2) * 0.5f +
                  p2.y * (((-3 * t + 4) * t + 1) * t) * 0.5f +
                  p3.y * ((t - 1) * t) * t * 0.5f);
        p.z = (p0.z * (((-t + 2) * t - 1) * t) * 0.5f +
                  p1.z * (((3 * t - 5) * t) * t + 2) * 0.5f +
                  p2.z * (((-3 * t + 4) * t + 1) * t) * 0.5f +
                  p3.z * ((t - 1) * t) * t * 0.5f);

        return p;
    } //PointOnCurve function
}
