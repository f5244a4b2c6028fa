namespace dralelor {
	// Protocol enum carried in messages: the box types the game names (GetBoxNameString) and lays (1 to 3).
	public enum eTreasureBoxType {
		WOOD = 1,
	}
}
