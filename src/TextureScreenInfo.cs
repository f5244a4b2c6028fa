/*
 * A screen entry holding a texture and its timing values in seconds.
 */
using UnityEngine;

public class TextureScreenInfo : BaseScreenInfo
{
	public Texture2D m_texture;
	public float m_fadeInTime = 1;
	public float m_OnScreenTime = 1;
	public float m_fadeOutTime = 1;
}
