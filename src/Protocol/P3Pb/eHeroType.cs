namespace P3Pb {
	// Hero types as the protocol numbers them; the same numbers as the game's eHeroType.
	public enum eHeroType {
		Normal = 1,
	}
}
