namespace dralelor {
	public enum eTowerType {
		ELEMENT = 0,
		ELITE = 1,
		WEEK = 2,
	}
}
