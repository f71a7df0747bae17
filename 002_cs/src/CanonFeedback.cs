/*
 * Draws the aiming feedback between a cannon and its target as three Vectrosity dashed lines, and
 * owns a target marker spawned at the target position. InitializePosition must run before
 * InternalKill, because InternalKill hides the marker through WarningObject. Each DrawLineFeedback
 * call draws a short fading stub at the cannon end, another at the target end, and a long
 * two-layer dashed line between them. The VectorLine objects are built on the first call and only
 * get new points afterwards, so the material and colours are fixed by that first call.
 * InternalKill destroys all four lines and fades the marker out.
 */
using UnityEngine;
using Vectrosity;

public class CanonFeedback
{
    /// <summary>
    /// Passed to each VectorLine only when it is first built, so it must be set before the first
    /// DrawLineFeedback call; changing it later does not reach existing lines.
    /// </summary>
    public Material LineVectorMaterial;

    private GameObject m_canonCoroutine;
    private VectorLine m_warningLine;
    private VectorLine m_warningLineTransparent;
    private VectorLine m_warningLineP;
    private VectorLine m_warningLineE;
    private GameObject m_warningObject;

    public GameObject WarningObject
    {
        get { return m_warningObject; }
    }

    public CanonFeedback()
    {
        m_canonCoroutine = new GameObject();
        m_warningLine = null;
        m_warningLineP = null;
        m_warningLineE = null;
    }

    public void InitializePosition(Vector3 position)
    {
        m_warningObject = GameObjectExtension.Instantiate<GameObject>("TargetTank", position, Quaternion.identity);
        // The marker's sprite starts with its Appear animation; InternalKill later switches it to
        // Disappear.
        m_warningObject.GetComponentInChildren<SpriteAnimable>().DefaultAnimation = "Appear";
        m_warningObject.GetComponentInChildren<SpriteAnimable>().enabled = true;
    }

    private void DrawLineFromWarning(Vector3 from, Vector3 to)
    {
        // This stub covers only the last 7.5% of the segment, from 92.5% of the way along up to
        // the target point itself.
        Vector3[] args = new Vector3[2] { Vector3.Lerp(from, to, 0.925f), Vector3.Lerp(from, to, 1) };
        // 虚线数目
        int pointCount = 0;
        int colorCount = 0;
        int density = 50;
        Vector3[] points = new Vector3[density];
        Color[] colors = new Color[density / 2];
        // The loop starts at i = 1, the target end, and steps back by 0.04 while i stays above
        // 0.15. That gives about 22 dash pairs, so 44 points and 22 colours, which fit the
        // 50-point and 25-colour arrays. Alpha equals i, so dashes fade as they move away from the
        // target.
        for (float i = 1; i > 0.15f; i -= 0.04f)
        {
            points[pointCount++] = Vector3.Lerp(args[0], args[1], i);
            points[pointCount++] = Vector3.Lerp(args[0], args[1], i - 0.04f);
            colors[colorCount++] = new Color(150f, 150f, 150f, i);
        }

        // The line is built only once; later calls just move its points, so the colours from the
        // first call stay.
        if (m_warningLineE == null)
        {
            m_warningLineE = new VectorLine("LineVector", points, colors, LineVectorMaterial, 0.5f);
        }
        else
        {
            m_warningLineE.UpdateMesh(points);
        }
        m_warningLineE.Draw3DFlat(to.y);
    }

    private void DrawLineFromCanon(Vector3 from, Vector3 to)
    {
        // Mirror of the target stub: it spans the first 7.5% of the segment, starting at the
        // cannon.
        Vector3[] args = new Vector3[2] { from, Vector3.Lerp(from, to, 0.075f) };
        // 虚线数目
        int pointCount = 0;
        int colorCount = 0;
        int density = 50;
        Vector3[] points = new Vector3[density];
        Color[] colors = new Color[density / 2];
        // Lerp runs from the stub's far end back toward the cannon, so i = 1 is the cannon point.
        // The 0.05 step gives about 17 pairs (34 points, 17 colours), and the dashes fade as they
        // leave the cannon.
        for (float i = 1; i > 0.15f; i -= 0.05f)
        {
            points[pointCount++] = Vector3.Lerp(args[1], args[0], i);
            points[pointCount++] = Vector3.Lerp(args[1], args[0], i - 0.05f);
            colors[colorCount++] = new Color(150f, 150f, 150f, i);
        }

        if (m_warningLineP == null)
        {
            m_warningLineP = new VectorLine("LineVector", points, colors, LineVectorMaterial, 0.5f);
        }
        else
        {
            m_warningLineP.UpdateMesh(points);
        }
        m_warningLineP.Draw3DFlat(to.y);
    }

