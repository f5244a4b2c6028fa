/*
 * Keeps asset bundle version data as one shared object that is read from and written to JSON with
 * Newtonsoft.Json. The data is format numbers, client and patch versions, a base URL and per-file
 * info keyed by name. The first read of Instance builds default values, then Load replaces them
 * with the contents of P3Version.json if that file exists. GetURLAndVersion answers download
 * lookups from dicFileInfos.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

using Newtonsoft.Json;

public class P3VersionFile
{
	static P3VersionFile instance = null;
	public static P3VersionFile Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new P3VersionFile();
				
				// Instance is already set at this point, so this calls Load on the new default
				// object, and Load then swaps in the deserialized one.
				Instance.Load();
			}
			return instance;
		}
	}

	public int versionFileFormat = 1;	// 버전 파일 체계(마이너 버전 관리)
	public int versionLoadFromCacheOrDownload = 1;	// 번들을 캐쉬에서 로드할지 다운받아서 로드할지를 변경할 수 있음
	public string clientVer = "1";	// 지금 까지 빌드된 버전
	public string patchVer = "1";		// 1로 고정하고 파일의 크기 조절로 패치 관리
	public string baseURL = "http://127.0.0.1" + "/" + Application.platform + "/";
	public Dictionary<string, P3UpdateFileInfo> dicFileInfos = new Dictionary<string, P3UpdateFileInfo>();

	public void Load()	// PC 에서 로드 할때 사용
	{ 
		string jsonData = string.Empty;

		string filePath = Application.dataPath + "/AssetBundles/P3Version.json";

		if (File.Exists(filePath))
		{
			StreamReader sr = File.OpenText(filePath);
			jsonData = sr.ReadToEnd();
			sr.Close ();
		}
		else
			return;

		// Replaces the shared instance rather than filling this object, so references taken before
		// Load keep the old values.
		instance = (P3VersionFile)JsonConvert.DeserializeObject(jsonData, typeof(P3VersionFile));
	}

	public void Load(byte[] bytes)	// 폰에서 로드 할때 사용
	{ 
		string jsonData = string.Empty;

		var memStr = new MemoryStream(bytes);
		StreamReader sr = new StreamReader(memStr);

		jsonData = sr.ReadToEnd();

		Debug.Log(jsonData);

		sr.Close();
		memStr.Close();

		instance = (P3VersionFile)JsonConvert.DeserializeObject(jsonData, typeof(P3VersionFile));
	}

	public void Save()	// Client 에서만 호출
	{ 
		string jsonData = JsonConvert.SerializeObject(Instance);

		string filePath = Application.dataPath + "/AssetBundles/P3Version.json";

		StreamWriter sw;
		FileInfo		fInfo = new FileInfo(filePath);

		if (fInfo.Exists == false)
			sw = fInfo.CreateText();
		else
		{
			fInfo.Delete();
			sw = fInfo.CreateText();
		}
		sw.Write (jsonData);
		sw.Flush ();
		sw.Close ();
	}

	public string GetURL(string fileName)
	{
		return baseURL + "/" + fileName + ".unity3d";
	}

	public void GetURLAndVersion(string fileName, out string url, out int version)
	{
		if (dicFileInfos.ContainsKey(fileName))
		{
			url = baseURL + "/" + fileName + ".unity3d";
			version = dicFileInfos[fileName].ver;
		}
		else
		{
			url = string.Empty;
			// Unknown names give an empty URL and version 0 instead of throwing.
			version = 0;
		}
	}
}
