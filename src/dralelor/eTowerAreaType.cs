namespace dralelor {
	public enum eTowerAreaType {
	}
}
