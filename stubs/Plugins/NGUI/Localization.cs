// Stand-in for NGUI: Localization, the key to text table of the chosen language ("key = value" lines of a TextAsset).
using System.Collections.Generic;
using UnityEngine;

public class Localization : MonoBehaviour
{
	static Localization mInst;
	public static Localization instance { get { return mInst; } }

	public TextAsset[] languages;
	string mLanguage;
	readonly Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	void Awake()
	{
		if (mInst == null) mInst = this;
		if (string.IsNullOrEmpty(mLanguage) && languages != null && languages.Length > 0 && languages[0] != null) currentLanguage = languages[0].name;
	}

	void OnDestroy() { if (mInst == this) mInst = null; }

	/// Name of the language in use; setting it loads the language asset of that name.
	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value || languages == null) return;
			foreach (TextAsset asset in languages)
			{
				if (asset == null || asset.name != value) continue;
				mLanguage = value;
				mDictionary.Clear();
				foreach (string line in asset.text.Split('\n'))
				{
					int eq = line.IndexOf('=');
					if (eq > 0) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
				}
				return;
			}
		}
	}

	/// The text of the key, or the key itself when the table lacks it.
	public string Get(string key)
	{
		string val;
		return key != null && mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
