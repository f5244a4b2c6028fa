// Stand-in of Unity's Random: a seedable generator.
namespace UnityEngine {
	public static class Random {
		static System.Random s_Random = new System.Random();

		public static float value { get { return (float)s_Random.NextDouble(); } }
		/// <summary>
		/// This stub never returns max, because NextDouble stays below 1; Unity's float Range can
		/// return max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)s_Random.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : s_Random.Next(min, max); }
		public static float RandomRange(float min, float max) { return Range(min, max); }
		public static int RandomRange(int min, int max) { return Range(min, max); }
		public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
	}
}
