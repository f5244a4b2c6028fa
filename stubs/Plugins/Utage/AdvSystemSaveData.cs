// Stand-in of Utage's AdvSystemSaveData: the system save of the engine: its gallery record.
namespace Utage {
	public class AdvSystemSaveData {
		public AdvGallerySaveData GalleryData = new AdvGallerySaveData();
	}
}
