/*
 * Validates the ID and password entered for a device change and sends the change request with this
 * device's UUID, connecting first when needed. Invalid input shows a message box whose close
 * callback is Closed_MsgBox.
 */
using UnityEngine;
using System.Collections;

public class SystmeMsgDeviceChange : MonoBehaviour {
	public UIInput InputID;
	public UIInput InputPassWord;
	public UILabel lableID;
	public UILabel labelPassWord;

	public void OnClicked_DeviceChange()
	{
		if(IsInputOk() ) {
			if( P3NetworkMgr.Instance.controller.IsConnected ) {
				ReqChangeDeviceEnd();
			} else {
				// The coroutine, started by name, asks the network manager to connect and checks
				// at the end of every frame until connected, then sends the request.
				StartCoroutine("Login");
			}
		}
	}

	private void ReqChangeDeviceEnd()
	{
		// Sends the labels' text rather than reading the UIInput fields.
		P3NetworkMgr.Instance.controller.ReqChangeDeviceEnd(lableID.text , labelPassWord.text , Util.GetUUID());
	}

	private IEnumerator Login()
	{
		P3NetworkMgr.Instance.CheckConnect();
		
		while( P3NetworkMgr.Instance.controller.IsConnected == false ) {
			yield return new WaitForEndOfFrame();
		}
		
		ReqChangeDeviceEnd();
	}

	public bool IsInputOk()
	{
		// This first message appears only when both labels are empty.
		if(lableID.text.Length <=0 && labelPassWord.text.Length <= 0)//라벤 글씨
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("기종변경"), Util.NSL("사용불가능한 문자가 있습니다"), gameObject, "Closed_MsgBox");
			return false;
		}

		//숫자와 문자인지 체크해서 아니면 팝업 보낸다.
		if(!isLetterOrNumber(lableID.text, this.lableID) || !isLetterOrNumber(labelPassWord.text, this.labelPassWord)) {
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("기종변경"), Util.NSL("사용불가능한 문자가 있습니다"), gameObject, "Closed_MsgBox");
			return false;
		}
		return true;
	}

	void Closed_MsgBox() {
		SystemMsgMgr.Instance.CloseMessage();
	}

	
	/// <summary>
	/// Accepts the string only if every character is a letter or digit, exists in the label's
	/// true-type font (or else in its bitmap font's dynamic font, when it has one), and is not one
	/// of two specific code values. An empty string passes.
	/// </summary>
	private bool isLetterOrNumber(string nick, UILabel label) {


		for (int i = 0; i < nick.Length; i++)
		{
			bool result = System.Char.IsLetterOrDigit(nick[i]);

			if(!result) {
				return false;
			}


			if(label.trueTypeFont != null)
			{
				if(!label.trueTypeFont.HasCharacter(nick[i]))
				{
					return false;									// 이상한 폰트가 껴있다
				}
			}
			else if(label.bitmapFont != null)
			{
				if(label.bitmapFont.dynamicFont != null)
				{
					if(!label.bitmapFont.dynamicFont.HasCharacter(nick[i]))
					{
						return false;
					}
				}
			}


			if(System.Convert.ToInt32(nick[i]) ==  4510 )
				return false;
			else if( System.Convert.ToInt32(nick[i]) ==  4514 )
				return false;			
		}

		return true;
	}
}
