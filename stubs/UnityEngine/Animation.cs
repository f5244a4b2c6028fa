// Stand-in of Unity's legacy Animation: clips by name and their play state; a clip stops after its length; nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public sealed class Animation : Behaviour, IEnumerable {
		List<AnimationState> m_States = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }

		internal override Component CloneComponent() {
			Animation a = (Animation)base.CloneComponent();
			a.m_States = new List<AnimationState>();
			foreach (AnimationState st in m_States) a.m_States.Add(new AnimationState { name = st.name, clip = st.clip, wrapMode = st.wrapMode, speed = st.speed, layer = st.layer });
			return a;
		}

		public AnimationState this[string name] { get { return State(name, true); } }

		AnimationState State(string name, bool create) {
			foreach (AnimationState s in m_States) if (s.name == name) return s;
			if (!create) return null;
			AnimationClip c = (object)clip != null && clip.name == name ? clip : new AnimationClip { name = name };
			AnimationState st = new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode };
			m_States.Add(st);
			return st;
		}

		public bool isPlaying { get { foreach (AnimationState s in m_States) if (s.Running) return true; return false; } }
		public bool IsPlaying(string name) { AnimationState s = State(name, false); return s != null && s.Running; }
		public int GetClipCount() { return m_States.Count; }
		public AnimationClip GetClip(string name) { AnimationState s = State(name, false); return s == null ? null : s.clip; }

		public bool Play() { return (object)clip != null && Play(clip.name); }
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		/// <summary>
		/// Unlike Unity, which returns false for a name with no clip added, this stub makes a state
		/// for any name, and Play returns true.
		/// </summary>
		public bool Play(string animation, PlayMode mode) {
			foreach (AnimationState o in m_States) o.m_Playing = false;
			AnimationState s = State(animation, true);
			s.m_Playing = true;
			s.m_StartTime = Time.time;
			return true;
		}
		/// <summary>
		/// PlayQueued and CrossFade start the clip at once, with no queue or blend, unlike Unity.
		/// </summary>
		public AnimationState PlayQueued(string animation) { return PlayQueued(animation, QueueMode.CompleteOthers); }
		public AnimationState PlayQueued(string animation, QueueMode queue) { Play(animation); return State(animation, true); }
		public AnimationState PlayQueued(string animation, QueueMode queue, PlayMode mode) { return PlayQueued(animation, queue); }
		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public void Stop() { foreach (AnimationState s in m_States) s.m_Playing = false; }
		public void Stop(string name) { AnimationState s = State(name, false); if (s != null) s.m_Playing = false; }
		public void Rewind() { foreach (AnimationState s in m_States) s.m_StartTime = Time.time; }
		public void Rewind(string name) { AnimationState s = State(name, false); if (s != null) s.m_StartTime = Time.time; }
		public void Sample() { }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }
	}
}
