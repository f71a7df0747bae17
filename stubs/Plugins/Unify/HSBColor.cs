// Stand-in for HSBColor: a hue/saturation/brightness colour (all 0..1) and its conversion to RGB.
using UnityEngine;

[System.Serializable]
public struct HSBColor
{
	public float h;
	public float s;
	public float b;
	public float a;

	public Color ToColor()
	{
		float v = Mathf.Clamp01(b), sat = Mathf.Clamp01(s);
		if (sat <= 0f) return new Color(v, v, v, a);
		float hh = Mathf.Repeat(h, 1f) * 6f;
		int sector = (int)hh;
		float f = hh - sector, p = v * (1f - sat), q = v * (1f - sat * f), t = v * (1f - sat * (1f - f));
		switch (sector)
		{
			case 0: return new Color(v, t, p, a);
			case 1: return new Color(q, v, p, a);
			case 2: return new Color(p, v, t, a);
			case 3: return new Color(p, q, v, a);
			case 4: return new Color(t, p, v, a);
			default: return new Color(v, p, q, a);
		}
	}

	public override string ToString() { return "H:" + h + " S:" + s + " B:" + b; }
}
