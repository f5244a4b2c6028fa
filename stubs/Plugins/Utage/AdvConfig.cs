// Stand-in of Utage's AdvConfig: the player's volume and voice settings of the engine.
namespace Utage {
	public class AdvConfig {
		public float BgmVolume = 1f;
		public float SeVolume = 1f;
		public float VoiceVolume = 1f;
		public VoiceStopType VoiceStopType = VoiceStopType.OnClick;
	}
}
