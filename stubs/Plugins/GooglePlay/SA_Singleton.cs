// Stand-in of Stan's Assets' SA_Singleton: one component of T on its own game object, made on first use and kept across scenes.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	private static T _instance = null;
	private static bool _isDestroyed = false;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = Object.FindObjectOfType<T>();
				if (_instance == null) {
					GameObject go = new GameObject(typeof(T).Name);
					_instance = go.AddComponent<T>();
					DontDestroyOnLoad(go);
				}
				_isDestroyed = false;
			}
			return _instance;
		}
	}

	// True once the instance has been destroyed, so unsubscribing need not make a new one.
	public static bool IsDestroyed {
		get { return _isDestroyed; }
	}

	protected virtual void OnDestroy() {
		if (_instance == this) {
			_instance = null;
		}
		_isDestroyed = true;
	}
}
