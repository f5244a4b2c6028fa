/*
 * Draws a tutorial highlight rectangle. Show places and sizes the sprite and its collider and
 * stores a callback; a click hides the box and then sends the callback by name.
 */
using UnityEngine;

public class UITutorialSelectBoxMgr : MonoBehaviour
{
    public UISprite spriteSelectBox;
    
    private Transform _trans;
    private BoxCollider _boxCollider;
    
    private GameObject _targetObject;
    private string _targetFunc;
    
    void Awake()
    {
        _trans = this.transform;
        // Requires the sprite's collider to be a BoxCollider; the cast throws otherwise.
        _boxCollider = (BoxCollider)spriteSelectBox.collider;
    }
    
    public void Show(int iLocalPosX, int iLocalPosY, int iWidth, int iHeight, GameObject targetObject, string targetFunc, bool bFullScreenTouch)
    {
        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }
        
        _trans.localPosition = new Vector3(iLocalPosX, iLocalPosY, _trans.localPosition.z);
        spriteSelectBox.SetDimensions(iWidth, iHeight);
        
        _targetObject = targetObject;
        _targetFunc = targetFunc;
        
        // A 4096×4096 collider catches a touch anywhere on screen instead of only inside the box.
        if (bFullScreenTouch)
        {
            _boxCollider.size = new Vector3(4096f, 4096f, 1f);
        }
        else
        {
            _boxCollider.size = new Vector3((float)iWidth, (float)iHeight, 1f);
        }
    }
    
    public void Hide()
    {
        if (this.gameObject.activeSelf == true)
        {
            this.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Sets the world position while keeping the current z.
    /// </summary>
    public void SetPosition(float fPosX, float fPosY)
    {
        _trans.position = new Vector3(fPosX, fPosY, _trans.position.z);
    }
    
    /// <summary>
    /// The box is hidden before the callback runs, so a handler that shows it again is not undone.
    /// </summary>
    void OnClick()
    {
        this.Hide();
        
        if (_targetObject != null && _targetFunc != null)
        {
            _targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
        }
    }
}
