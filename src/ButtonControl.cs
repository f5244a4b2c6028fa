/*
 * Forwards a click to a method named by string on an owner object, with an optional argument, and
 * plays a touch sound unless a P3ButtonSound is attached.
 */
using UnityEngine;

public class ButtonControl : MonoBehaviour
{
	public	GameObject		mOwner	= null;
	public	string			mCallback = null;
    public  object          mOption = null;

    public void SetButtonInfo(GameObject owner, string callback)
    {
        SetButtonInfo(owner, callback, null);
    }

    public void SetButtonInfo(GameObject owner, string callback, object option)
    {
		mOwner		= owner;
		mCallback	= callback;
        mOption     = option;
    }

	void	OnClick()
	{
        if (null == mOwner || null == mCallback)
		{
			return;
		}

        if(gameObject.GetComponent<P3ButtonSound>() == null)
            P3SoundPlayer.Touch01();  


        if (null == mOption)
            mOwner.SendMessage(mCallback, SendMessageOptions.DontRequireReceiver);
        else
            mOwner.SendMessage(mCallback, mOption, SendMessageOptions.DontRequireReceiver);

		// Owner and callback are cleared after sending, so SetButtonInfo must be called again
		// before another click does anything.
		mOwner = null;
		mCallback = null;
	}
}
