// Stand-in of Utage's Sprite2D: a 2D sprite showing a texture file; it keeps the file and alpha, nothing is drawn.
using UnityEngine;

namespace Utage {
	public class Sprite2D : MonoBehaviour {
		public string TextureFile = "";
		public float PixelsToUnits = 100f;
		public float LocalAlpha = 1f;

		public void SetTextureFile(string path, float pixelsToUnits) {
			TextureFile = path;
			PixelsToUnits = pixelsToUnits;
		}
	}
}
