/*
 * Turns a held press into a message. Pressing schedules OnLongPress after longPressTime seconds,
 * and releasing cancels it. When it fires, the receiver's longPressEventFunc method receives this
 * GameObject.
 */
using UnityEngine;

public class LongPressEventSender : MonoBehaviour
{
	public GameObject longPressEventReceiver;
	public string longPressEventFunc;
	public float longPressTime = 0.5f;
	
	private bool _bCheckLongPress;
	private bool _bLongPressed;
	
	public void Init(GameObject longPressEventReceiver, string longPressEventFunc)
	{
		this.longPressEventReceiver = longPressEventReceiver;
		this.longPressEventFunc = longPressEventFunc;
		
		_bCheckLongPress = false;
		_bLongPressed = false;
	}
	
	private void OnPress(bool bPressed)
	{
		if(bPressed)
		{
			_bCheckLongPress = true;
			
			Invoke("OnLongPress", longPressTime);
		}
		else
		{
			_bCheckLongPress = false;
			
			CancelInvoke("OnLongPress");
		}
	}
	
	private void OnDrag(Vector2 delta)
	{
		// The press stays a long-press candidate until the touch's total movement exceeds 20 on
		// either axis; for example, a drift of (25, 3) cancels it.
		if(_bCheckLongPress)
		{
			// 드래그중 길게누르기중단
			if(Mathf.Abs(UICamera.currentTouch.totalDelta.x) > 20.0f || Mathf.Abs(UICamera.currentTouch.totalDelta.y) > 20.0f)
			{
				_bCheckLongPress = false;
			
				CancelInvoke("OnLongPress");
			}
		}
	}
	
	private void OnLongPress()
	{
		// Init clears this flag without cancelling a pending Invoke, so this check keeps a stale
		// call from firing.
		if (_bCheckLongPress)
        {
            if (longPressEventReceiver != null && longPressEventFunc != null)
            {
                longPressEventReceiver.SendMessage(longPressEventFunc, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
	}
}
