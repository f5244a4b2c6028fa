// Stand-in of Unity's Animator: parameters and the played state name kept; nothing moves.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unlike Unity, Play and CrossFade only record the state name, ignoring layer, time and fade;
	/// triggers stay set.
	/// </summary>
	public sealed class Animator : Behaviour {
		Dictionary<string, object> m_Params = new Dictionary<string, object>();
		internal override Component CloneComponent() {
			Animator a = (Animator)base.CloneComponent();
			a.m_Params = new Dictionary<string, object>(m_Params);
			return a;
		}

		public float speed { get; set; } = 1f;
		public string playing { get; private set; }

		public void Play(string stateName) { playing = stateName; }
		public void Play(string stateName, int layer) { playing = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { playing = stateName; }
		public void CrossFade(string stateName, float transitionDuration) { playing = stateName; }
		public void SetTrigger(string name) { m_Params[name] = true; }
		public void SetBool(string name, bool value) { m_Params[name] = value; }
		public bool GetBool(string name) { return m_Params.TryGetValue(name, out object v) && v is bool b && b; }
		public float GetFloat(string name) { return m_Params.TryGetValue(name, out object v) && v is float f ? f : 0f; }
	}
}
