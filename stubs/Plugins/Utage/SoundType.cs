// Stand-in of Utage's SoundType: the kinds of sound a sound setting names.
namespace Utage {
	public enum SoundType {
		Bgm,
		Se,
		Ambience,
		Voice
	}
}
