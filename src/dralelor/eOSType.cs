namespace dralelor {
	public enum eOSType {
		OS_ANDROID = 0,
		OS_IOS = 1,
	}
}
