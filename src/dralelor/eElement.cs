namespace dralelor {
	// Protocol enum carried in messages.
	public enum eElement {
	}
}
