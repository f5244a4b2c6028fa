namespace dralelor {
	// Protocol enum carried in messages.
	public enum eUserType {
		USER_GUEST = 0,
	}
}
