namespace dralelor {
	public enum ePvPContinueStatus {
		ePvPContinue_None = 0,
		NONE = 1,
		none = 2,
	}
}
