/*
 * Sets up a message box's buttons. A null cancel callback name gives a one-button box whose close
 * button fires the OK callback. Otherwise OK and Cancel are shown and close is hidden.
 */
using UnityEngine;

public class SystemMsgButtonMgr : MonoBehaviour
{
    //---------------------------------------------------------------------------------------------

    public GameObject buttonOK;
    public GameObject buttonCancel;
    public GameObject buttonClose;

    //---------------------------------------------------------------------------------------------

    public void Init(GameObject targetObject, string targetFuncOk, string targetFuncCancel, object optionObject)
    {
        // Only the cancel name decides the layout. targetFuncOk and optionObject go to whichever
        // buttons stay visible, and each of them gets the same option object.
        if (targetFuncCancel == null)
        {
            buttonOK.SetActive(false);
            buttonCancel.SetActive(false);
            buttonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk, optionObject);
        }
        else
        {
            buttonOK.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk, optionObject);
            buttonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel, optionObject);
            buttonClose.SetActive(false);
        }
    }

    //=============================================================================================
}
