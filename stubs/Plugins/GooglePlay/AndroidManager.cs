// Stand-in of the publisher's Android bridge AndroidManager: no device behind it, so no country, Fenvirio user 0 and no saved agreement.
using UnityEngine;

public class AndroidManager {
	private static AndroidManager _instance;

	public static AndroidManager GetInstance() {
		if (_instance == null) {
			_instance = new AndroidManager();
		}
		return _instance;
	}

	public string GetCountryCode() {
		return string.Empty;
	}

	public string GetFenvirioUserNo() {
		return "0";
	}

	public void ClearFenvirioAgreementKey() {
		Debug.Log("AndroidManager: Fenvirio agreement key cleared");
	}
}
