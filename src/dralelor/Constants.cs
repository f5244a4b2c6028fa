namespace dralelor {
	public static class Constants {
		public const int ELEMENT_COUNT = 7;
	}
}
