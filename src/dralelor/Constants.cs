namespace dralelor {
	// Protocol constants: ELEMENT_COUNT counts the element slots, index 0 (no element) included.
	public static class Constants {
		public const int ELEMENT_COUNT = 7;
	}
}
