/*
 * Runs one character wandering in a room view. Update counts down _nextTick and calls
 * UpdateStatus, which plays an idle loop, starts an iTween walk to a random point whose completion
 * calls UpdateStatus again, or plays a short battle clip. OnPress, OnDrag and OnClick let the
 * player lift and drag the figure or open a detail menu; opening hands the bone animation object
 * to P3AniObjectMgr, and closing rebuilds it through ReInit. Init must run after Awake, because it
 * uses the cached transform. The party stage methods move the object between the room and stage
 * roots and record its room position.
 */
using UnityEngine;

public class RoomCharacterMgr : MonoBehaviour {

    /// <summary>
    /// Container parent for _goCharacter; SetGoCharacterParent keeps the figure's holder under this
    /// transform.
    /// </summary>
    public GameObject goCharacterPosition;

    private bool _isFriendCharacter = false;

    private P3Character _character = null;
    private GameObject _goCharacter = null;
    /// <summary>
    /// Null until InitB or ReInit builds the figure, and set back to null by AniObjectToMgr; Update
    /// does nothing while it is null.
    /// </summary>
    private SmoothMoves.BoneAnimation _ba = null;

    private Transform _trans = null;

    /// <summary>
    /// In Update, Move waits for the tween callback, Touch_Begin and MenuOpened freeze the timer,
    /// _End and Touch_End switch to Idle, and any other state counts down _nextTick.
    /// </summary>
    private eRoomCharStatus _currCharStatus = eRoomCharStatus._None;
    private BoxCollider _boxCollider = null;
    /// <summary>
    /// Seconds left until the next UpdateStatus call; it counts down only in the _None, Loading and
    /// Idle states.
    /// </summary>
    private float _nextTick = 0.0f;

    private bool _isFirstInit = true;

    /// <summary>
    /// Room bounds in local units, used for random walk targets and for clamping drags.
    /// </summary>
    private int _iMinPositionX = -800;
    private int _iMaxPositionX = 800;
    private int _iMinPositionY = -390;
    private int _iMaxPositionY = 300;

    private Vector3 _vecMoveTargetPosition = Vector3.zero;
    private Vector3 _vecLocalPositionOnBackground = Vector3.zero;    // 파티무대에 올라갔을때의 원래배경의 위치
    private bool _isMenuOpened = false;

    /// <summary>
    /// UpdateStatus rolls a varied idle only after idle 1 has played, so varied idles alternate
    /// with idle_01.
    /// </summary>
    private int _prevIdleAnimationIndex = -1;
    /// <summary>
    /// Forced idle index for the next UpdateStatus, or -1 for none; OnPress sets it after a drag.
    /// </summary>
    private int _nextIdleAnimationIndex = -1;

    private bool _isOnPartyStage = false;
    private int _iPartyPositionY = -628;
    /// <summary>
    /// X offsets indexed by slot number 1 to 4 in GoFromBackgroundToPartyStage.
    /// </summary>
    private int[] _aiPartyPositonX = { 0, -270, -90, 90, 270 };

    /// <summary>
    /// Set by OnDrag and cleared on press, so releasing after a drag does not count as a click in
    /// OnClick.
    /// </summary>
    private bool _bDragged = false;

    void Awake() {
        _trans = this.gameObject.transform;
    }
	
	void Update () {

        if (_character == null) {
            return;
        }

        if (_ba == null) {
            return;
        }


        if (_currCharStatus == eRoomCharStatus.Move) {
                
        } else if (_currCharStatus == eRoomCharStatus._End || _currCharStatus == eRoomCharStatus.Touch_End) {
            // Touch_End comes from a release or a menu close; the 0.01 s tick means the else
            // branch runs UpdateStatus on a following frame.
            _currCharStatus = eRoomCharStatus.Idle;
            _nextTick = 0.01f;
        } else if (_currCharStatus == eRoomCharStatus.Touch_Begin || _currCharStatus == eRoomCharStatus.MenuOpened) {

        } else {

            _nextTick -= Time.deltaTime;

            if (_nextTick < 0.0f) {
                UpdateStatus();
            }
        }
	}

    void LateUpdate() {

        // While the figure is held or the menu is open, the depth reset below is skipped.
        if (_currCharStatus == eRoomCharStatus.Touch_Begin || _currCharStatus == eRoomCharStatus.MenuOpened) {
            return;
        }

        UpdatePositionZ();
        UpdateScale();
    }

