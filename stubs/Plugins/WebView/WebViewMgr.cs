// Stand-in of the web view plug-in's WebViewMgr: opening the web page is only logged; nothing is shown.
using UnityEngine;

public class WebViewMgr : MonoBehaviour {
	public string url = string.Empty;

	public void ActiveWebView() {
		Debug.Log("WebViewMgr: web view " + url);
	}
}
