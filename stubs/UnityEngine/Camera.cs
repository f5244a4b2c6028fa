// Stand-in of Unity's Camera: view settings kept; points map through a plain orthographic view; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 1f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public Color backgroundColor { get; set; } = Color.black;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
		public Rect pixelRect { get { return new Rect(0f, 0f, Screen.width, Screen.height); } set { } }
		public float pixelWidth { get { return Screen.width; } }
		public float pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)Screen.width / Screen.height; } set { } }
		public RenderTexture targetTexture { get; set; }

		// The scene's enabled camera tagged MainCamera; scenes are not written here, so when there is none a root
		// "Main Camera" placeholder stands for the one a Unity scene starts with.
		public static Camera main {
			get {
				foreach (Object o in Lifecycle.FindObjects(typeof(Camera))) {
					Camera c = (Camera)o;
					if (c.enabled && c.gameObject.CompareTag("MainCamera")) return c;
				}
				GameObject go = new GameObject("Main Camera");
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
		public static int allCamerasCount { get { return allCameras.Length; } }

		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3(local.x / UnitsPerPixel + Screen.width * 0.5f, local.y / UnitsPerPixel + Screen.height * 0.5f, local.z);
		}
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			return transform.TransformPoint(new Vector3((position.x - Screen.width * 0.5f) * UnitsPerPixel, (position.y - Screen.height * 0.5f) * UnitsPerPixel, position.z));
		}
		public Vector3 WorldToViewportPoint(Vector3 position) {
			Vector3 s = WorldToScreenPoint(position);
			return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 position) { return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z)); }
		public Vector3 ScreenToViewportPoint(Vector3 position) { return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z); }
		public Vector3 ViewportToScreenPoint(Vector3 position) { return new Vector3(position.x * Screen.width, position.y * Screen.height, position.z); }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(ScreenToWorldPoint(position), transform.forward); }
		public void Render() { }
	}
}