    void OnDestroy() {
    }

    void UpdateScale() {

        if (_character == null) {
            return;
        }

        if (_isMenuOpened) {
            return;
        }
    }

    void UpdatePositionZ() {

        if (_isMenuOpened) {
            return;
        }

        
        if (_isOnPartyStage) {
            return;
        }
        
        // Flattens z to 0 each frame, so the negative depth from GetRandomPosition in Init does
        // not persist.
        _trans.localPosition = new Vector3(_trans.localPosition.x, _trans.localPosition.y, 0.0f);
    }
    
    void OnClick() {

        // A release at the end of a drag ends here, so dragging never opens the menu.
        if (_bDragged) {
            return;
        }


        if (_ba != null) {
            _ba.Stop();
        }

        iTween.Stop(this.gameObject);
        
        if (_isMenuOpened == false) {

            _isMenuOpened = true;
            // Gives the animation object to the manager and clears _ba, so Update stops while the
            // menu is open.
            AniObjectToMgr();
            
            // The detail menu reads the selected character from this global.
            P3GlobalDatas.currSelectedCharacter = _character;


            if (_isFriendCharacter) {
                if (P3GlobalDatas.scriptPanelFriendRoomMgr != null) {
                    P3GlobalDatas.scriptPanelFriendRoomMgr.SendMessage("OnClicked_FriendHeroDetail", SendMessageOptions.DontRequireReceiver);
                }
            } else {

                P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroDetail", SendMessageOptions.DontRequireReceiver);

            }

            // MenuOpened blocks OnPress, OnDrag and LateUpdate's depth reset until the menu
            // closes.
            _currCharStatus = eRoomCharStatus.MenuOpened;
        } else {
            Callback_MenuCloseComplete();
        }
    }

    void OnClicked_FromPartyList() {
        // A selection from the party list is never a drag, so the flag is cleared before OnClick
        // checks it.
        _bDragged = false;
        OnClick();
    }
    
    void Callback_MenuCloseComplete() {
        
        _isMenuOpened = false;
        // ReInit sets _None with a 0.2 s delay, and the line below overrides that with Touch_End,
        // so Update moves straight to Idle.
        ReInit();

        _currCharStatus = eRoomCharStatus.Touch_End;
    }

    
    Vector3 GetRandomPosition() {
        int iRandPosX = 0;
        int iRandPosY = 0;

        // When the roll is above 80, the target can be anywhere in bounds; otherwise y stays
        // within 50 of the current depth.
        if (Util.GetRandom(1, 100) > 80)
        {
            // 일부는 랜덤 하게 지나다니고,
            iRandPosX = Util.GetRandom(_iMinPositionX, _iMaxPositionX);
            iRandPosY = Util.GetRandom(_iMinPositionY, _iMaxPositionY);
        }
        else 
        {
            // 일부는 현재 깊이에서만 지나다닌다.
            iRandPosX = Util.GetRandom(_iMinPositionX, _iMaxPositionX);
            iRandPosY = Util.GetRandom((int)this.transform.localPosition.y - 50, (int)this.transform.localPosition.y + 50);
        }


        
        // Clamping is needed because the ±50 band can leave the range; for example, at y 280 a
        // roll of 330 becomes 300.
        if (iRandPosX < _iMinPositionX) {
            iRandPosX = _iMinPositionX;
        }
        if (iRandPosX > _iMaxPositionX) {
            iRandPosX = _iMaxPositionX;
        }
        
        if (iRandPosY < _iMinPositionY) {
            iRandPosY = _iMinPositionY;
        }
        if (iRandPosY > _iMaxPositionY) {
            iRandPosY = _iMaxPositionY;
        }

        // Depth from y: y 300 gives z -1, and y -390 gives z -691; z is negative for every y in
        // range.
        int iRandPosZ = iRandPosY - _iMaxPositionY - 1;

        return new Vector3(iRandPosX, iRandPosY, iRandPosZ);
    }

