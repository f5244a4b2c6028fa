/*
 * Shows an element rate and highlights one element by enlarging its sprite to 1.2 and moving the
 * selection marker onto it.
 */
using UnityEngine;

public class UIElementVSMgr : MonoBehaviour
{
    public UILabel labelElementPercent;

    public UISprite spriteElementSelected;
    public UISprite[] aSpriteElements = new UISprite[7];

    public void Init(eElement elementType, int iElementRate)
    {
        labelElementPercent.text = iElementRate.ToString();

        // Index 0 is never scaled; elementType must be a valid index into aSpriteElements.
        for (int i = 1; i < aSpriteElements.Length; i++)
        {
            if (i == (int)elementType)
            {
                aSpriteElements[i].transform.localScale = new Vector3(1.2f, 1.2f, 1.0f);
            }
            else
            {
                aSpriteElements[i].transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }

        spriteElementSelected.transform.localPosition = aSpriteElements[(int)elementType].transform.localPosition;
    }
}
