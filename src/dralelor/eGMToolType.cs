namespace dralelor {
	public enum eGMToolType {
	}
}
