namespace dralelor {
	public enum eTreasureBoxType {
		WOOD = 0,
	}
}
