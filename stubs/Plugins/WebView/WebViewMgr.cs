// Stand-in of the web view plug-in's WebViewMgr: opening the web page is only recorded; nothing is shown.
using UnityEngine;

public class WebViewMgr : MonoBehaviour {
	public string url = string.Empty;

	public bool IsActive { get; private set; }

	public void ActiveWebView() {
		IsActive = true;
		Debug.Log("WebViewMgr: web view " + url);
	}
}
