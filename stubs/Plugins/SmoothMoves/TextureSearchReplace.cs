// Stand-in of SmoothMoves' TextureSearchReplace: which atlas texture a bone swaps for which, with its pivot.
using UnityEngine;

namespace SmoothMoves {
	public class TextureSearchReplace {
		public TextureAtlas searchAtlas;
		public string searchTextureGUID = "";
		public TextureAtlas replaceAtlas;
		public string replaceTextureGUID = "";
		public Vector2 replacePivotOffset;
		public bool replaceUseDefaultPivot;
	}
}
