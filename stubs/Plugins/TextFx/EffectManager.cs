// Stand-in of the TextFx plug-in's EffectManager (animated text mesh): holds its text and text metrics; PlayAnimation
// runs for the animation's length over frames and then calls back. Nothing is drawn.
using System;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
	public float m_character_size = 10f;
	public float m_max_width = 0f;
	// length of the text animation, in seconds
	public float m_animation_length = 1f;

	string m_text = string.Empty;
	bool m_playing = false;
	float m_play_time = 0f;
	Action m_callback = null;

	public string Text
	{
		get { return m_text; }
		set { SetText(value, false); }
	}

	public bool Playing
	{
		get { return m_playing; }
	}

	public void SetText(string new_text, bool force_all_letters_to_update)
	{
		m_text = new_text ?? string.Empty;
	}

	// Width of the widest line, wrapped at m_max_width when it is set.
	public float TotalTextWidth
	{
		get
		{
			float widest = 0f;
			foreach (string line in m_text.Split('\n'))
				widest = Mathf.Max(widest, line.Length * m_character_size);
			if (m_max_width > 0f)
				widest = Mathf.Min(widest, m_max_width);
			return widest;
		}
	}

	public float TotalTextHeight
	{
		get
		{
			int lines = 0;
			foreach (string line in m_text.Split('\n'))
			{
				float width = line.Length * m_character_size;
				lines += (m_max_width > 0f && width > m_max_width) ? Mathf.CeilToInt(width / m_max_width) : 1;
			}
			return lines * m_character_size;
		}
	}

	public void PlayAnimation(Action animation_callback)
	{
		PlayAnimation(0f, animation_callback);
	}

	public void PlayAnimation(float delay = 0f, Action animation_callback = null)
	{
		m_callback = animation_callback;
		m_play_time = -delay;
		m_playing = true;
	}

	void Update()
	{
		if (!m_playing)
			return;

		m_play_time += Time.deltaTime;
		if (m_play_time >= m_animation_length)
		{
			m_playing = false;
			Action callback = m_callback;
			m_callback = null;
			if (callback != null)
				callback();
		}
	}
}
