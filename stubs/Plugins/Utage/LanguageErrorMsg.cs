// Stand-in of Utage's LanguageErrorMsg: formats an error message with its arguments (no localized texts).
namespace Utage {
	public static class LanguageErrorMsg {
		public static string LocalizeTextFormat(ErrorMsg msg, params object[] args) {
			return msg + " : " + string.Join(" ", args);
		}
	}
}
