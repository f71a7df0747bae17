/*
 * Draws a sniper laser's aim as a dashed Vectrosity line plus a dark shadow line, running from a
 * point above the laser's tower toward the aim position. CheckOnScreen creates the lines during
 * Playing or Battle once the aim point is near the screen. After that, RenderUpdate interpolates
 * the aim point every frame and calls CreateLine, which hands off to UpdateLine because the lines
 * now exist. UpdateLine rewrites the segment points, the per-point heights stored in
 * m_laser.heights and the per-segment colors, and Draw3DFlat then uses those heights. Kill
 * releases both lines.
 */
using UnityEngine;
using System.Collections.Generic;
using Vectrosity;

public class SniperLaserRender : UnitRender
{
    private int m_factionsId;
    public SniperLaser m_laser;

    public VectorLine m_line;
    private VectorLine m_lineShadow;

    private List<Color> m_color = new List<Color> (100);
    private List<Color> m_shadowColor = new List<Color> (100);


    /// <summary>
    /// Places the laser's transform at the starting position; the lines are built later.
    /// </summary>
    public SniperLaserRender (SniperLaser laser, Vector3 position, int factionsId)
    {
        m_laser = laser;
        m_laser.transform.position = position;
        m_factionsId = factionsId;
    }
    public void CreateLines ()
    {
        // Used for first creation only; later frames recompute the origin with the per-laser
        // height in RenderUpdate.
        Vector3 newpos = m_laser.TowerPosition + new Vector3 (0, 5f, 0);
        Vector3 end = m_laser.m_position.CurValue;

        Vector3[] vec = new Vector3[]{ newpos,end };

        CreateLine (newpos,end,vec);
    }

    public void CreateLine (Vector3 newpos,Vector3 end, Vector3[] vec)
    {
        if (m_line == null) {
            // Two points per dash segment, one segment per squareSize of range; for example
            // LaserRange 60 and squareSize 2 give 30 segments, 60 points and 30 colors.
            int numPoints = (int)(m_laser.LaserRange / m_laser.squareSize) * 2;
            Vector3[] points = new Vector3[numPoints];
            Color[] colors = new Color[numPoints / 2];
            Vector3 v = (end - newpos).normalized;

            for (int i = 0; i < numPoints; i += 2) {
                if (i < 1 && i > 0) {
                    float high = 0.3f;
                    m_laser.heights [i] = 0.3f;

                    points [i] = newpos + v * i * m_laser.squareSize;
                    points [i + 1] = newpos + v * ((i + 1) * m_laser.squareSize);
                    colors [i / 2] = new Color (150,150,150,high);  
                }
            }

            // LineType.Discrete treats each consecutive pair of points as its own segment, which
            // is what makes the line dashed; both lines are built from the same points and colors.
            m_line = new VectorLine ("DashedWhiteLine", points, colors, m_laser.aim_Mat, 0.5f, LineType.Discrete);
            m_lineShadow = new VectorLine ("DashedWhiteLine", points, colors, m_laser.aim_Mat_Shadow, 0.5f, LineType.Discrete);

        } else {
            UpdateLine (newpos,end);
        }
    }

