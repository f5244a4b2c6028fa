// Stand-in of the CountryDetection plug-in: it looks the country up over the network, which is not done here, so the code stays empty.
public class CountryDetection {
	private static CountryDetection _instance;

	public static CountryDetection Instance {
		get {
			if (_instance == null) {
				_instance = new CountryDetection();
			}
			return _instance;
		}
	}

	public string countryCode = string.Empty;
}
