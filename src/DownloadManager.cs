using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Downloads asset bundles by name (one WWW each) and keeps them for the session: P3BundleMgr
/// starts a bundle, polls GetWWW / GetError / ProgressOfBundles and then takes WWW.assetBundle.
/// </summary>
public class DownloadManager : MonoBehaviour
{
	static DownloadManager _instance = null;

	public static DownloadManager Instance
	{
		get
		{
			if (_instance == null)
			{
				GameObject go = new GameObject("_DownloadManager");
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<DownloadManager>();
			}
			return _instance;
		}
	}

	Dictionary<string, WWW> _dicLoading = new Dictionary<string, WWW>();		// 받는 중
	Dictionary<string, WWW> _dicLoaded = new Dictionary<string, WWW>();		// 받기 끝남
	Dictionary<string, string> _dicErrors = new Dictionary<string, string>();

	/// <summary>
	/// Starts the download of bundleName unless it is already loading or loaded.
	/// </summary>
	public void StartDownload(string bundleName)
	{
		if (_dicLoading.ContainsKey(bundleName) || _dicLoaded.ContainsKey(bundleName))
			return;

		_dicErrors.Remove(bundleName);

		string url = GetBundleURL(bundleName);
		int iVersion = GetBundleVersion(bundleName);
		Debug.Log(string.Format("DownloadManager.StartDownload : {0} (ver {1})", url, iVersion));
		_dicLoading.Add(bundleName, WWW.LoadFromCacheOrDownload(url, iVersion));
	}

	/// <summary>
	/// The bundle on the patch server (P3VersionFile.baseURL).
	/// </summary>
	public static string GetBundleURL(string bundleName)
	{
		return P3VersionFile.Instance.baseURL + bundleName;
	}

	static int GetBundleVersion(string bundleName)
	{
		P3UpdateFileInfo info = null;
		if (P3VersionFile.Instance.dicFileInfos.TryGetValue(bundleName, out info) && info != null)
			return info.ver;
		return 1;
	}

	/// <summary>
	/// The finished download of bundleName; null while it is still loading (or never started).
	/// </summary>
	public WWW GetWWW(string bundleName)
	{
		WWW www = null;
		_dicLoaded.TryGetValue(bundleName, out www);
		return www;
	}

	/// <summary>
	/// The error of a failed download, null otherwise.
	/// </summary>
	public string GetError(string bundleName)
	{
		string error = null;
		_dicErrors.TryGetValue(bundleName, out error);
		return error;
	}

	/// <summary>
	/// Progress of the bundles together, 0~1 (a bundle not started counts 0, a finished one 1).
	/// </summary>
	public float ProgressOfBundles(string[] bundleNames)
	{
		if (bundleNames == null || bundleNames.Length == 0)
			return 0f;

		float fTotal = 0f;
		for (int i = 0; i < bundleNames.Length; ++i)
		{
			WWW www = null;
			if (_dicLoaded.ContainsKey(bundleNames[i]))
				fTotal += 1f;
			else if (_dicLoading.TryGetValue(bundleNames[i], out www))
				fTotal += www.progress;
		}
		return fTotal / bundleNames.Length;
	}

	void Update()
	{
		if (_dicLoading.Count == 0)
			return;

		List<string> listDone = new List<string>();
		foreach (KeyValuePair<string, WWW> pair in _dicLoading)
		{
			if (pair.Value.isDone)
				listDone.Add(pair.Key);
		}

		foreach (string bundleName in listDone)
		{
			WWW www = _dicLoading[bundleName];
			_dicLoading.Remove(bundleName);

			if (string.IsNullOrEmpty(www.error) == false)
			{
				Debug.LogError(string.Format("@@@ DownloadManager. {0} : {1}", bundleName, www.error));
				_dicErrors[bundleName] = www.error;
				www.Dispose();
				continue;
			}
			_dicLoaded[bundleName] = www;
		}
	}
}
