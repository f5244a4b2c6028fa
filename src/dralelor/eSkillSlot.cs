namespace dralelor {
	public enum eSkillSlot {
	}
}
