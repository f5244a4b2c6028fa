// Stand-in of NGUI's UILabel: holds its text, font and style; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget {
	public enum Effect {
		None,
		Shadow,
		Outline,
		Outline8,
	}

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	UIFont mFont;
	Font mTrueTypeFont;

	public string text {
		get { return mText; }
		set {
			if (value == null) value = "";
			// The label grows to hold its lines (a line is fontSize high), as NGUI's resize-height labels do.
			if (mText != value) { mText = value; height = Mathf.Max(height, value.Split('\n').Length * mFontSize); MarkAsChanged(); }
		}
	}

	/// <summary>The text as it would be printed; no font is laid out here, so it is the text itself.</summary>
	public string processedText { get { return mText; } }

	public int fontSize {
		get { return mFontSize; }
		set { mFontSize = Mathf.Clamp(value, 0, 256); MarkAsChanged(); }
	}

	public Effect effectStyle {
		get { return mEffectStyle; }
		set { mEffectStyle = value; MarkAsChanged(); }
	}

	public Vector2 effectDistance {
		get { return mEffectDistance; }
		set { mEffectDistance = value; MarkAsChanged(); }
	}

	public NGUIText.Alignment alignment {
		get { return mAlignment; }
		set { mAlignment = value; MarkAsChanged(); }
	}

	public UIFont bitmapFont {
		get { return mFont; }
		set { mFont = value; if (value != null) mTrueTypeFont = null; MarkAsChanged(); }
	}

	public Font trueTypeFont {
		get { return mTrueTypeFont != null ? mTrueTypeFont : (mFont != null ? mFont.dynamicFont : null); }
		set { mTrueTypeFont = value; if (value != null) mFont = null; MarkAsChanged(); }
	}

	public override string ToString() { return mText; }
}
