namespace dralelor {
	// Protocol enum carried in messages.
	public enum eOSType {
		OS_ANDROID = 0,
		OS_IOS = 1,
	}
}
