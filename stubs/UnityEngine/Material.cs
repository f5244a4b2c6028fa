// Stand-in of Unity's Material: shader, colour, texture and named properties kept; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public class Material : Object {
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { if ((object)source != null) { shader = source.shader; foreach (KeyValuePair<string, object> p in source.m_Props) m_Props[p.Key] = p.Value; name = source.name; renderQueue = source.renderQueue; } }
		public Material(string contents) { }

		internal override Object CloneAsset() { return new Material(this); }

		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		T Get<T>(string name, T fallback) { return m_Props.TryGetValue(name, out object v) && v is T t ? t : fallback; }
		public bool HasProperty(string propertyName) { return true; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public void SetFloat(string propertyName, float value) { m_Props[propertyName] = value; }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetInt(string propertyName, int value) { m_Props[propertyName] = (float)value; }
		public Vector4 GetVector(string propertyName) { return Get(propertyName, Vector4.zero); }
		public void SetVector(string propertyName, Vector4 vector) { m_Props[propertyName] = vector; }
		public Vector2 GetTextureOffset(string propertyName) { return Get(propertyName + "#offset", Vector2.zero); }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_Props[propertyName + "#offset"] = offset; }
		public Vector2 GetTextureScale(string propertyName) { return Get(propertyName + "#scale", Vector2.one); }
		public void SetTextureScale(string propertyName, Vector2 scale) { m_Props[propertyName + "#scale"] = scale; }
		public void CopyPropertiesFromMaterial(Material mat) { if ((object)mat != null) foreach (KeyValuePair<string, object> p in mat.m_Props) m_Props[p.Key] = p.Value; }
	}
}
