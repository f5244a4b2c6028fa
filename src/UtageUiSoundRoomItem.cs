/*
 * Fills one sound room list cell with the track's title.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/Examples/SoundRoomItem")]
public class UtageUiSoundRoomItem : MonoBehaviour
{
    public TextArea2D title;
    public void Init(AdvSoundSettingData data, int index)
    {
        title.text = data.Title;
    }
}
