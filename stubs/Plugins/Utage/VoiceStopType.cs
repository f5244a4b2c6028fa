// Stand-in of Utage's VoiceStopType: when a playing voice is stopped.
namespace Utage {
	public enum VoiceStopType {
		OnClick,
		OnNextVoice,
		NoStop
	}
}
