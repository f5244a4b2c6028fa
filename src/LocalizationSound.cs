using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Voice clip names by localization key, as Localization keeps texts: read from the
/// "LocalizationSound" CSV text asset (header "KEY,<language>,..."), in the language of the settings.
/// A key with no clip gives null, so no voice is played.
/// </summary>
public static class LocalizationSound
{
	public delegate byte[] LoadFunction(string path);

	public static LoadFunction loadFunction;

	static Dictionary<string, string> mDictionary;
	static string mLanguage;

	public static byte[] CustomLoadFunction(string path)
	{
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		return asset != null ? asset.bytes : null;
	}

	public static string Get(string key)
	{
		string lang = SystemSettingMgr.language.ToString();
		if (mDictionary == null || mLanguage != lang)
		{
			Load(lang);
		}

		string val;
		if (key != null && mDictionary.TryGetValue(key, out val))
		{
			return val;
		}
		return null;
	}

	static void Load(string lang)
	{
		mLanguage = lang;
		mDictionary = new Dictionary<string, string>();

		byte[] bytes = (loadFunction != null) ? loadFunction("LocalizationSound") : CustomLoadFunction("LocalizationSound");
		if (bytes == null)
		{
			return;
		}

		ByteReader reader = new ByteReader(bytes);
		List<string> header = reader.ReadCSV();
		int column = (header != null) ? header.IndexOf(lang) : -1;
		if (column < 1)
		{
			return;
		}

		for (List<string> row = reader.ReadCSV(); row != null; row = reader.ReadCSV())
		{
			if (row.Count > column && string.IsNullOrEmpty(row[0]) == false && string.IsNullOrEmpty(row[column]) == false)
			{
				mDictionary[row[0]] = row[column];
			}
		}
	}
}
