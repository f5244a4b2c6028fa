namespace dralelor {
	public enum eGMGiveType {
	}
}
