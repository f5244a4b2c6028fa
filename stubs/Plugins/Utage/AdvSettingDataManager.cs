// Stand-in of Utage's AdvSettingDataManager: the setting sheets the engine boots with (textures and sounds by label).
using UnityEngine;

namespace Utage {
	public class AdvSettingDataManager : ScriptableObject {
		public AdvTextureSetting TextureSetting = new AdvTextureSetting();
		public AdvSoundSetting SoundSetting = new AdvSoundSetting();
	}
}
