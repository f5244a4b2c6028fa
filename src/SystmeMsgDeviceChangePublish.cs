/*
 * Shows an issued ID and password and points both the close and the cancel button at the same
 * callback on the given target; either button may be absent.
 */
using UnityEngine;

public class SystmeMsgDeviceChangePublish : MonoBehaviour {
	
	public UILabel labelId;
	public UILabel lablePassword;
	
	public GameObject goButtonClose;
	public GameObject goButtonCancel;
	
	public void Init(string id , string password ,GameObject targetObject, string targetFuncClose)
	{
		labelId.text = id;
		lablePassword.text = password;

		if(goButtonClose != null)
		{
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject , targetFuncClose);
		}

		if(goButtonCancel != null)
		{
			goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject , targetFuncClose);
		}
	}
}
