/*
 * Forwards this object's NGUI click to a receiver set through Init, which first adds a
 * UICenterOnClick to that receiver if it has none.
 */
using UnityEngine;

public class IndexButtonEventSender : MonoBehaviour
{
    public GameObject eventReceiver;

    public void Init( GameObject eventReceiver = null )
    {
        this.eventReceiver = eventReceiver;		

        if( eventReceiver != null && eventReceiver.GetComponent<UICenterOnClick>() == null )
        {
            eventReceiver.AddComponent<UICenterOnClick>();
        }
    }
	
    private void OnClick()
    {
        if (eventReceiver != null)
        {
            eventReceiver.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
    }
}