    void OnPress(bool bPressed) {
        if (bPressed) {

            if (_currCharStatus == eRoomCharStatus.MenuOpened) {
                return;
            }

            _bDragged = false;
            // Touch_Begin freezes the timer and LateUpdate, and stopping the tween halts any walk
            // in progress.
            _currCharStatus = eRoomCharStatus.Touch_Begin;
            iTween.Stop(this.gameObject);
            // Lifts the figure 40 units inside its container while it is held; the release branch
            // puts it back at zero.
            _goCharacter.transform.localPosition = new Vector3(0.0f, 40.0f, 0.0f);
        } else {

            if (_currCharStatus == eRoomCharStatus.MenuOpened) {
                return;
            }

            _currCharStatus = eRoomCharStatus.Touch_End;
            _goCharacter.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

            // After a drag, the next UpdateStatus is forced into the idle branch with the index
            // returned by GetRandom(3, 4).
            if (_bDragged) {
                _nextIdleAnimationIndex = Util.GetRandom(3, 4);
            }
        }
    }
    
    void OnDrag(Vector2 delta) {

        if (_currCharStatus == eRoomCharStatus.MenuOpened) {
            return;
        }

        if (_isOnPartyStage) {
            return;
        }

        // While dragged, the figure plays idle_05 if it has that clip, otherwise idle_01.
        if (_ba.animation.GetClip("idle_05") != null) {
            if (_ba.IsPlaying("idle_05") == false) {
                _ba.Play("idle_05");
            }            
        } else {
            if (_ba.IsPlaying("idle_01") == false) {
                _ba.Play("idle_01");
            }
        }

        _bDragged = true;

        Vector3 vecPosition = _trans.localPosition;

        // The screen delta is added directly to the local position, then each axis is clamped to
        // the room bounds.
        vecPosition.x += delta.x;
        vecPosition.y += delta.y;

        
        if (vecPosition.x < _iMinPositionX) {
            vecPosition.x = _iMinPositionX;
        }
        if (vecPosition.x > _iMaxPositionX) {
            vecPosition.x = _iMaxPositionX;
        }
        
        if (vecPosition.y < _iMinPositionY) {
            vecPosition.y = _iMinPositionY;
        }
        if (vecPosition.y > _iMaxPositionY) {
            vecPosition.y = _iMaxPositionY;
        }

        vecPosition.z = 0.0f;

        
        _trans.localPosition = vecPosition;

        UpdateScale();
    }
    
