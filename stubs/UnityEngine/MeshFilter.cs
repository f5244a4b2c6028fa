// Stand-in of Unity's MeshFilter: holds its mesh.
namespace UnityEngine {
	public sealed class MeshFilter : Component {
		Mesh m_Mesh;
		public Mesh mesh { get { if ((object)m_Mesh == null) m_Mesh = new Mesh(); return m_Mesh; } set { m_Mesh = value; } }
		public Mesh sharedMesh { get { return mesh; } set { m_Mesh = value; } }
	}
}
