/*
 * Gallery menu whose buttons close this view and open the CG gallery, scene gallery or sound room
 * view, passing this view to Open.
 */
using UnityEngine;
using Utage;

[AddComponentMenu("Utage/Examples/Gallery")]
public class UtageUiGallery : UtageUiView
{
    public UtageUiView cgGallery;
    public UtageUiView sceneGallery;
    public UtageUiView soundRoom;

    void OnTapCgGallery(Utage.Button button)
    {
        Close();
        cgGallery.Open(this);
    }
    void OnTapSceneGallery(Utage.Button button)
    {
        Close();
        sceneGallery.Open(this);
    }
    void OnTapSoundRoom(Utage.Button button)
    {
        Close();
        soundRoom.Open(this);
    }
}
