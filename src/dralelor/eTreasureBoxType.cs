namespace dralelor {
	// Protocol enum carried in messages.
	public enum eTreasureBoxType {
		WOOD = 0,
	}
}
