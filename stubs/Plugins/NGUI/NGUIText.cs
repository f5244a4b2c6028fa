// Stand-in of NGUI's NGUIText: only its text alignment enum; no text is laid out.
public static class NGUIText {
	public enum Alignment {
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}
}
