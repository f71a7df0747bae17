// Stand-in for NGUI: UILabel, a text widget (keeps its text; printed size is worked out from the text).
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] UIFont mFont;
	[SerializeField] string mText = "";
	[SerializeField] int mMaxLineCount;
	[SerializeField] Color mEffectColor = Color.black;
	string mOriginal = "";
	bool mLocalise = true;

	public UIFont font { get { return mFont; } set { mFont = value; } }
	/// A key of the Localization table given to the label shows as its text (e.g. a label set to a key is read back localised).
	public string text { get { return mText; } set { mText = mLocalise && Localization.instance != null ? Localization.instance.Get(value ?? "") : value ?? ""; } }
	public int maxLineCount { get { return mMaxLineCount; } set { mMaxLineCount = value < 0 ? 0 : value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public override Material material { get { return mFont != null ? mFont.material : mMat; } set { mMat = value; } }

	/// Whether OriginalText is looked up in the Localization table before it is shown.
	public bool LocalisationAvailable { get { return mLocalise; } set { mLocalise = value; } }

	/// The key (or raw text) given to the label; the label shows its localised value.
	public string OriginalText
	{
		get { return mOriginal; }
		set
		{
			mOriginal = value ?? "";
			text = (mLocalise && Localization.instance != null) ? Localization.instance.Get(mOriginal) : mOriginal;
		}
	}

	/// The text as printed: cut to maxLineCount lines when that is set.
	public string processedText
	{
		get
		{
			if (mMaxLineCount <= 0) return mText;
			string[] lines = mText.Split('\n');
			return lines.Length <= mMaxLineCount ? mText : string.Join("\n", lines, 0, mMaxLineCount);
		}
	}

	/// Size of the printed text in font units (one unit per line of height, half a unit per character of width).
	public Vector2 printedSize
	{
		get
		{
			string[] lines = processedText.Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}

	public override void MakePixelPerfect()
	{
		int size = mFont != null ? mFont.size : 16;
		Vector2 s = printedSize;
		width = Mathf.RoundToInt(s.x * size);
		height = Mathf.RoundToInt(s.y * size);
	}
}
