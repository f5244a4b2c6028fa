// Stand-in of NGUI's UIAtlas: holds the material its sprites would be drawn with; no sprite data.
using UnityEngine;

public class UIAtlas : MonoBehaviour {
	[SerializeField] Material material = new Material(Shader.Find("Unlit/Transparent Colored"));

	public Material spriteMaterial {
		get { return material; }
		set { material = value; }
	}
}
