// Stand-in of SmoothMoves' Sprite: a quad showing one texture of an atlas in a colour; it keeps atlas, texture name and colour, nothing is drawn.
using UnityEngine;

namespace SmoothMoves {
	[RequireComponent(typeof(MeshRenderer))]
	public class Sprite : MonoBehaviour {
		public TextureAtlas atlas;
		public string textureName = "";
		public Color color = Color.white;

		public void SetAtlas(TextureAtlas newAtlas) { atlas = newAtlas; }
		public void SetTextureName(string newTextureName) { textureName = newTextureName; }
		public void SetColor(Color newColor) { color = newColor; }
	}
}