    private void DrawLine(Vector3 from, Vector3 to)
    {
        int density = 200;
        Vector3[] dashPoints = new Vector3[density];
        Vector3[] gapPoints = new Vector3[density];
        int dashPointCount = 0;
        int gapPointCount = 0;
        Color color = new Color(150f, 150f, 150f, 0.1f);
        Color[] dashColors = new Color[density / 2];
        int dashColorCount = 0;
        float lineDistance = CalculateDistanceBetweenTwoPoints(to,from);
        float middleOfDistance = lineDistance / 2f;
        float distance1 = lineDistance / 4;
        float distance2 = 0f;
        // Steps of 0.02, with the i > 0 test skipping the first pass, give about 49 dashes: 98
        // points in each array and 49 colours, well under the 200 and 100 slots.
        for (float i = 0; i < 1; i += 0.02f)
        {
            if(i < 1 && i > 0)
            {
                // Alpha stays at 0.3 across the middle half of the line and rises toward both
                // ends. For a 100-unit line, distance1 is 25. A dash at t = 0.9 is 10 from the
                // end, so alpha = 1 - (0.4 - 0.3) = 0.9. A dash at t = 0.03 is 3 from the start,
                // so alpha = 1 - 0.12 + 0.3 = 1.18.
                float tempalpha = 0.3f;
                if (CalculateDistanceBetweenTwoPoints(from,Vector3.Lerp(from,to,i+0.01f)) > distance1 + middleOfDistance)
                {
                    // Lerp(to, from, t) lies t of the way back from the target, so this equals the
                    // dash's distance from the target end.
                    distance2 = CalculateDistanceBetweenTwoPoints(from,Vector3.Lerp(to,from,i+0.01f));
                    tempalpha = 1 - (distance2/distance1 - 0.3f);
                }
                else if(CalculateDistanceBetweenTwoPoints(from,Vector3.Lerp(from,to,i+0.01f)) < distance1)
                {
                    distance2 = CalculateDistanceBetweenTwoPoints(from,Vector3.Lerp(from,to,i+0.01f));
                    tempalpha = 1 - distance2/distance1 + 0.3f;
                }

                dashPoints[dashPointCount++] = Vector3.Lerp(from, to, i + 0.01f);
                dashPoints[dashPointCount++] = Vector3.Lerp(from, to, i + 0.02f);
                dashColors[dashColorCount++] = new Color(150f, 150f, 150f, tempalpha);

                // These points are offset by half a step from dashPoints, so the faint dashes fall in
                // the gaps of the opaque ones.
                gapPoints[gapPointCount++] = Vector3.Lerp(from, to, i);
                gapPoints[gapPointCount++] = Vector3.Lerp(from, to, i + 0.01f);
            }
        }

        // Both layers use LineType.Discrete, so each pair of consecutive points is drawn as a
        // separate segment. The opaque layer gets per-dash colours, while the gap layer uses one
        // faint colour.
        if (m_warningLine == null)
        {
            m_warningLine = new VectorLine("DashedWhiteLine", dashPoints, dashColors, LineVectorMaterial, 0.5f, LineType.Discrete);
        }
        else
        {
            m_warningLine.UpdateMesh(dashPoints);
        }
        m_warningLine.Draw3DFlat(to.y); 
        if (m_warningLineTransparent == null)
        {
            m_warningLineTransparent = new VectorLine("WhiteTransparentDashedLine", gapPoints, color, LineVectorMaterial, 0.5f, LineType.Discrete);
        }
        else
        {
            m_warningLineTransparent.UpdateMesh(gapPoints);
        }
        m_warningLineTransparent.Draw3DFlat(to.y);        
    }
    
    /// <summary>
    /// This measures the full distance over x, y and z.
    /// </summary>
    private float CalculateDistanceBetweenTwoPoints(Vector3 p1,Vector3 p2)
    {
        return Mathf.Sqrt((p2.x - p1.x)*(p2.x - p1.x) + (p2.y-p1.y)*(p2.y- p1.y) + (p2.z-p1.z)*(p2.z-p1.z) );
    }

    public void DrawLineFeedback(Vector3 from, Vector3 to)
    {
        DrawLineFromCanon(from, to);

        DrawLineFromWarning(from, to);

        DrawLine(from, to);
    }

    public void InternalKill()
    {
        // VectorLine.Destroy takes each field by ref and clears it, so a later DrawLineFeedback
        // would build fresh lines.
        VectorLine.Destroy(ref m_warningLine);
        VectorLine.Destroy(ref m_warningLineTransparent);
        VectorLine.Destroy(ref m_warningLineE);
        VectorLine.Destroy(ref m_warningLineP);
        WarningObject.GetComponentInChildren<SpriteAnimable>().PlayAnimation("Disappear");
        // The marker is removed 2 seconds later, while its Disappear animation plays.
        WarningObject.AddComponent<DestroyDelay>();
        WarningObject.GetComponent<DestroyDelay>().TimeToLive_s = 2.0f;
    }
}
