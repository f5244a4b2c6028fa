// Stand-in of SmoothMoves' BoneData: a bone of the animation data, by name.
namespace SmoothMoves {
	public class BoneData {
		public string boneName = "";
	}
}