    void UpdateStatus() {

        if (_ba == null) {
            return;
        }

        if (_isOnPartyStage) {
            // On stage a negative x scale, left from a rightward walk, is flipped back to
            // positive.
            if (_trans.localScale.x < 0) {
                _trans.localScale = new Vector3(_trans.localScale.x * -1, _trans.localScale.y, _trans.localScale.z);
            }
        }


        // Roll split: up to 70 plays an idle, 71 to 90 walks, and above 90 plays a battle clip. A
        // forced idle or being on stage always takes the idle branch.
        int iRandStatus = Util.GetRandom(1, 100);
        float fAnimationSpeed = 10.0f;


        if (iRandStatus <= 70 || _nextIdleAnimationIndex != -1 || _isOnPartyStage) {

            _currCharStatus = eRoomCharStatus.Idle;
            string strAnimationName = "idle_01";
            int iAniLoopCount = 1;

            // A character with job index 72 always plays idle_01 once.
            if (_character.iJobIndex != 72) {
                int iRandAnimationIndex = 1;
                if (_nextIdleAnimationIndex != -1) {
                    iRandAnimationIndex = _nextIdleAnimationIndex;
                    _nextIdleAnimationIndex = -1;
                } else {
                    // After idle_01 any of the seven choices can be rolled; after any other choice
                    // the next pick is 1.
                    if (_prevIdleAnimationIndex == 1) {
                        iRandAnimationIndex = Util.GetRandom(1, 7);
                    } else {
                        iRandAnimationIndex = 1;
                    }
                }
                
                
                switch (iRandAnimationIndex) {
                case 1:
                    strAnimationName = "idle_01";
                    iAniLoopCount = 1;
                    break;
                case 2:
                    strAnimationName = "idle_02";
                    iAniLoopCount = 1;
                    break;
                case 3:
                    strAnimationName = "idle_03";
                    iAniLoopCount = Util.GetRandom(2, 5);
                    break;
                case 4:
                    strAnimationName = "idle_04";
                    iAniLoopCount = Util.GetRandom(3, 5);
                    break;
                case 5:
                    strAnimationName = "idle_05";
                    iAniLoopCount = Util.GetRandom(3, 5);
                    break;
                case 6:
                    strAnimationName = "idle_06";
                    iAniLoopCount = Util.GetRandom(5, 10);
                    break;
                case 7:
                    strAnimationName = "talk";
                    iAniLoopCount = Util.GetRandom(2, 4);
                    break;
                default:
                    break;
                }

                // Not every figure has every idle clip; idle_01 is used when the picked one is missing.
                if (_ba.animation.GetClip(strAnimationName) == null) {
                    strAnimationName = "idle_01";
                    iAniLoopCount = 1;
                }
            
                // Stores the index that was picked even if idle_01 was used instead, so the next
                // pick goes back to 1.
                _prevIdleAnimationIndex = iRandAnimationIndex;
            }

            // The clip restarts only if it is not already playing, so repeated idle_01 picks keep
            // playing without a restart.
            if (_ba.animation.IsPlaying(strAnimationName) == false) {
                _ba.Stop();
                _ba.Play(strAnimationName);
            }
            
            AnimationClip clip = _ba.animation.GetClip(strAnimationName);
            // Wait time is clip length times loops divided by 10; for example, a 2 s clip with 3
            // loops waits 0.6 s.
            _nextTick = (clip.length * iAniLoopCount) / fAnimationSpeed;
        } else if (iRandStatus <= 90) {
            _vecMoveTargetPosition = this.GetRandomPosition();
            
            // A target equal to the current position gives no tween and so no callback; a zero
            // tick makes Update roll again instead.
            if (_vecMoveTargetPosition == _trans.localPosition) {
                _currCharStatus = eRoomCharStatus.Idle;
                _nextTick = 0.0f;
                return;
            }
            
            // Sets the Move state; the tween's oncomplete calls UpdateStatus when the walk
            // finishes.
            MoveToPosition(_vecMoveTargetPosition);
        } else {

            _currCharStatus = eRoomCharStatus.Idle;
            string strAnimationName = "";
            
            int iRandAnimationIndex = Util.GetRandom(1, 3);
            switch (iRandAnimationIndex) {
            case 1:
                strAnimationName = "attack_01";
                break;
            case 2:
                strAnimationName = "battle_idle_01";
                break;
            case 3:
                strAnimationName = "hit_01";
                break;
            default:
                break;
            }
            
            if (_ba.animation.IsPlaying(strAnimationName) == false) {
                _ba.Stop();
                _ba.Play(strAnimationName);
            }
            
            AnimationClip clip = _ba.animation.GetClip(strAnimationName);
            // A battle clip plays once and its wait time is its length divided by 10.
            _nextTick = clip.length / fAnimationSpeed;
        }
        
    }

    void MoveToPosition(Vector3 targetPosition,bool isTurboSpeed = false) {
        _vecMoveTargetPosition = targetPosition;


        // Move stops Update's countdown, so only the tween callback resumes the cycle.
        _currCharStatus = eRoomCharStatus.Move;
        
        if (_ba == null) {
            return;
        }

        // The target keeps the current z, so the tween changes only x and y.
        _vecMoveTargetPosition.z = _trans.localPosition.z;
        
        float distance = Vector3.Distance(_trans.localPosition, _vecMoveTargetPosition);
        
        // Moving right sets x scale to -1 and moving left sets it to 1; when x is unchanged the
        // facing stays as it was.
        if (_vecMoveTargetPosition.x > _trans.localPosition.x) {
            _trans.localScale = new Vector3(-1, 1, 1);
        } else if (_vecMoveTargetPosition.x < _trans.localPosition.x) {
            _trans.localScale = new Vector3(1, 1, 1);
        }

        string strAnimationName = "";

        switch (Util.GetRandom(1, 2)) {
        case 1:
            strAnimationName = "move_01";
            break;
        case 2:
            strAnimationName = "move_01_fun";
            break;
        default:
            break;
        }
        
        if (_ba.animation.IsPlaying(strAnimationName) == false) {
            _ba.Stop();
            _ba.Play(strAnimationName);
        }

        // Walking speed in local units per second: 70 for adults, 140 otherwise, and four times
        // that with isTurboSpeed.
        float moveSpeed = _character.tiCharacter.is_adult == 1 ? 70f : 140f; // 걸어가는 속도

        if (isTurboSpeed) {
            moveSpeed *= 4;
        }

        // Mostly vertical moves are 1.3 times faster; for example, an adult going from (0,0) to
        // (30,100) covers about 104.4 units at 91 per second, about 1.15 s.
        if (Mathf.Abs(_trans.localPosition.x - _vecMoveTargetPosition.x) < Mathf.Abs(_trans.localPosition.y - _vecMoveTargetPosition.y)) {
            moveSpeed = moveSpeed * 1.3f;
        }

        float iMoveTime = distance / moveSpeed;

        iTween.MoveTo(this.gameObject, iTween.Hash("position", _vecMoveTargetPosition,
                                                   "time", iMoveTime,
                                                   "easetype", iTween.EaseType.linear,
                                                   "islocal", true,
                                                   "oncompletetarget", this.gameObject,
                                                   "oncomplete", "UpdateStatus"));

    }
    
