namespace dralelor {
	public enum eDungeonUseItemType {
	}
}
