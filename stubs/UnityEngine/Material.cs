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
		/// <summary>
		/// Starts at 2000 whatever the shader, unlike Unity, where a material without its own queue
		/// reports the shader's queue.
		/// </summary>
		public int renderQueue { get; set; } = 2000;
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		T Get<T>(string name, T fallback) { return m_Props.TryGetValue(name, out object v) && v is T t ? t : fallback; }
		public Color GetColor(string propertyName) { return Get(propertyName, Color.white); }
		public void SetColor(string propertyName, Color color) { m_Props[propertyName] = color; }
		public Texture GetTexture(string propertyName) { return Get<Texture>(propertyName, null); }
		public void SetTexture(string propertyName, Texture texture) { m_Props[propertyName] = texture; }
		public float GetFloat(string propertyName) { return Get(propertyName, 0f); }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }
		public void SetInt(string propertyName, int value) { m_Props[propertyName] = (float)value; }
	}
}
