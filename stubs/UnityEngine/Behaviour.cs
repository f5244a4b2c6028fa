// Stand-in of Unity's Behaviour: a component that can be enabled; MonoBehaviours get OnEnable/OnDisable.
namespace UnityEngine {
	public class Behaviour : Component {
		internal bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value) return;
				m_Enabled = value;
				Lifecycle.EnabledChanged(this);
			}
		}
	}
}
