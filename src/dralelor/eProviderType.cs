namespace dralelor {
	// Protocol enum carried in messages.
	public enum eProviderType {
		PROVIDER_P3_GOOGLE_MARKET = 0,
		PROVIDER_APPSTORE = 1,
	}
}
