// Stand-in of Unity's Mesh: vertex data kept as arrays.
namespace UnityEngine {
	public sealed class Mesh : Object {
		public Vector3[] vertices { get; set; } = new Vector3[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Color[] colors { get; set; } = new Color[0];
		public Color32[] colors32 { get; set; } = new Color32[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; colors32 = new Color32[0]; triangles = new int[0]; }
		public void RecalculateBounds() { }
		public void RecalculateNormals() { }
	}
}
