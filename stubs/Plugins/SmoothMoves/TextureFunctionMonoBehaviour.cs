// Stand-in of SmoothMoves' TextureFunctionMonoBehaviour: a component that keeps a list of texture swaps for its bone animation.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves {
	public class TextureFunctionMonoBehaviour : MonoBehaviour {
		public List<TextureSearchReplace> textureSearchReplaceList = new List<TextureSearchReplace>();
	}
}
