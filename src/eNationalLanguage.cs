/// <summary>
/// Korean particles that Util.JOSA picks between by whether the word before ends in a final
/// consonant (은/는, 이/가, 을/를, 과/와, 으로/로).
/// </summary>
public static class eNationalLanguage
{
	public const string KOREAN_JOSA_EUN = "은";
	public const string KOREAN_JOSA_NEUN = "는";
	public const string KOREAN_JOSA_I = "이";
	public const string KOREAN_JOSA_GA = "가";
	public const string KOREAN_JOSA_EUL = "을";
	public const string KOREAN_JOSA_RUL = "를";
	public const string KOREAN_JOSA_GWA = "과";
	public const string KOREAN_JOSA_WA = "와";
	public const string KOREAN_JOSA_EURO = "으로";
	public const string KOREAN_JOSA_RO = "로";
}
