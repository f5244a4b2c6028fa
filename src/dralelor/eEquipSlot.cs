namespace dralelor {
	// Protocol enum carried in messages.
	public enum eEquipSlot {
		Equipment = 1,
		Equipment2 = 2,
		Equipment3 = 3,
		Equipment4 = 4,
		Equipment5 = 5,
		Equipment6 = 6,
		Equipment7 = 7,
		Equipment8 = 8,
		Equipment9 = 9,
		Equipment10 = 10,
	}
}
