// Stand-in of NGUI's UIFont: a bitmap font, or a reference to a dynamic font; no glyph data.
using UnityEngine;

public class UIFont : MonoBehaviour {
	Font mDynamicFont;

	public Font dynamicFont {
		get { return mDynamicFont; }
		set { mDynamicFont = value; }
	}
}
