/*
 * Shows one of the preset textures as the background image and, when a close button is assigned,
 * sends its click to the caller's named method.
 */
using UnityEngine;

public class SystemImageMgr : MonoBehaviour
{
    //---------------------------------------------------------------------------------------------

    public UITexture back_image;
    public GameObject goButtonClose;
    public Texture[] textures;

    //---------------------------------------------------------------------------------------------

    public void Init(int index, GameObject targetObject, string targetFuncClose)
    {
        // index must lie inside textures, or the array access throws.
        back_image.mainTexture = textures[index];
        if (goButtonClose != null)
            goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
    }

    //=============================================================================================
}
