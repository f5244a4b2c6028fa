// Stand-in of Unity's Camera: view settings kept; points map through a plain orthographic view; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float orthographicSize { get; set; } = 1f;
		public float depth { get; set; }
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		// The scene's enabled camera tagged MainCamera; scenes are not written here, so when there is none a root
		// "Main Camera" placeholder stands for the one a Unity scene starts with.
		public static Camera main {
			get {
				foreach (Object o in Lifecycle.FindObjects(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
				}
				GameObject go = new GameObject("Main Camera") { m_Placeholder = true };
				go.tag = "MainCamera";
				return go.AddComponent<Camera>();
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras {
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in Lifecycle.FindObjects(typeof(Camera))) if (((Camera)o).enabled) list.Add((Camera)o);
				return list.ToArray();
			}
		}

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width * 0.5f, local.y / UnitsPerPixel + Screen.height * 0.5f, local.z);
		}
		public void Render() { }
	}
}
