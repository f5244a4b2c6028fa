// Stand-in of Utage's AdvSceneGallerySettingData: a scene gallery entry: the scenario label it replays, its title and thumbnail.
namespace Utage {
	public class AdvSceneGallerySettingData {
		public string ScenarioLabel = "";
		public string Title = "";
		public string ThumbnailPath = "";
	}
}
