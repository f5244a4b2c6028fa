/*
 * Turns a press and release into a swipe event. The start point is stored on press; on release,
 * the movement along the chosen axis is compared with minDragSize, and the result is sent to
 * target's functionName.
 */
using UnityEngine;

public class DragBoxMgr : MonoBehaviour {
	public eDragType dragType = eDragType.DragType_Horizontal;
	public GameObject target;
	public string functionName;
	
	public float minDragSize = 50;
	
	private Vector2 mDragStartPosition		= Vector2.zero;
	private bool mStarted;
	
	private eDragEventType mDragEventType;

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
			if(isPressed)
			{
				mDragStartPosition = UICamera.currentTouch.pos;
				mStarted = true;
			}
			else
			{
				Vector2 pos = UICamera.currentTouch.pos;
				mDragEventType = eDragEventType.DragNone;

				if(eDragType.DragType_Horizontal == dragType)
				{
					// Example: a start x of 100 with minDragSize 50 and a release at 160 gives
					// DragLeft; a release between 50 and 150 sends nothing.
					if(mDragStartPosition.x+minDragSize < pos.x)
					{
						mDragEventType = eDragEventType.DragLeft;
					}
					else if(mDragStartPosition.x-minDragSize > pos.x)
					{
						mDragEventType = eDragEventType.DragRight;
					}
				}
				else
				{
					// A larger y on release than at the start gives DragDown, and a smaller one
					// gives DragUp.
					if(mDragStartPosition.y+minDragSize < pos.y)
					{
						mDragEventType = eDragEventType.DragDown;
					}
					else if(mDragStartPosition.y-minDragSize > pos.y)
					{
						mDragEventType = eDragEventType.DragUp;
					}
				}

				if(eDragEventType.DragNone != mDragEventType)
				{
					if(target)
					{
						target.SendMessage(functionName,mDragEventType,SendMessageOptions.DontRequireReceiver);
					}
				}
			}
        }
    }
}
