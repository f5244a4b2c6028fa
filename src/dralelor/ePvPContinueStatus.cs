namespace dralelor {
	// Protocol enum carried in messages.
	public enum ePvPContinueStatus {
		ePvPContinue_None = 0,
		NONE = 0,
		none = 0,
	}
}
