// Stand-in of Utage's AdvSoundSettingData: a sound room entry, by its title.
namespace Utage {
	public class AdvSoundSettingData {
		public string Title = "";
	}
}
