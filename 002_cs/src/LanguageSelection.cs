using UnityEngine;

/// <summary>
/// Attaching this script to a UIPopupList coupled with a "Localization" game object will automatically
/// update the list with available languages when it's started, as well as set the current value to the
/// currently selected language.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();

		// The list is only rebuilt when languages exist; otherwise the items set in the inspector
		// are kept.
		if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				TextAsset asset = Localization.instance.languages[i];
				
				// Null entries are skipped, so item positions may not line up with the languages
				// array.
				if (asset != null)
				{
					mList.items.Add(asset.name);
				}
			}
			mList.value = Localization.instance.currentLanguage;
		}

		// Added after the initial value is set, so that assignment cannot reach OnChange.
		EventDelegate.Add(mList.onChange, OnChange);
	}

	void OnChange ()
	{
		if (Localization.instance != null)
		{
			Localization.instance.currentLanguage = UIPopupList.current.value;
		}
	}
}
