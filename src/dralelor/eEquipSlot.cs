namespace dralelor {
	// Protocol enum carried in messages.
	public enum eEquipSlot {
		Equipment = 0,
		Equipment2 = 1,
		Equipment3 = 2,
		Equipment4 = 3,
		Equipment5 = 4,
		Equipment6 = 5,
		Equipment7 = 6,
		Equipment8 = 7,
		Equipment9 = 8,
		Equipment10 = 9,
	}
}
