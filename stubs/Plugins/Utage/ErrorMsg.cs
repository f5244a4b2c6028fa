// Stand-in of Utage's ErrorMsg: the library's error messages the files name.
namespace Utage {
	public enum ErrorMsg {
		FileRead,
		FileWrite
	}
}
