// Stand-in of NGUI's Localization (as the game extended it): a key -> text table of the chosen language, read from the
// "Localization" CSV text asset (header "KEY,<language>,..."); a key with no text is returned as it is.
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	public delegate byte[] LoadFunction(string path);

	/// <summary>Reads a text asset's bytes; Resources when not set.</summary>
	public static LoadFunction loadFunction;

	/// <summary>The last key looked up (the game picks the matching voice clip by it).</summary>
	public static string mLastKey;

	static Dictionary<string, string> mDictionary = new Dictionary<string, string>();
	static string mLanguage;

	/// <summary>The language whose column is used; setting it reloads the table.</summary>
	public static string language {
		get { return mLanguage; }
		set {
			mLanguage = value;
			LoadDictionary(value);
		}
	}

	/// <summary>The game's loader: the text asset of that name from Resources.</summary>
	public static byte[] CustomLoadFunction(string path) {
		TextAsset asset = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		return asset != null ? asset.bytes : null;
	}

	/// <summary>Loads the table of the language chosen in the settings; again only when forced or when that language is not loaded.</summary>
	public static void LoadLocalizationPatch(bool force) {
		string lang = SystemSettingMgr.language.ToString();
		if (force || mLanguage != lang) language = lang;
	}

	static void LoadDictionary(string lang) {
		mDictionary.Clear();
		byte[] bytes = loadFunction != null ? loadFunction("Localization") : CustomLoadFunction("Localization");
		if (bytes == null || string.IsNullOrEmpty(lang)) return;
		ByteReader reader = new ByteReader(bytes);
		List<string> header = reader.ReadCSV();
		if (header == null) return;
		int column = header.IndexOf(lang);
		if (column < 1) return;
		for (List<string> row = reader.ReadCSV(); row != null; row = reader.ReadCSV()) {
			if (row.Count <= column || string.IsNullOrEmpty(row[0]) || string.IsNullOrEmpty(row[column])) continue;
			mDictionary[row[0]] = row[column];
		}
	}

	/// <summary>The text of the key in the current language, or the key itself.</summary>
	public static string Get(string key) {
		mLastKey = key;
		if (string.IsNullOrEmpty(key)) return key;
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}
}
