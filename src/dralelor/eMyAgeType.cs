namespace dralelor {
	// Protocol enum carried in messages.
	public enum eMyAgeType {
		None = 0,
		Under19 = 1,
		Age19 = 2,
		Age20 = 3,
	}
}
