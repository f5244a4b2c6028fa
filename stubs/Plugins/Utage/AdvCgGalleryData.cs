// Stand-in of Utage's AdvCgGalleryData: a CG gallery entry: its thumbnail and how many of its images are open.
namespace Utage {
	public class AdvCgGalleryData {
		public string ThumbnailPath = "";
		public int NumOpen;
		public int NumTotal;
	}
}
