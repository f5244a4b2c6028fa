namespace dralelor {
	public enum eBaseTableType {
	}
}
