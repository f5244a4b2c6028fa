// Stand-in of SmoothMoves' AnimationManager: the scene's SmoothMoves host, made by the first BoneAnimation; Exists says it is there.
using UnityEngine;

namespace SmoothMoves {
	public class AnimationManager : MonoBehaviour {
		static AnimationManager s_Instance;

		public static bool Exists { get { return s_Instance != null; } }

		internal static void Ensure() {
			if (s_Instance != null) return;
			GameObject go = new GameObject("AnimationManager");
			DontDestroyOnLoad(go);
			s_Instance = go.AddComponent<AnimationManager>();
		}

		void OnDestroy() {
			if (s_Instance == this) s_Instance = null;
		}
	}
}