    private void SetGoCharacterParent() {
        
        // Reparents and resets the holder only when its parent differs, so repeated calls leave an
        // already placed holder alone.
        if (_goCharacter.transform.parent != goCharacterPosition.transform) {
            _goCharacter.transform.parent = goCharacterPosition.transform;
      
            _goCharacter.transform.localPosition = Vector3.zero;
            _goCharacter.transform.localScale = Vector3.one;
        }
    }   

    /// <summary>
    /// 모험가 클라이언트 초기화.
    /// </summary>
    /// <param name="character">Character.</param>
    public void Init(P3Character character, bool isFriendCharacter) {
        
        // The body runs only while _isFirstInit is true.
        if (_isFirstInit) {        
            _character = character;
            _isFriendCharacter = isFriendCharacter;
            
            _trans.localPosition = this.GetRandomPosition();
            _currCharStatus = eRoomCharStatus._None;
            _nextTick = 0.2f;
            _vecMoveTargetPosition = Vector3.zero;
            
            
            // A BoxCollider is added only when the object has no collider at all; otherwise an
            // existing BoxCollider is fetched.
            if (this.collider == null) {
                _boxCollider = this.gameObject.AddComponent<BoxCollider>();
            }
            
            if (_boxCollider == null) {
                _boxCollider = this.gameObject.GetComponent<BoxCollider>();
            }
            
            
            // Adults get a taller hit box, 260 units high against 180.
            if (_character.tiCharacter.is_adult == 1) {
                _boxCollider.center = new Vector3(0f, 130f, -0.3f);
                _boxCollider.size = new Vector3(150f, 260f, 1f);
            } else {
                _boxCollider.center = new Vector3(0f, 90f, -1f);
                _boxCollider.size = new Vector3(150f, 180f, 1f);
            }
            
            
            
            // Empty holder object that will contain the figure built by Util.AddCharacterObject.
            _goCharacter = new GameObject();
            
            
            SetGoCharacterParent();
            
            
            // If the manager already holds an object of this character's type, the figure is built
            // now; otherwise this object is registered with the method name InitB.
            if (P3AniObjectMgr.Instance.ContainByTypeIndex(_character)) {
                InitB();
            } else {
                P3AniObjectMgr.Instance.AddAniObject(_character, this.gameObject, "InitB");
            }
        }
        
        _isFirstInit = true;    
    }
    
    private void InitB() {
        // The figure is built only once; a call while _ba is set just re-checks the parent.
        if (_ba == null) {            
            _ba = (Util.AddCharacterObject(_character, _goCharacter.transform, true)).GetComponent<SmoothMoves.BoneAnimation>();
            _goCharacter.transform.localRotation = Quaternion.Euler(0f,0f,0f);
        }
        
        SetGoCharacterParent();
    }

    public void ReInit() {
        
        // After the menu closes, the figure is rebuilt only when P3GlobalDatas.bUseObjectMgr is
        // set and no figure exists.
        if (P3GlobalDatas.bUseObjectMgr && _ba == null) {
            _ba = (Util.AddCharacterObject(_character, _goCharacter.transform, true)).GetComponent<SmoothMoves.BoneAnimation>();
            _goCharacter.transform.localRotation = Quaternion.Euler(0f,0f,0f);
        }
        
        SetGoCharacterParent();
        
        // Stops any walk and restarts the cycle from _None after 0.2 s.
        iTween.Stop(this.gameObject);
        _currCharStatus = eRoomCharStatus._None;
        _nextTick = 0.2f;
    }

    public GameObject GetBoneAnimationGameObject() {
        if (_ba != null) {
            return _ba.gameObject;
        }
        return null;
    }
    