    void UpdateLine (Vector3 newpos, Vector3 end)
    {
        m_laser.heights.Clear ();
        // Extends the direction to full laser range, so the dashes always cover the whole range;
        // dashes past the aim point are hidden by their color below.
        Vector3 target = (end - newpos).normalized * m_laser.LaserRange + newpos;

        m_color.Clear ();
        m_shadowColor.Clear ();

        for (int i = 0; i < m_line.points3.Length; i += 2) {
            // Segment i starts at i*squareSize and ends at (i+1)*squareSize along the direction,
            // and i steps by 2, so gaps equal dashes; with squareSize 2 the dashes cover 0–2, 4–6,
            // 8–10 and so on.
            m_line.points3 [i] = newpos + (target - newpos).normalized * i * m_laser.squareSize;
            m_line.points3 [i + 1] = newpos + (target - newpos).normalized * ((i + 1) * m_laser.squareSize);
            // Two heights are added per segment, so the list length always matches the point count
            // that Draw3DFlat expects.
            m_laser.heights.Add (m_line.points3 [i].y);
            m_laser.heights.Add (m_line.points3 [i + 1].y);

            float sightRange = (newpos - end).magnitude;
            float Range = sightRange - (newpos - m_line.points3 [i]).magnitude;
            // A negative remainder means this dash starts beyond the aim point, so it is drawn
            // fully transparent.
            if (Range < 0) {
                m_color.Add (new Color (0, 0, 0, 0));
                m_shadowColor.Add (new Color (0, 0, 0, 0));
            } else {
                float oStart = 3;
                float oSpeed = 0.5f;
                // Alpha depends on the dash's distance to the nearer end of the sight line; Lerp
                // clamps, so alpha is 0 within 3 units and 1 from 5 units on (a distance of 4
                // gives (4-3)*0.5 = 0.5).
                float alpha = Mathf.Min ((end - m_line.points3 [i + 1]).magnitude, (newpos - m_line.points3 [i]).magnitude);
                alpha = Mathf.Lerp (0, 1f, (alpha - oStart) * oSpeed);

                // Charging starts once the shot timer passes ShootFrequency minus ShootSafeTime
                // plus the shot delay; the tint then blends toward red instead of white.
                bool isCharing = m_laser.m_curentTimer > m_laser.ShootFrequency-m_laser.ShootSafeTime + m_laser.m_timeDelayShoot;
                Color defColor = isCharing ? Color.red : Color.white;
                // The lock sound plays once per new aim position, because m_lastAim is updated
                // right after it.
                if (isCharing && m_laser.m_lastAim != m_laser.m_position.CurValue)
                {
                    AudioController.Play ("Fight_Veh_Sniper_Target_Locked_Rnd");
                    m_laser.m_lastAim = m_laser.m_position.CurValue;
                }
                float proportion = .35f;
                // Range is the distance left to the aim point, so percent is below 0 (clamped to
                // white) for the first 35% of the sight line and reaches 1 at the aim point; with
                // sightRange 20 a dash 10 units out gives (13-10)/13 ≈ 0.23.
                float percent = (sightRange*(1-proportion)-Range)/ (sightRange * (1-proportion));
                var newColor = Color.Lerp(Color.white, defColor, percent);
                newColor.a = alpha;
                m_color.Add (newColor);

                // The shadow is black at a quarter of the dash's alpha.
                m_shadowColor.Add (new Color (0, 0, 0,alpha/4f));

            }

        }

        // The shadow shares the main line's point array, so both lines draw the same dashes.
        m_lineShadow.points3 = m_line.points3;
        m_line.SetColors (m_color);
        m_lineShadow.SetColors (m_shadowColor);
    }

    /// <summary>
    /// Does nothing if the lines have not been created yet.
    /// </summary>
    public void Kill ()
    {
        if (m_line == null || m_lineShadow == null)
            return;
        m_line.active = false;
        m_lineShadow.active = false;

        // Both lines are passed by reference so that Vectrosity can release them.
        VectorLine.Destroy (ref m_line);
        VectorLine.Destroy (ref m_lineShadow);
    }



    public void CheckOnScreen ()
    {
        if (ClassicGameplay.Instance.State == ClassicGameplay.GameState.Playing || ClassicGameplay.Instance.State == ClassicGameplay.GameState.Battle) {
            if (m_line == null) {

                Vector3 v = Camera.main.WorldToViewportPoint (m_laser.m_position.CurValue);

                // Accepts a margin of 10% beyond each screen edge, so the line is built just
                // before the aim point scrolls into view.
                if (v.x > -0.1f && v.x < 1.1f && v.y < 1.1f && v.y > -0.1f) {
                    CreateLines ();
                }
            } 
        }
    }

    public override void RenderUpdate (float dt)
    {
        base.RenderUpdate (dt);
        // Nothing is drawn until CheckOnScreen has created the line, and nothing after the laser
        // is killed.
        if(m_line==null|| m_laser.m_killed)
            return;
        // Blends the previous and current logic positions by the render interpolation factor for
        // smooth movement between logic ticks.
        Vector3 position = Vector3.Lerp (m_laser.m_position.PreValue, m_laser.m_position.CurValue, BattleRenderManager.InterpolationAlpha);

        m_laser.AimCursor.SetActive (true);
        m_line.active=true;
        m_lineShadow.active = true;
        // Each laser index raises the origin by another 2.5 units, so lasers sharing a tower sit
        // apart vertically; index 2 gives a height of 10.
        Vector3 newpos = m_laser.TowerPosition + new Vector3(0,5f+2.5f*m_laser.LazerIndex,0);
        Vector3[] vec = {newpos,position};

        CreateLine ( vec[0],vec[1],vec);

        // The main line follows the per-point heights, while the shadow is drawn flat at 0.3.
        m_line.Draw3DFlat (m_laser.heights);
        m_lineShadow.Draw3DFlat (0.3f);
        m_laser.transform.position = position;
    }
}
