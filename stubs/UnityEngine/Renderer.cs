// Stand-in of Unity's Renderer: material and visibility kept as state; nothing is drawn.
namespace UnityEngine {
	public class Renderer : Component {
		Material m_Material;
		Material[] m_Materials;

		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>
		/// This stub always gives a zero-size box at the transform's position; Unity's bounds
		/// enclose the drawn geometry.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Material material {
			get { if ((object)m_Material == null) m_Material = new Material(Shader.Find("Diffuse")) { name = name }; return m_Material; }
			set { m_Material = value; }
		}
		public Material[] materials {
			get { if (m_Materials == null) m_Materials = new Material[] { material }; return m_Materials; }
			set { m_Materials = value; if (value != null && value.Length > 0) m_Material = value[0]; }
		}
		public Material[] sharedMaterials { get { return materials; } set { materials = value; } }
	}
}
