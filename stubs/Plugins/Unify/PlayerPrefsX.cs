// Stand-in for PlayerPrefsX (ArrayPrefs2): colours and longs kept in PlayerPrefs as invariant text.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetColor(string key, Color color)
	{
		PlayerPrefs.SetString(key, string.Join(";", F(color.r), F(color.g), F(color.b), F(color.a)));
		return true;
	}

	public static Color GetColor(string key) { return GetColor(key, new Color(0f, 0f, 0f, 1f)); }

	public static Color GetColor(string key, Color defaultValue)
	{
		string[] p = PlayerPrefs.GetString(key, "").Split(';');
		float r, g, b, a;
		if (p.Length == 4 && P(p[0], out r) && P(p[1], out g) && P(p[2], out b) && P(p[3], out a)) return new Color(r, g, b, a);
		return defaultValue;
	}

	/// <summary>
	/// The long is kept as one invariant-text entry under the key here, whereas ArrayPrefs2 stores
	/// it as two int entries, key_lowBits and key_highBits, so values saved by one cannot be read
	/// by the other.
	/// </summary>
	public static void SetLong(string key, long value) { PlayerPrefs.SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

	public static long GetLong(string key, long defaultValue)
	{
		long v;
		return long.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
	}

	public static long GetLong(string key) { return GetLong(key, 0L); }

	static string F(float v) { return v.ToString("R", CultureInfo.InvariantCulture); }
	static bool P(string s, out float v) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v); }
}
