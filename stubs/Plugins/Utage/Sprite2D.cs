// Stand-in of Utage's Sprite2D: a 2D sprite showing a texture file; it keeps its alpha, nothing is drawn.
using UnityEngine;

namespace Utage {
	public class Sprite2D : MonoBehaviour {
		public float LocalAlpha = 1f;

		public void SetTextureFile(string path, float pixelsToUnits) {
		}
	}
}
