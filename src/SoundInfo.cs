/// <summary>
/// A sound trigger: the sound's name, its kind and the element it plays for.
/// </summary>
public class SoundInfo
{
	public string _soundName;
	public eP3SoundType _soundType;
	public eElement _element;
}
