namespace dralelor {
	public enum eGiantBossPhase {
	}
}
