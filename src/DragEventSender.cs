/*
 * Forwards the NGUI press and drag messages this object receives to the nearest UIDragScrollView
 * found above it, so that scroll view still receives drags that land on this object. The receiver
 * is looked up on Start and OnEnable. OnDisable clears it, so every enable searches again.
 */
using UnityEngine;

/// <summary>
/// Heroselectinfo내 _slider 드래깅관련 packing/unpacking기능 편리하게 사용하기 위해 생성
/// 기존 코드스타일에 맞추어 넣으면 Drag를 제대로 못하는 경우가 있었음(Collider Component 제한때문)
/// </summary>
public class DragEventSender : MonoBehaviour {
    public GameObject dragEventReceiver;

    private void Start()
    {
        SetTargetObject();
    }

    private void OnEnable()
    {
        SetTargetObject();
    }

    private void OnDisable()
    {
        dragEventReceiver = null;
    }

    private void SetTargetObject()
    {
        if (dragEventReceiver == null)
        {
            UIDragScrollView target = NGUITools.FindInParents<UIDragScrollView>(gameObject);
            if (target != null)
            {
                dragEventReceiver = target.gameObject;
            }
        }

        // This runs only when the first search found nothing, and it starts from the parent
        // instead.
        if (dragEventReceiver == null && gameObject.transform.parent != null)
        {
            UIDragScrollView target = NGUITools.FindInParents<UIDragScrollView>(gameObject.transform.parent.gameObject);
            if (target != null)
            {
                dragEventReceiver = target.gameObject;
            }
        }
    }

    private void OnPress(bool pressed)
    {
        if (dragEventReceiver != null)
        {
            // DontRequireReceiver means no error is raised when nothing on the receiver handles
            // the message.
            dragEventReceiver.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        } 
    }

    private void OnDrag(Vector2 delta)
    {
        if (dragEventReceiver != null)
        {
            dragEventReceiver.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        } 
    }

	
}
