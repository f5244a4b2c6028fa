// Stand-in of SmoothMoves' TextureAtlas: the names and GUIDs of an atlas's textures; no image is held.
using System.Collections.Generic;
using UnityEngine;

namespace SmoothMoves {
	public class TextureAtlas : ScriptableObject {
		public Material material;
		public List<string> textureNames = new List<string>();
		public List<string> textureGUIDs = new List<string>();

		public string GetTextureGUIDFromName(string textureName) {
			int i = textureNames.IndexOf(textureName);
			return i >= 0 && i < textureGUIDs.Count ? textureGUIDs[i] : "";
		}

		public string GetNameFromTextureGUID(string textureGUID) {
			int i = textureGUIDs.IndexOf(textureGUID);
			return i >= 0 && i < textureNames.Count ? textureNames[i] : "";
		}
	}
}
