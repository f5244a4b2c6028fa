/*
 * Pans a room panel horizontally when this object is dragged. OnDrag adds the horizontal delta to
 * the panel root and clamps it to the range widened by iSpringDistance. On release with springs
 * enabled, SpringPanel pulls it back to the nearer bound. Awake caches the transform and computes
 * the spring bounds, so it must run first.
 */
using UnityEngine;

public class RoomDragControl : MonoBehaviour {

    public GameObject goRoomPanelRoot;
    public int iMinPositionX = 0;
    public int iMaxPositionX = 0;

    public bool bUseSpringPanel = false;
    public int iSpringDistance = 0;
    
    private Transform _transRoomPanelRoot;

    private int _iMinSpringPositionX = 0;
    private int _iMaxSpringPositionX = 0;


    void Awake() {
        
        if (goRoomPanelRoot != null) {
            _transRoomPanelRoot = goRoomPanelRoot.transform;
        }

        // With springs off, the spring bounds equal the hard bounds.
        if (bUseSpringPanel == false) {
            iSpringDistance = 0;
        }

        // For example, with min -500, max 0 and spring 100, drags may reach -600 to 100.
        _iMinSpringPositionX = iMinPositionX - iSpringDistance;
        _iMaxSpringPositionX = iMaxPositionX + iSpringDistance;
    }

    void OnPress(bool pressed) {

        if (pressed) {
            if (bUseSpringPanel) {
                // The running spring is disabled on press so it does not pull against the drag.
                SpringPanel sp = goRoomPanelRoot.GetComponent<SpringPanel>();
                if (sp != null) {
                    sp.enabled = false;
                }
            }

        } else {

            if (bUseSpringPanel) {

                if (_transRoomPanelRoot.localPosition.x < iMinPositionX) {
                    SpringPanel.Begin(goRoomPanelRoot, new Vector3(iMinPositionX, _transRoomPanelRoot.localPosition.y, _transRoomPanelRoot.localPosition.z), 13f);
                } else if (_transRoomPanelRoot.localPosition.x > iMaxPositionX) {
                    SpringPanel.Begin(goRoomPanelRoot, new Vector3(iMaxPositionX, _transRoomPanelRoot.localPosition.y, _transRoomPanelRoot.localPosition.z), 13f);
                }
            }
        }
    }
    
    void OnDrag(Vector2 delta) {
        
        Vector3 vecPosition = _transRoomPanelRoot.localPosition;
        
        vecPosition.x += delta.x;
        
        // Clamps only in the direction of motion, so a panel beyond a bound can still move back
        // inward.
        if (delta.x < 0 && vecPosition.x < _iMinSpringPositionX) {
            vecPosition.x = _iMinSpringPositionX;
        } else if (delta.x > 0 && vecPosition.x > _iMaxSpringPositionX) {
            vecPosition.x = _iMaxSpringPositionX;
        }
        
        _transRoomPanelRoot.localPosition = vecPosition;
    }
}
