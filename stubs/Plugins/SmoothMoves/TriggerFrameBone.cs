// Stand-in of SmoothMoves' TriggerFrameBone: a bone's texture at a trigger frame: its original atlas and texture.
namespace SmoothMoves {
	public class TriggerFrameBone {
		public int boneNodeIndex;
		public TextureAtlas originalAtlas;
		public string originalTextureGUID = "";
	}
}