    public void AniObjectToMgr() {
        if (_ba == null) {
            return;
        }
        
        // Ownership of the figure's GameObject passes to the manager, and this component drops its
        // reference.
        P3AniObjectMgr.Instance.SetAniObject(_character, _ba.gameObject);
        _ba = null;
    }



    public void GoFromBackgroundToPartyStage(int iMemberSlotIndex) {
        _isOnPartyStage = true;
        
        // The out effect is spawned before reparenting, so it appears at the old spot under the
        // old parent.
        ShowFXTeleportOut();
        
        // A zero vector means no room position is saved, so only the first move to the stage
        // records one.
        if (_vecLocalPositionOnBackground == Vector3.zero) {
            _vecLocalPositionOnBackground = _trans.localPosition;
        }
        
        iTween.Stop(this.gameObject);
        
        _trans.parent = P3GlobalDatas.scriptPanelRoomMgr.goHeroRootOnStage.transform;

        // Slots 1 to 4 each get their own x, height and depth; any other index keeps the current
        // local values under the new parent.
        switch (iMemberSlotIndex) {
            case 1:
                _trans.localPosition = new Vector3(_aiPartyPositonX[iMemberSlotIndex], -48f, -70f);
                break;
            case 2:
                _trans.localPosition = new Vector3(_aiPartyPositonX[iMemberSlotIndex], -27.8f, -50f);
                break;
            case 3:
                _trans.localPosition = new Vector3(_aiPartyPositonX[iMemberSlotIndex], -10f, -25f);
                break;
            case 4:
                _trans.localPosition = new Vector3(_aiPartyPositonX[iMemberSlotIndex], 20f, 20f);
                break;
            default:
                break;
        }
        
        ShowFXTeleportIn();
        
        // With _isOnPartyStage set, UpdateStatus always takes the idle branch and faces the figure
        // forward.
        UpdateStatus();
    }
    
    public void GoFromPartyStageToBackground() {
        _isOnPartyStage = false;


        ShowFXTeleportOut();

        _currCharStatus = eRoomCharStatus.Move;

        _vecMoveTargetPosition = _vecLocalPositionOnBackground;

        iTween.Stop(this.gameObject);

        _trans.parent = P3GlobalDatas.scriptPanelRoomMgr.goHeroRootOnRoom.transform;

        // Restores the saved room spot and clears the record, so the next stage trip saves a fresh
        // one.
        _trans.localPosition = _vecLocalPositionOnBackground;
        _vecLocalPositionOnBackground = Vector3.zero;

        ShowFXTeleportIn();
        
        // UpdateStatus replaces the Move state set above with a new idle, walk or battle clip.
        UpdateStatus();
    }

    public P3Character GetCharacter() {
        return _character;
    }

    public void ShowFXTeleportOut() {
        // The effect is parented beside the character, 180 units above it, and auto-destroyed by
        // CFX_AutoDestructShuriken.
        GameObject FXTeleportOut = Util.AddPrefabsObject(P3GlobalDatas.scriptPanelRoomMgr.fxTeleportOut, this.gameObject.transform.parent);
        FXTeleportOut.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 180, this.gameObject.transform.localPosition.z);
        FXTeleportOut.transform.localRotation = this.gameObject.transform.localRotation;
        FXTeleportOut.AddComponent<CFX_AutoDestructShuriken>();
        FXTeleportOut.SetActive(true);
    }

    public void ShowFXTeleportIn() {
        GameObject FXTeleportIn = Util.AddPrefabsObject(P3GlobalDatas.scriptPanelRoomMgr.fxTeleportIn, this.gameObject.transform.parent);
        FXTeleportIn.transform.localPosition = new Vector3(this.gameObject.transform.localPosition.x, this.gameObject.transform.localPosition.y + 180, this.gameObject.transform.localPosition.z);
        FXTeleportIn.transform.localRotation = this.gameObject.transform.localRotation;
        FXTeleportIn.AddComponent<CFX_AutoDestructShuriken>();
        FXTeleportIn.SetActive(true);
    }

    private enum eRoomCharStatus {
        _None = 0,
        Loading = 1,
        Idle = 2,
        Move = 3,
        Touch_Begin = 4,
        Touch_End = 5,
        MenuOpened = 6,
        _End = 7,
    }
}
