// Stand-in of the Fenvirio SDK's FenvirioCommon.GameLanguage: ISO 639-1 codes of the game's languages, numbered 0 up in order.
namespace FenvirioCommon {
	public enum GameLanguage {
		ko,
		en,
		zh,
		ja,
		ar,
		fr,
		de,
		it,
		pt,
		es
	}
}
