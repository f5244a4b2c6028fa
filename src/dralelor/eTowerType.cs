namespace dralelor {
	// Tower types as the protocol names them; the numbers are the game's eTowerType.
	public enum eTowerType {
		ELITE = 2,
		WEEK = 6,
		ELEMENT = 7,
	}
}
