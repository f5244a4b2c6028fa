/*
 * A base screen entry carrying a sound clip array; the movie entry adds nothing.
 */
using UnityEngine;

public abstract class BaseScreenInfo : MonoBehaviour
{
	public AudioClip[] m_sound = new AudioClip[5];
}

public class MovieScreenInfo : BaseScreenInfo
{
}
