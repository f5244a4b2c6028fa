using UnityEngine;

/// <summary>
/// A skill background colour trigger: the animation it belongs to and the colour.
/// </summary>
public class SkillBgColorInfo
{
	public string _aniName;
	public Color color;
}
