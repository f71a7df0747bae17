// Stand-in for NGUI: UIInput, a text field (keeps its text, cut to maxChars), with the callbacks that typing into it runs (onChange).
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public int maxChars;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	string mText = "";

	public string text
	{
		get { return mText; }
		set
		{
			mText = value ?? "";
			if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
			if (label != null) label.text = mText;
		}
	}
}
