namespace dralelor {
	public enum eUserType {
		USER_GUEST = 0,
	}
}
