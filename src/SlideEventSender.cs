/*
 * Detects a horizontal swipe when the press is released and sends slideEventFunc to the receiver,
 * with this component as the argument, if slideEventType allows that direction.
 */
using UnityEngine;

// 사용시 SlideEventSender는 BG가 아닌 다른 게임 오브젝트에 셋팅할 것

public class SlideEventSender : MonoBehaviour
{
    public eSlideEventType slideEventType;
    public GameObject slideEventReceiver;
    public string slideEventFunc;

    public void Init(eSlideEventType slideEventType, GameObject slideEventReceiver, string slideEventFunc)
    {
        this.slideEventType = slideEventType;
        this.slideEventReceiver = slideEventReceiver;
        this.slideEventFunc = slideEventFunc;
    }

    private void OnPress(bool bPress)
    {
        if (bPress == true)
        {
        }
        else
        {
            // A touch that moved more than 30 vertically in total sends nothing, whatever its
            // horizontal movement.
            if (Mathf.Abs(UICamera.currentTouch.totalDelta.y) > 30f)
            {
                return;
            }

            // Negative x means the touch moved left. For example, a total delta of (-80, 10)
            // counts as RightToLeft, while any x between -50 and 50 sends nothing.
            if (UICamera.currentTouch.totalDelta.x < -50f)
            {
                if (slideEventType == eSlideEventType.Both || slideEventType == eSlideEventType.RightToLeft)
                {
                    if (slideEventReceiver != null && slideEventFunc != null)
                    {
                        slideEventReceiver.SendMessage(slideEventFunc, this, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
            else if (UICamera.currentTouch.totalDelta.x > 50f)
            {
                if (slideEventType == eSlideEventType.Both || slideEventType == eSlideEventType.LeftToRight)
                {
                    if (slideEventReceiver != null && slideEventFunc != null)
                    {
                        slideEventReceiver.SendMessage(slideEventFunc, this, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
}
