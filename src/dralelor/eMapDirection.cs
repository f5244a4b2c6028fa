namespace dralelor {
	// Protocol enum carried in messages.
	public enum eMapDirection {
		W = 0,
		N = 1,
		E = 2,
		S = 3,
		Normal = 4,
		TopToBottom = 5,
		LeftToRight = 6,
		LRTB = 7,
	}
}
