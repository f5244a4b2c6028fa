namespace dralelor {
	public enum eElement {
	}
}
