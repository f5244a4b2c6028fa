/*
 * Holds two teleport particle-system references with no behaviour of its own.
 */
using UnityEngine;

public class NaviManager : MonoBehaviour {
	public ParticleSystem TeleportStart;
	public ParticleSystem TeleportEnd;
}
