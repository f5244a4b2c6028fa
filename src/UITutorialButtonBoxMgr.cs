/*
 * Shows a modal tutorial box with a title, text and up to three buttons. Init fills it, wires or
 * hides each button and scales it up. Close scales it down and deactivates it in CloseComplete
 * when the tween ends.
 */
using UnityEngine;

public class UITutorialButtonBoxMgr : MonoBehaviour
{
    public UILabel labelTitle;
    public GameObject goTextBox;
    public UILabel labelText;
    public GameObject goButtons;
    public UIButton buttonOk;
    public UIButton buttonCancel;
    public UIButton buttonClose;
    
    /// <summary>
    /// A null delegate hides its button. A non-null one replaces the button's previous listeners
    /// and is marked oneShot, so it runs at most once per Init.
    /// </summary>
    public void Init(string strTitle, string strMessage, EventDelegate edOk, EventDelegate edCancel, EventDelegate edClose)
    {
        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }
        // Reset to the centre at z -50 on every call, the same depth the text box uses.
        this.transform.localPosition = new Vector3(0f, 0f, -50f);
        
        labelTitle.text = strTitle;
        labelText.text = strMessage;
        
        if (edOk != null)
        {
            if (buttonOk.gameObject.activeSelf == false)
            {
                buttonOk.gameObject.SetActive(true);
            }
            edOk.oneShot = true;
            buttonOk.onClick.Clear();
            buttonOk.onClick.Add(edOk);
        }
        else
        {
            if (buttonOk.gameObject.activeSelf == true)
            {
                buttonOk.gameObject.SetActive(false);
            }
        }
        
        if (edCancel != null)
        {
            if (buttonCancel.gameObject.activeSelf == false)
            {
                buttonCancel.gameObject.SetActive(true);
            }
            edCancel.oneShot = true;
            buttonCancel.onClick.Clear();
            buttonCancel.onClick.Add(edCancel);
        }
        else
        {
            if (buttonCancel.gameObject.activeSelf == true)
            {
                buttonCancel.gameObject.SetActive(false);
            }
        }
        
        if (edClose != null)
        {
            if (buttonClose.gameObject.activeSelf == false)
            {
                buttonClose.gameObject.SetActive(true);
            }
            edClose.oneShot = true;
            buttonClose.onClick.Clear();
            buttonClose.onClick.Add(edClose);
        }
        else
        {
            if (buttonClose.gameObject.activeSelf == true)
            {
                buttonClose.gameObject.SetActive(false);
            }
        }
        
        // Starts from zero scale and stops any running tween first, including a Close whose
        // oncomplete would otherwise deactivate the box. It then grows to full size in 0.25 s
        // regardless of time scale.
        this.gameObject.transform.localScale = Vector3.zero;
        iTween.Stop(this.gameObject);
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
    }
    
    /// <summary>
    /// The box stays active during the 0.25 s shrink; CloseComplete deactivates it afterwards.
    /// </summary>
    public void Close()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeInBack, "oncomplete", "CloseComplete", "oncompletetarget", this.gameObject));
    }
    
    void CloseComplete()
    {
        if (this.gameObject.activeSelf == true)
        {
            this.gameObject.SetActive(false);
        }
    }
}
