using UnityEngine;

/// <summary>
/// A button's own touch sound: ButtonControl leaves out the default Touch01 when the button has one.
/// </summary>
public class P3ButtonSound : MonoBehaviour
{
	public eP3SoundType soundType;

	void OnClick()
	{
		P3SoundPlayer.Instance.PlaySound(soundType);
	}
}
