/*
 * Shows pairs of colors on soldier materials and displays two perceptual distances for each pair,
 * so each pair can be judged against a threshold. Start gives every child of the Soldiers and
 * SoldiersHit objects the same main texture with different masks, then builds the color list.
 * ChangeColorList stores two entries per soldier group in m_colorList and m_textureList. OnGUI
 * reads those entries back in pairs, draws swatches, computes a YUV-space distance and a Lab-based
 * distance, and colors the labels by threshold. The static distanceModifier is shared state:
 * CompareRGB raises it for dark pairs, and OnGUI divides both distances by it and then resets it
 * to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using ColorMine.ColorSpaces;
using ColorMine.ColorSpaces.Conversions;

public class ColorDistanceComparer : MonoBehaviour 
{
    public Texture2D textureCompare;
    public Texture2D maskCompare;
    public Texture2D HitmaskCompare;
    GameObject soldiers;
    /// <summary>
    /// Limit for the Lch distance in OnGUI; a pair below it fails the Lch test and its label turns
    /// red, unless the YUV margin outweighs the shortfall.
    /// </summary>
    static float thresholdLCH = 25;
    
    /// <summary>
    /// Limit for the YUV distance; OnGUI multiplies margins from this limit by 100 so they can be
    /// weighed against Lch margins in rattrapage.
    /// </summary>
    static float thresholdYUV = 0.3f;
    /// <summary>
    /// Both colors must have an RGB vector length below this for CompareRGB to switch
    /// distanceModifier to darkColorModifier; for example, (0.2, 0.2, 0.2) has a length of about
    /// 0.35 and qualifies.
    /// </summary>
    static float darkColorThreshold = 0.5f;
    static float darkColorModifier = 4;
    /// <summary>
    /// Shared divisor for the current pair's distances: CompareRGB may set it to 4, and OnGUI
    /// resets it to 1 after using it, so dark-pair scaling does not carry into the next pair.
    /// </summary>
    static float distanceModifier = 1;
    /// <summary>
    /// Parallel lists: indices 2i and 2i+1 hold the two colors of soldier group i, and
    /// m_textureList holds a 1x1 swatch texture at the same index.
    /// </summary>
    List<Color> m_colorList = new List<Color>();
    List<Texture2D> m_textureList = new List<Texture2D>();
    public Color myColor = Color.blue;
    public Color theirColor = Color.red;
    /// <summary>
    /// Number of soldier groups; group 0 uses myColor and theirColor, and groups 1 to colorCount-1
    /// get random colors, giving 2*colorCount list entries.
    /// </summary>
    public int colorCount = 10;
	// Use this for initialization
	void Start () 
    {
        // GameObject.Find returns null when no object has this name, so the scene must already
        // contain Soldiers and SoldiersHit when Start runs.
        soldiers = GameObject.Find("Soldiers");
        foreach (Transform o in soldiers.transform)
        {
            o.renderer.material.SetTexture("_MainTex", textureCompare);
            o.renderer.material.SetTexture("_MaskTex", maskCompare);
        }

        GameObject SoldiersHit;
        SoldiersHit = GameObject.Find("SoldiersHit");
        foreach (Transform o in SoldiersHit.transform)
        {
            o.renderer.material.SetTexture("_MainTex", textureCompare);
            // Hit soldiers share the main texture but use the separate hit mask.
            o.renderer.material.SetTexture("_MaskTex", HitmaskCompare);
        }
        // Fills the lists that OnGUI indexes on every GUI pass.
        ChangeColorList();
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// A true flag selects CompareLch and a false flag selects CompareLAB; OnGUI passes true.
    /// </summary>
    public static float Compare(Color color1, Color color2, bool YUV)
    {
        if (!YUV)
        {
            return CompareLAB(color1,color2);
        }
        else
        {
            return CompareLch(color1, color2);
        }
    }

    /// <summary>
    /// Converts both colors to vectors, marks dark pairs by raising the shared distanceModifier,
    /// optionally maps both vectors to YUV, and returns the Euclidean length of their difference.
    /// The modifier stays raised for the caller to divide by and reset.
    /// </summary>
    public static float CompareRGB(Color color1, Color color2, bool YUV)
    {
        Vector3 v1 = new Vector3(color1.r, color1.g, color1.b);
        Vector3 v2 = new Vector3(color2.r, color2.g, color2.b);
        // Checked on raw RGB before any YUV conversion, and both colors must be dark.
        if (v1.magnitude < darkColorThreshold && v2.magnitude < darkColorThreshold)
        {
            distanceModifier = darkColorModifier;
        }
        if (YUV)
        {
            v1 = rgbToYuv(v1);
            v2 = rgbToYuv(v2);
        }
        float distance = 0;
        for (int i = 0; i < 3; ++i)
        {
            distance += Mathf.Pow(v1[i] - v2[i], 2);
        }
        // Example with YUV true: pure red and pure green map to about (0.299, -0.147, 0.615) and
        // (0.587, -0.289, -0.515), which are about 1.17 apart.
        return (v1 - v2).magnitude;
    }

    /// <summary>
    /// Scales Unity's 0-1 channels to 0-255 for ColorMine's Rgb, converts both colors to Lab, and
    /// returns the plain Euclidean distance over L, A and B.
    /// </summary>
    public static float CompareLAB(Color color1, Color color2)
    {
        Rgb rgb = new Rgb();
        rgb.R = color1.r * 255;
        rgb.G = color1.g * 255;
        rgb.B = color1.b * 255;

        Lab lab1 = new Lab();
        LabConverter.ToColorSpace(rgb, lab1);
        Rgb rgb2 = new Rgb();
        rgb2.R = color2.r * 255;
        rgb2.G = color2.g * 255;
        rgb2.B = color2.b * 255;
        Lab lab2 = new Lab();
        LabConverter.ToColorSpace(rgb2, lab2);
        float deltaL = (float)(lab1.L - lab2.L);
        float deltaA = (float)(lab1.A - lab2.A);
        float deltaB = (float)(lab1.B - lab2.B);
        return Mathf.Sqrt(deltaL * deltaL + deltaA * deltaA + deltaB * deltaB);
    }

    /// <summary>
    /// Uses the same Lab conversion as CompareLAB, then splits the a/b difference into a chroma
    /// part and a hue part and weights both by the first color's chroma, so swapping the arguments
    /// can change the result. For two grays the chroma is 0, both weights are 1, and the result is
    /// just the L difference.
    /// </summary>
    public static float CompareLch(Color color1, Color color2)
    {
        Rgb rgb = new Rgb();
        rgb.R = color1.r * 255;
        rgb.G = color1.g * 255;
        rgb.B = color1.b * 255;

        Lab lab1 = new Lab();
        LabConverter.ToColorSpace(rgb, lab1);
        Rgb rgb2 = new Rgb();
        rgb2.R = color2.r * 255;
        rgb2.G = color2.g * 255;
        rgb2.B = color2.b * 255;
        Lab lab2 = new Lab();
        LabConverter.ToColorSpace(rgb2, lab2);
        float c1 = Mathf.Sqrt((float)(lab1.A * lab1.A + lab1.B * lab1.B));
        float c2 = Mathf.Sqrt((float)(lab2.A * lab2.A + lab2.B * lab2.B));
        float deltaL = (float)(lab1.L - lab2.L);
        float deltaA = (float)(lab1.A - lab2.A);
        float deltaB = (float)(lab1.B - lab2.B);
        float deltaC = c1 - c2;
        float deltaH = 0;

        // Rounding can make this slightly negative; without the guard, Mathf.Sqrt would return NaN
        // and spoil the result.
        if (deltaA * deltaA + deltaB * deltaB - deltaC * deltaC > 0)
        {
            deltaH = Mathf.Sqrt(deltaA * deltaA + deltaB * deltaB - deltaC * deltaC);
        }
        // The weights grow with the first color's chroma: c1 = 50 gives SC = 3.25 and SH = 1.75,
        // which shrinks chroma and hue differences for saturated colors.
        float SC = 1 + 0.045f * c1;
        float SH = 1 + 0.015f * c1;
        return Mathf.Sqrt(deltaL * deltaL + deltaC * deltaC / (SC * SC) + deltaH * deltaH / (SH * SH));

    }

    /// <summary>
    /// Matrix transform to YUV; the Y weights sum to 1, so white (1, 1, 1) gives Y = 1 with U and V
    /// near 0.
    /// </summary>
    public static Vector3 rgbToYuv(Vector3 v)
    {
        float y = 0.299f * v.x + 0.587f * v.y + 0.114f * v.z;
        float u = -0.14713f * v.x - 0.28886f * v.y + 0.436f * v.z;
        float w = 0.615f * v.x - 0.51498f * v.y - 0.10001f * v.z;
        return new Vector3(y, u, w);
    }

    /// <summary>
    /// Returns false when ColorTool.GetColorIndex gives both colors the same index, and true
    /// otherwise.
    /// </summary>
    public static bool IsColorDistanceValid(Color c1, Color c2)
    {
        if(ColorTool.GetColorIndex(c1)==ColorTool.GetColorIndex(c2))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Overwrites list slots 0 and 1 with the slider colors and reapplies them to group 0; on the
    /// first call the lists are empty, so AddColor appends instead.
    /// </summary>
    void ChangePrimarColor()
    {
        AddColor(myColor, 0);
        AddColor(theirColor, 1);
        SetSoldierColor(0, myColor, theirColor);
    }
    public void ChangeColorList()
    {
        m_colorList.Clear();
        m_textureList.Clear();
        ChangePrimarColor();
        // Starts at 1 because group 0 was just filled with the primary colors.
        for (int i = 1; i < colorCount; ++i)
        {
            Color color1 = new Color(Random.value, Random.value, Random.value, 1);
            Color color2 = new Color(Random.value, Random.value, Random.value, 1);
            AddColor(color1);
            AddColor(color2);
            SetSoldierColor(i, color1,color2);
        }
    }
    void AddColor(Color c1, int index = -1)
    {
        // 1x1 swatch for DrawTexture in OnGUI; the final true makes it a linear texture, and Apply
        // uploads the pixel.
        Texture2D t1 = new Texture2D(1, 1, TextureFormat.ARGB32, false, true);
        t1.SetPixel(0, 0, c1);
        t1.Apply();
        // An index of -1 or one past the end appends; an existing index is replaced in both lists
        // together so the lists stay aligned.
        if (index == -1 || m_colorList.Count <= index)
        {
            m_colorList.Add(c1);
            m_textureList.Add(t1);
        }
        else
        {
            m_colorList[index] = c1;
            m_textureList[index] = t1;
        }
    }
    public void SetSoldierColor(int i, Color c1, Color c2)
    {
        // Group i owns three objects named s(3i+1), s(3i+2) and s(3i+3); for example, group 2 uses
        // s7, s8 and s9.
        GameObject player1 = GameObject.Find("s" + (3 * i + 1));
        GameObject player2 = GameObject.Find("s" + (3 * i + 1 + 1));
        GameObject hit = GameObject.Find("s" + (3 * i + 2 + 1));

        player1.renderer.material.SetColor("_MyColor", c1);
        player1.renderer.material.SetColor("_TheirColor", c2);
        // The second soldier gets the pair swapped, while the hit object matches the first
        // soldier.
        player2.renderer.material.SetColor("_MyColor", c2);
        player2.renderer.material.SetColor("_TheirColor", c1);
        hit.renderer.material.SetColor("_MyColor", c1);
        hit.renderer.material.SetColor("_TheirColor", c2);
    }

    /// <summary>
    /// True when the margin by which one metric passes exceeds the margin by which the other fails.
    /// </summary>
    static bool rattrapage(float pointReserve, float pointToReach)
    {
        return pointReserve > pointToReach;
    }

    public void OnGUI()
    {
        // The layout is anchored 50 pixels left of screen center, with the change-color button at
        // the bottom edge.
        float startX = Screen.width / 2f - 50;
        GUI.backgroundColor = Color.white;
        if (GUI.Button(new Rect(startX + 200, Screen.height - 40, 100, 40), "change color"))
            ChangeColorList();
        float startY = 0.4f;
        // Row i is drawn at y = (0.4 + i) * 52, so row 0 sits at 20.8 and row 1 at 72.8.
        for (int i = 0; i < colorCount; ++i)
        {
            
                Color color1 = m_colorList[2*i] ;
                Color color2 = m_colorList[2*i+1] ;
                GUI.DrawTexture(new Rect(startX+100, startY*52, 40, 40), m_textureList[2*i]);
                GUI.DrawTexture(new Rect(startX + 150, startY*52, 40, 40), m_textureList[2*i+1]);
					
                // CompareRGB runs first, so a dark pair has already set distanceModifier to 4
                // before either division, and both distances share that divisor.
                float distanceJuge = CompareRGB(color1, color2, true) / distanceModifier;
                float distanceLch = Compare(color1, color2, true) / distanceModifier;
                // Reset before the next pair, because CompareRGB only raises the modifier and
                // never lowers it.
                distanceModifier = 1;
                // Red marks a distance under its threshold and green one above it; blue marks a
                // split verdict where the passing metric's margin (YUV scaled by 100) beats the
                // failing one's margin.
                if (distanceLch < thresholdLCH)
                {
                    if (distanceJuge < thresholdYUV)
                    {
                        GUI.color = Color.red;
                        GUI.TextField(new Rect(startX, startY * 52, 100, 20), "yuv = " + string.Format("{0,2:F}", distanceJuge));
                    }
                    else
                    {
                        GUI.color = Color.green;
                        GUI.TextField(new Rect(startX, startY * 52, 100, 20), "yuv = " + string.Format("{0,2:F}", distanceJuge));
                        // Example: yuv 0.4 and lch 20 give (0.1) * 100 = 10 against 25 - 20 = 5,
                        // so the lch label turns blue.
                        if (rattrapage((distanceJuge - thresholdYUV) * 100, thresholdLCH - distanceLch))
                        {
                            GUI.color = Color.blue;
                        }
                        else
                        {
                            GUI.color = Color.red;
                        }
                    }
                    GUI.TextField(new Rect(startX, startY * 52+20, 100, 20), "lch =" + string.Format("{0,2:F}", distanceLch));
                }
                else
                {
                    if (distanceJuge < thresholdYUV)
                    {
                        // Example: lch 40 and yuv 0.25 give 15 against 5, so the yuv label turns
                        // blue.
                        if (rattrapage(distanceLch - thresholdLCH, (thresholdYUV - distanceJuge) * 100))
                            GUI.color = Color.blue;
                        else
                            GUI.color = Color.red;
                        GUI.TextField(new Rect(startX, startY * 52, 100, 20), "yuv = " + string.Format("{0,2:F}", distanceJuge));
                    }
                    else
                    {
                        GUI.color = Color.green;
                        GUI.TextField(new Rect(startX, startY * 52, 100, 20), "yuv = " + string.Format("{0,2:F}", distanceJuge));
                    }
                    GUI.color = Color.green;
                    GUI.TextField(new Rect(startX, startY * 52+20, 100, 20), "lch =" + string.Format("{0,2:F}", distanceLch));
                }
					
                GUI.color = Color.white;

                // The sliders start from the current primary colors and return the values the user
                // drags them to.
                float r1 = GUI.HorizontalSlider(new Rect(startX + 200, 40, 100, 20), myColor.r, 0.0f, 1.0f);
                float g1 = GUI.HorizontalSlider(new Rect(startX + 200, 60, 100, 20), myColor.g, 0.0f, 1.0f);
                float b1 = GUI.HorizontalSlider(new Rect(startX + 200, 80, 100, 20), myColor.b, 0.0f, 1.0f);

                float r2 = GUI.HorizontalSlider(new Rect(startX + 200, 120, 100, 20),theirColor.r, 0.0f, 1.0f);
                float g2 = GUI.HorizontalSlider(new Rect(startX + 200, 140, 100, 20), theirColor.g, 0.0f, 1.0f);
                float b2 = GUI.HorizontalSlider(new Rect(startX + 200, 160, 100, 20), theirColor.b, 0.0f, 1.0f);
                // The primaries are rebuilt only when a slider moved, so frames without changes
                // create no new swatch textures.
                if (r1 != myColor.r || g1 != myColor.g || b1 != myColor.b || r2 != theirColor.r || g2 != theirColor.g || b2 != theirColor.b)
                {
                    myColor = new Color(r1, g1, b1, 1);
                    theirColor = new Color(r2, g2, b2, 1);
                    ChangePrimarColor();
                }
					
                startY = startY + 1;
        }
    }

}
