// Stand-in of Unity's Shader: a name; Find always gives one.
namespace UnityEngine {
	public sealed class Shader : Object {
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
