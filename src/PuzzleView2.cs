/*
 * Runs a first-in, first-out queue of puzzle-screen presentation steps one at a time. Callers add
 * steps with AddAction, and Update, whenever no step is in progress, dequeues the next one and
 * starts the animation, message, sound or battle call that its state selects. The isRunning flag
 * is the only gate: a step holds the queue until actionComplete or actionCompleteForBattleMusic
 * clears it. That can happen at once, after an Invoke delay, from an iTween or LeanTween
 * oncomplete callback, or from an outside call such as CoroutineComplete or the reward-screen
 * click handlers. Many steps read and write shared battle state through P3GlobalBattleDatas and
 * manager singletons, so the order in which steps are queued is the order in which their effects
 * land.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleView2 : MonoBehaviour
{
    /// <summary>
    /// Width in local units of one puzzle column. MoveLeft multiplies an item's Row by it to get a
    /// target x.
    /// </summary>
    private const float BLOCK_SIZE = 140f;
    /// <summary>
    /// Offset added to that product so that Row 0 sits at x = -300. For example, Row 3 gives 3 *
    /// 140 - 300 = 120.
    /// </summary>
    private const float LEFT_BLANK = -300f;

    /// <summary>
    /// True from the moment Update dequeues a step until actionComplete or
    /// actionCompleteForBattleMusic clears it. While it is true no further step starts, so a step
    /// that never clears it holds every later step.
    /// </summary>
    bool isRunning = false;
    /// <summary>
    /// The step currently playing. It stays assigned after it completes and is replaced on the next
    /// dequeue; AddAction's local of the same name does not touch it.
    /// </summary>
    PuzzleViewItem2 item;
    GameObject backUpObject = null; // 걷기 스크립트가 꼬일 가능성이 있으므로 상태를 백업해둔다. (워크엔드에서 호출)
    /// <summary>
    /// Animation index saved together with backUpObject. The value -1 means nothing has been saved,
    /// and WalkEnd does nothing in that case.
    /// </summary>
    int backupOption = -1;

    #region Queue 처리부
    /// <summary>
    /// Pending steps, in the order AddAction received them.
    /// </summary>
    Queue<PuzzleViewItem2> actionQueue = new Queue<PuzzleViewItem2>();
    /// <summary>
    /// Discards any steps still pending when this component is destroyed.
    /// </summary>
    void OnDestroy()
    {
        actionQueue.Clear();
    }

    // Update is called once per frame
    void Update()
    {
        // Starts at most one step per frame, and only after the previous step has cleared
        // isRunning.
        if (isRunning == false)
        {
            if (actionQueue.Count > 0)
            {
                item = actionQueue.Dequeue();
                // Set before the switch. A case that calls actionComplete synchronously therefore
                // leaves the flag false by the end of this frame, and the next step starts on the
                // following frame.
                isRunning = true;
                switch (item.State)
                {
                    case PuzzleViewItemState2.Appear:
                        // Appear grows the object to full scale over 0.1 s and completes from the
                        // tween's oncomplete. The target message below is sent right away, not
                        // when the scale finishes.
                        iTween.ScaleTo(item.ActionObject, iTween.Hash("time", 0.1f, "scale", new Vector3(1f, 1f, 1f), "easeType", "easeOutQuad", "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        if (item._targetObject != null)
                        {
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                    break;
                    
                    // These three states only forward the message to the target, then release the
                    // queue in the same frame.
                    case PuzzleViewItemState2.Disappear:
                    case PuzzleViewItemState2.EnterAniEnd:
                    case PuzzleViewItemState2.ClearAniEnd:
                        if (item._targetObject != null)
                        {
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.ShowTutorial:
                        {
                            actionComplete();
                        }
                        break;
                    case PuzzleViewItemState2.ShowScenarioPrologue:
                        // Scenarios play only in Normal towers; other tower types pass straight
                        // through. When PlayScenario reports that it started, the music is stopped
                        // and the step waits for actionCompleteForBattleMusic, which unmutes the
                        // player and releases the queue. When it returns false, the step completes
                        // at once.
                        if(P3GlobalDatas.currTowerType == eTowerType.Normal)
                        {
                            // 시나리오 재생
                            if(P3AdvEngineMgr.Instance.PlayScenario(P3GlobalDatas.currTowerFloor, true, gameObject, "actionCompleteForBattleMusic"))
                                P3MusicPlayer.Instance.Stop();
                            else
                                actionComplete();
                        }
                        else
                            actionComplete();
                    break;
                    case PuzzleViewItemState2.ShowScenarioEpilogue:
                        // The epilogue uses the same tower check, but its callback is plain
                        // actionComplete and the music is left untouched.
                        if(P3GlobalDatas.currTowerType == eTowerType.Normal)
                        {
                            // 시나리오 재생
                            if(!P3AdvEngineMgr.Instance.PlayScenario(P3GlobalDatas.currTowerFloor, false, gameObject, "actionComplete"))
                                actionComplete();
                        }
                        else
                            actionComplete();
                    break;
                    case PuzzleViewItemState2.Wait:
                        if (item._targetObject != null)
                        {
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }

                        // Wait releases the queue ani_time seconds after sending the message. For
                        // example, an ani_time of 0.5 holds every later step for half a second.
                        Invoke("actionComplete", item.Param.ani_time);
                        break;
                    case PuzzleViewItemState2.TutorialWait:
                        if(item._targetObject != null)
                        {
                            // When the tutorial check result is false, the step skips both the
                            // message and the delay and completes in this frame.
                            if(P3GlobalBattleDatas._puzzleController.tuto_check_result)
                            {
                                item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                                Invoke("actionComplete", item.Param.ani_time);
                            }
                            else
                                actionComplete();
                        }
                        break;
                    case PuzzleViewItemState2.Destroy:
                        // Destroy clears isRunning itself instead of going through actionComplete,
                        // so the next step starts on the following frame.
                        DestroyObject(item.ActionObject);
                        isRunning = false;
                    break;
                    case PuzzleViewItemState2.MoveLeft:
                        // Tweens only x to the column position in local space over 0.1 s. For
                        // example, Row 2 gives 2 * 140 - 300 = -20.
                        iTween.MoveTo(item.ActionObject, iTween.Hash("time", 0.1f, "x", item.Row * BLOCK_SIZE + LEFT_BLANK, "easeType", "easeOutQuad", "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                    break;
                    // Count acts as a no-op that only releases the queue.
                    case PuzzleViewItemState2.Count:
                        // 추가 액션 처리를 위한 여유 Case
                        isRunning = false;
                    break;
                    case PuzzleViewItemState2.LockAppear:
                        if (item._targetObject != null)
                        {
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.NaviMove:
                        if(item._targetObject != null)
                        {
                            // NaviMove copies the target's local position and tweens the action
                            // object there in 0.1 s, releasing the queue through oncomplete.
                            Vector3 target = item._targetObject.transform.localPosition;
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", target.x, "y", target.y, "z", target.z, "easeType", "easeOutQuad", "islocal", true, "time", 0.1f, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        break;
                    case PuzzleViewItemState2.MoveCount:
                        if(item._targetObject != null)
                        {
                            // Writes Param.MoveCount into the UILabel on the action object before
                            // notifying the target, so the receiver runs after the text has
                            // changed.
                            item.ActionObject.GetComponent<UILabel>().text = item.Param.MoveCount.ToString();
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.Attack:
                        if (item.ActionObject != null)
                        {
                            // For Attack, the hold time is the attack animation length returned by
                            // PlayAttack. With no character the length stays 0, and AttackComplete
                            // is still scheduled through Invoke.
                            NewBattleCharacter charNaein = item.ActionObject.GetComponentInChildren<NewBattleCharacter>();
                            float aniLen = 0;
                            if (charNaein)
                            {
                                aniLen = charNaein.PlayAttack();
                                // The hit sound is chosen from the character's weapon type through
                                // Util.GetHitSoundType.
                                P3SoundPlayer.Instance.PlaySound(Util.GetHitSoundType(charNaein.WeaponType));
                            }
                            // AttackComplete returns the navi tile's character to idle and then
                            // releases the queue.
                            Invoke("AttackComplete", aniLen);
                        }
                        else
                        {
                            actionComplete();
                        }
                    break;
                    case PuzzleViewItemState2.StartBattle:
                        if (item._targetObject != null) 
                        {
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.DarkScreen:
                        if (item._targetObject != null)
                        {
                            // DarkScreen notifies PanelBorderMgr first. It then tweens a value
                            // from 1 to 0 over 1 s, calling _targetFunc on the action object at
                            // every update, and releases the queue when the fade ends.
                            PanelBorderMgr.Instance.LoadingComplete();
                            iTween.ValueTo(item._targetObject, iTween.Hash("from", 1f, "to", 0f, "time", 1f, "onupdate", item._targetFunc, "onupdatetarget", item.ActionObject, 
                                "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        else
                        {
                            actionComplete();
                        }
                    break;
                    case PuzzleViewItemState2.ItemView:
                        if (item._targetObject != null)
                        {
                            // ItemView starts a 0.2 s pop to full scale but completes immediately,
                            // so the next step runs while the target is still scaling.
                            iTween.ScaleTo(item._targetObject, iTween.Hash("time", 0.2f, "scale", new Vector3(1f, 1f, 1f), 
                                "easeType", "easeInExpo", "islocal", true));
                            actionComplete();
                        }
                        else
                        {
                            actionComplete();
                        }
                    break;
                    case PuzzleViewItemState2.InitBoxPos:
                        if(item._targetObject != null && item.ActionObject != null)
                        {
                            // Reads the block index from the target's BlockInterface, and the
                            // puzzle controller places the reward object at that block.
                            int idx = item._targetObject.GetComponent<BlockInterface>().blockindex;

                            P3GlobalBattleDatas._puzzleController.InitRewardItemPos(item.ActionObject, idx);
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.ElementAni:
                        if (item._targetObject != null)
                        {
                            // ElementAni hides every effect on the target, moves the target to
                            // Param.movePosVector, then calls Init with is_value and element_type.
                            item._targetObject.GetComponent<ElementEffectMgr>().HideAll();
                            item._targetObject.transform.localPosition = item.Param.movePosVector;
                            item._targetObject.GetComponent<ElementEffectMgr>().Init(item.Param.is_value, item.Param.element_type);
                            actionComplete();
                        }
                        else
                            actionComplete();
                    break;
                    case PuzzleViewItemState2.GetItemWaitAni:
                        if(item.ActionObject != null)
                        {
                            // Param.type is used here as an AniType index.
                            int aniIndex = item.Param.type;
                            NewBattleCharacter charNaein = item.ActionObject.GetComponentInChildren<NewBattleCharacter>();
                            if (charNaein)
                            {
                                charNaein.PlayAni((AniType)aniIndex);
                            }
                            // The queue is held for ani_time whether or not a character was found.
                            Invoke("actionComplete", item.Param.ani_time);

                            // 오토모드 빼고는 걸어오는 액션 중간에 눌러 질 수 있으므로 백업 해둔다.
                            if(SystemSettingMgr.bAutoPuzzle == false)
                            {
                                // Outside auto mode the object and animation are saved, so WalkEnd
                                // can stop the character two seconds later if it is still playing
                                // this animation. The fields keep these values after WalkEnd runs,
                                // until the next manual-mode GetItemWaitAni overwrites them.
                                backUpObject = item.ActionObject;
                                backupOption = aniIndex;
                                Invoke("WalkEnd", 2f);
                            }
                        }
                        else
                            actionComplete();
                    break;
                    case PuzzleViewItemState2.BoxAni:
                        if (item._targetObject != null)
                        {
                            // BoxAni squashes the target's local scale to (0, 0, 1) over 0.5 s
                            // while the queue moves on immediately.
                            iTween.ScaleTo(item._targetObject, iTween.Hash("time", 0.5f, "scale", new Vector3(0f, 0f, 1f), 
                                "easeType", "easeOutInBack", "islocal", true));
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.DropBoxAni:
                        if(item.ActionObject != null)
                        {
                            // DropBoxAni bounces the action object to local (0, 0, -100) over 1 s
                            // and holds the queue until the tween ends.
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", 0f, "y", 0f, "z", -100f, "time", 1f, 
                                "easeType", "easeOutBounce", "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.OpenBoxAni:
                        if(item.ActionObject != null)
                        {
                            // OpenBoxAni plays the "wood_chest_open" clip and uses that clip's
                            // length as the tween time, so the move to z -200 and the opening
                            // finish together.
                            SmoothMoves.BoneAnimation ani = item.ActionObject.GetComponent<SmoothMoves.BoneAnimation>();
                            ani.Play("wood_chest_open");
                            float aniTime = ani["wood_chest_open"].length;
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", 0f, "y", 0f, "z", -200f, "time", aniTime, "easeType", "easeOutBounce", "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.ShowItem:
                        if (item._targetObject != null)
                        {
                            // Reveals the dropped item through Param.drop_item, then bounces the
                            // action object to local (0, 0, -100) over 1 s and completes from
                            // oncomplete.
                            item.Param.drop_item.ShowItem();
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", 0f, "y", 0f, "z", -100f, "time", 1f, 
                                "easeType", "easeOutBounce", "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.InitBox:
                        if(item.ActionObject != null)
                        {
                            if (item._targetObject != null)
                            {
                                // InitBox puts the chest back on its "wood_chest" clip and then
                                // notifies the target.
                                SmoothMoves.BoneAnimation ani = item.ActionObject.GetComponent<SmoothMoves.BoneAnimation>();
                                ani.Play("wood_chest");
                                item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                            }
                            actionComplete();
                        }
                    break;
                    case PuzzleViewItemState2.DisplayGainItem:
                        if (item._targetObject != null)
                        {
                            // DisplayGainItem only sends the message and leaves isRunning set.
                            // Later steps wait until something else reaches actionComplete, such
                            // as one of the OnClicked_ handlers or CoroutineComplete.
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                    break;
                    case PuzzleViewItemState2.EnterAni:
                        // 퍼즐 스테이지 입장 연출
                        P3GlobalBattleDatas._puzzlelogic.EnterDungeonAni(gameObject, "actionComplete");
                        // During the puzzle tutorial, floors 1 and 2 each start their own scenario
                        // alongside the entry animation.
                        if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
                        {
                            if(P3GlobalDatas.currTowerFloor == 1)
                                PuzzleTutorialMgr.Instance.Scenario1Start();
                            else if(P3GlobalDatas.currTowerFloor == 2)
                                PuzzleTutorialMgr.Instance.Scenario2Start();
                        }

                        // 원로.. 솔직히 무리수다.
                        if(P3GlobalDatas.currTowerFloor == 5)
                        {
                            if(P3GlobalDatas.currTowerType == eTowerType.Normal)
                            { 
                                // On floor 5 of a Normal tower, the entry tutorial starts only
                                // while the Floor5Enter flag is still false.
                                if(P3TutorialMgr.GetTutorialBoolFlag(eTutorialBoolType.Floor5Enter) == false)
                                {
                                    PuzzleTutorialMgr.Instance.Enter_Floor5_Start();
                                }
                            }
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.ClearAni:
                        if(item.ActionObject != null)
                        {
                            // ClearAni sends the message first. It then moves the action object
                            // linearly to local z -700 over Param.ani_time and releases the queue
                            // on oncomplete.
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);

                            // 클리어시 문이 올라가는 문제에 따라 이동시점 재조정.
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", 0f, "y", 0f, "z", -700f, "time", item.Param.ani_time, 
                                "easeType", "linear", "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.MoveDoorCenter:
                        if(item.ActionObject != null)
                        {
                            // MoveDoorCenter moves the action object to local (0, 360, -500) with
                            // easeOutExpo over 1 s and holds the queue until it arrives.
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", 0, "y", 360, "z", -500f, "time", 1f, "easeType", 
                                "easeOutExpo", "islocal", true, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.MoveCenterBg:
                        if(item.ActionObject != null)
                        {
                            // MoveCenterBg computes a background offset from the navi tile's
                            // position, the panel's camera base x and the tile width.
                            int navipos = P3GlobalBattleDatas._puzzlelogic.naviPos;
                            Vector3 navitile_pos = P3GlobalBattleDatas._puzzlelogic.GetPosition(navipos);
                            int camera_x = P3GlobalBattleDatas._puzzlelogic.puzzle_panel.GetCameraBaseX();
                            int tile_width = P3GlobalBattleDatas._puzzlelogic.tile_width;

                            Vector3 temp_pos = P3GlobalBattleDatas._puzzlelogic.navi_tile.transform.localPosition;
                            // Example: camera_x 360, tile_width 120 and a navi x of 2 give 360 -
                            // 60 - 240 = 60. The y is kept from the navi tile's own local
                            // position.
                            temp_pos.x  = (camera_x - tile_width*0.5f) - navitile_pos.x * tile_width;
                            // Both coordinates are multiplied by 10, the same factor that
                            // ZoomInPuzzleRoot applies to the root scale, so 60 becomes 600. The y
                            // is also negated.
                            float fPositionX = temp_pos.x * 10f;
                            float fPositionY = -temp_pos.y * 10f;

                            // Records the position before the move, because MoveBackBg returns to
                            // whatever was last stored here. A MoveCenterBg step therefore has to
                            // run before its MoveBackBg.
                            P3GlobalBattleDatas._puzzlelogic.vOriginalPuzzlePosition = item.ActionObject.transform.localPosition;
                            iTween.MoveTo(item.ActionObject, iTween.Hash("x", fPositionX, "y", fPositionY, "z", 1, "time", 0.5f, "easeType", 
                                iTween.EaseType.linear, "islocal", true));
                        }
                        // The queue is released at once while the 0.5 s move continues.
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.MoveBackBg:
                        if(item.ActionObject != null)
                        {
                            Vector3 originpos = P3GlobalBattleDatas._puzzlelogic.vOriginalPuzzlePosition;
                            // MoveBackBg tweens back to the stored position over 0.5 s and
                            // releases the queue at once.
                            iTween.MoveTo(item.ActionObject, iTween.Hash("position", originpos, "time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", true));
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.ZoomInCamera:
                        if(item.ActionObject != null)
                        {
                            // ZoomInCamera tweens a value from 1 to 0.75 over 1 s on this object.
                            // Each update reaches UpdateBattleCameraZoom, which writes the value
                            // straight into the battle camera's orthographicSize. The action
                            // object is only null-checked here and is not tweened.
                            iTween.ValueTo(gameObject, iTween.Hash("from", 1f, "to", 0.75f, "time", 1f, "easeType", iTween.EaseType.linear, 
                                "onupdate", "UpdateBattleCameraZoom", "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.ZoomOutCamera:
                        if(item.ActionObject != null)
                        {
                            // ZoomOutCamera runs the same tween in reverse, from 0.75 back to 1,
                            // and releases the queue when it ends.
                            iTween.ValueTo(gameObject, iTween.Hash("from", 0.75f, "to", 1f, "time", 1f, "easeType", iTween.EaseType.linear, 
                                "onupdate", "UpdateBattleCameraZoom", "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                    break;
                    case PuzzleViewItemState2.ZoomInPuzzleRoot:
                        if(item.ActionObject != null)
                        {
                            // ZoomInPuzzleRoot scales x and y to 10 over 0.5 s and releases the
                            // queue immediately.
                            iTween.ScaleTo(item.ActionObject, iTween.Hash("x", 10, "y", 10, "z", 1, "time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", true));
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.ZoomOutPuzzleRoot:
                        if(item.ActionObject != null)
                        {
                            // ZoomOutPuzzleRoot scales back to 1 over 0.5 s, also without waiting.
                            iTween.ScaleTo(item.ActionObject, iTween.Hash("x", 1, "y", 1, "z", 1, "time", 0.5f, "easeType", iTween.EaseType.linear, "islocal", true));
                        }
                        actionComplete();
                    break;
                    case PuzzleViewItemState2.HPHighLight:
                        if (item._targetObject != null)
                        {
                            // HPHighLight tweens a value from 0.8 to 0 over 0.8 s, calling
                            // _targetFunc on the target itself at each update. The queue is
                            // released immediately.
                            iTween.ValueTo(item._targetObject, iTween.Hash("from", 0.8f, "to", 0f, "easeType", "easeInQuad", "time", 0.8f, "onupdate", item._targetFunc));
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.MoveHPMark:
                        if(item.ActionObject != null)
                        { 
                            // MoveHPMark first snaps the mark to the navi tile's world position
                            // raised by 0.3 units, keeping the mark's own z.
                            string easeType = "easeOutQuart";
                            // Navi의 위치로 옮기고 시작
                            item.ActionObject.transform.position = new Vector3(P3GlobalBattleDatas._puzzlelogic.navi_tile.transform.position.x, 
                                                                               P3GlobalBattleDatas._puzzlelogic.navi_tile.transform.position.y + 0.3f, 
                                                                               item.ActionObject.transform.position.z);

                            // 아이템 타입에 따라 애니메이션을 별도로 재생
                            if(item.Param.type == 1)                    // 속성 획득
                            {
                                // An element mark (type 1) is initialised with a third argument of
                                // false and scaled to zero, so it stays invisible until the
                                // delayed ScaleTo below.
                                item.ActionObject.GetComponent<ElementEffectMgr>().Init(item.Param.is_value, item.Param.element_type, false);
                                item.ActionObject.transform.localScale = Vector3.zero;
                            }
                            else if(item.Param.type == 0)               // 체력 획득
                            {
                                // Type 0 is only activated, type 7 gets no setup, and every other
                                // type shows its item through BlockItemMgr.
                                item.ActionObject.SetActive(true);
                            }
                            else if(item.Param.type != 7)
                            {
                                item.ActionObject.GetComponent<BlockItemMgr>().ShowItem();
                            }

                            // 시작지점을 정해준다.
                            Vector3 startPos = item.ActionObject.transform.localPosition;
                            Vector3[] movePath = new Vector3[3];
                            // 가로로 흔들어주자.
                            float horizontalOffset = 0.7f;
                            if(item.Param.MoveCount == 2 || item.Param.MoveCount == 3)
                                horizontalOffset = horizontalOffset * -1f;

                            float horizontal = Mathf.Lerp(startPos.x, 0f, horizontalOffset);
                            movePath[0] = startPos;
                            movePath[1] = new Vector3(horizontal, 0f, item.Param.movePosVector.z);
                            movePath[2] = item.Param.movePosVector;
                            // 그지점으로 이동시킨다.
                            iTween.MoveTo(item.ActionObject, iTween.Hash( "position", item.Param.movePosVector, "time", item.Param.ani_time, "islocal", true,
                                                                          "easeType", easeType, "delay", item.Param.ani_time, "oncomplete", item._targetFunc, "oncompletetarget", item._targetObject));

                            // 속성만 커지게 애니메이션을 가지고 있다... 이런젠장.
                            if(item.Param.type == 1)
                            {
                                // The move above waits ani_time, travels for ani_time, then calls
                                // _targetFunc on the target. With an ani_time of 0.3 the mark
                                // starts at 0.3 s and lands at 0.6 s. This zero-length ScaleTo
                                // uses the same delay, so an element mark jumps from zero to 66 x
                                // 66 as its move begins.
                                iTween.ScaleTo(item.ActionObject, iTween.Hash("delay", item.Param.ani_time, "time", 0f, "scale", new Vector3(66f, 66f, 1f), "easeType", "easeOutQuad"));
                            }
                        }
                        // The queue is released at once, so the mark's flight and its callback
                        // happen while later steps run.
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.CommonDelay:
                        // CommonDelay only holds the queue for Param.ani_time seconds.
                        Invoke("actionComplete", item.Param.ani_time);
                        break;
                    case PuzzleViewItemState2.ElementHeal:
                        // 실제적인 처리..
                        NewBattleManager.Instance.GainHP(NewBattleManager.Instance.HpRecoveryElement);
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.ElementAttUpBySword:
                        // A sword pickup raises map power by a fixed 0.05 and adds element_type to
                        // the hero skill elements. Both are skipped when the target is null, and
                        // the queue is released either way.
                        if(item._targetObject != null)
                        {
                            // 맵의 파워가 조금 오르게 해준다.(Power모델링 처리)
                            P3GlobalBattleDatas._puzzlelogic.map_info_mgr.SetPower(0.05f);
                                                           
                            // 배틀매니저의 속성효과 갱신
                            NewBattleManager.Instance.AddHeroSkillElement(item.Param.element_type);
                        }

                        actionComplete();
                        break;
                    case PuzzleViewItemState2.ElementAttDownBySword:
                        if(item._targetObject != null)
                        {
                            // 맵의 파워가 조금 내려가게 해준다.(Power모델링 처리)
                            float fRatio = item.Param.ani_time;
                            // Param.ani_time is used here as a ratio. For example, 0.1 lowers map
                            // power by 0.1 and passes -0.1 with is_value to
                            // UpdatePartyAllElementRate.
                            bool isValue = item.Param.is_value;
                            P3GlobalBattleDatas._puzzlelogic.map_info_mgr.SetPower(-fRatio);

                            // 배틀매니저의 속성효과 갱신
                            NewBattleManager.Instance.UpdatePartyAllElementRate(-fRatio, isValue);
                        }

                        actionComplete();
                        break;
                    case PuzzleViewItemState2.ElementAttUp:
                    break;
                    case PuzzleViewItemState2.ElementAttDown:
                    break;
                    case PuzzleViewItemState2.ElementFail:
                    break;
                    
                    // 배경불러오기
                    case PuzzleViewItemState2.BattleBackGroundIn:
                        if (item.ActionObject != null)
                        {
                            // The scale is captured before reparenting. Unity keeps the world
                            // transform when the parent changes, so the local scale would
                            // otherwise shift; it is restored below.
                            Vector3 orgImageScale = item.ActionObject.transform.localScale;
                            // 현재 아이템이 놓여질 위치를 구한다.
                            BlockInterface block = P3GlobalBattleDatas._puzzlelogic.GetBlock(P3GlobalBattleDatas._puzzlelogic.naviPos);

                            // 이미지 오브젝트를 옮기고
                            item.ActionObject.transform.parent = block.gameObject.transform;
                            // Places the image at the centre of the navi's block, at z -60.
                            item.ActionObject.transform.localPosition = new Vector3(0, 0, -60);
                            
                            // 사이즈 변경후
                            item.ActionObject.transform.localScale = orgImageScale;
                            item.ActionObject.SetActive(true);

                            // 애니메이션을 실행시킨다.
                            SmoothMoves.BoneAnimation[] anims = item.ActionObject.GetComponentsInChildren<SmoothMoves.BoneAnimation>();
                            SmoothMoves.BoneAnimation anim = null;
                            for(int i = 0; i < anims.Length; ++i)
                            {
                                // The first child animation whose object name contains "d_" is the
                                // one that gets faded in, because the loop stops at the first
                                // match.
                                if(anims[i].gameObject.name.Contains("d_"))
                                {
                                    anim = anims[i];
                                    break;
                                }
                            }
                            anim.Play();
                            anim.updateColors = true;

                            // Fades the colour's alpha from 0 to 1 over 0.5 s through SetMeshColor
                            // on the animation's object, then releases the queue.
                            iTween.ValueTo(anim.gameObject,
                                iTween.Hash("from", new Color(1f, 1f, 1f, 0f), "to", new Color(1f, 1f, 1f, 1f), "time", 0.5f,
                                "onupdate", "SetMeshColor",
                                "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        else
                            actionComplete();
                        break;
                    case PuzzleViewItemState2.MoveCameraToTarget:
                        if(item.ActionObject != null)
                        {
                            Vector3 pos = item.Param.movePosVector;
                            // MoveCameraToTarget moves _targetObject, not the action object (which
                            // is only null-checked), to Param.movePosVector in local space over
                            // 0.2 s.
                            iTween.MoveTo(item._targetObject, iTween.Hash("x", pos.x, "y", pos.y, "z", pos.z, "easeType", iTween.EaseType.easeOutQuad, "islocal", true, "time", 0.2f, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        else
                            actionComplete();
                        break;
                    case PuzzleViewItemState2.MoveToDoor:
                        // MoveToDoor hands Param.LastNaviPos to MovePosForIndex and completes in
                        // the same frame.
                        int LastNaviPos = item.Param.LastNaviPos;
                        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(LastNaviPos);
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.BattleBackGroundOut_PLAYANI:
                        {
                            if(item.ActionObject != null)
                            {
                                // Plays "New Clip" on the first BoneAnimation found under the
                                // action object, then releases the queue at once.
                                SmoothMoves.BoneAnimation anim = item.ActionObject.GetComponentInChildren<SmoothMoves.BoneAnimation>();
                                anim.Play("New Clip");     // Play() 같은 시점에 호출하여도 됨
                            }
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.BattleBackGroundOut:
                        // 데미지가 나오는 타이밍에 배경을 끄자.
                        if(item.ActionObject != null)
                        {
                            SmoothMoves.BoneAnimation[] anims = item.ActionObject.GetComponentsInChildren<SmoothMoves.BoneAnimation>();
                            SmoothMoves.BoneAnimation anim = null;
                            for(int i = 0; i < anims.Length; ++i)
                            {
                                // This loop has no break, unlike the one in BattleBackGroundIn, so
                                // the last matching child is the one stopped.
                                if(anims[i].gameObject.name.Contains("d_"))
                                {
                                    anim = anims[i];
                                }
                            }
                            anim.Stop();
                            // The whole background object is hidden after its animation is
                            // stopped.
                            item.ActionObject.SetActive(false);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.BattleBackGroundOut_HIDE:
                        // 애니매이션을 돌리지 않고 그냥 자기자신 오브젝트만 꺼주면 됨
                        if(item.ActionObject != null)
                            item.ActionObject.SetActive(false);
                        actionComplete();
                        break;

                    case PuzzleViewItemState2.PuzzleBlockFadeIn:
                        if(item.ActionObject != null)
                        {
                            // Tweens to opaque white over 2 s; the queue does not wait for it.
                            TweenColor.Begin(item.ActionObject, 2f, new Color(1f, 1f, 1f, 1f));
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.PuzzleBlockFadeOut:
                        if(item.ActionObject != null)
                        {
                            // Fades to transparent over 2 s, again without holding the queue.
                            TweenColor.Begin(item.ActionObject, 2f, new Color(1f, 1f, 1f, 0f));
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.Show_TeamLevel:
                        if(item.ActionObject != null)
                        {
                            // Show_TeamLevel and Hide_TeamLevel only toggle the object's active
                            // state.
                            item.ActionObject.SetActive(true);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.Hide_TeamLevel:
                        if(item.ActionObject != null)
                        {
                            item.ActionObject.SetActive(false);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.WalkMove:
                        if(item.ActionObject != null)
                        {
                            NewBattleCharacter charNaein = item.ActionObject.GetComponentInChildren<NewBattleCharacter>();
                            if(charNaein)
                            {
                                //걷기 전에 기다리기로 했다가 아니라고 해서 방어코드. 
                                if (false == charNaein.IsMoveAni())
                                {
                                    // The walk starts only when no move animation is playing, so
                                    // back-to-back WalkMove steps do not restart the walk cycle.
                                    charNaein.PlayWalk(); 
                                }
                            }
                            iTween.EaseType moveType = iTween.EaseType.linear;
                            float duration = 0.2f;
                            Vector3 movePos = item._targetObject.transform.localPosition;
                            // The character and the camera share the linear ease and the 0.2 s
                            // duration, and CameraWalk runs from the current naviPos to
                            // Param.LastNaviPos, so both arrive together. The character tween's
                            // oncomplete releases the queue.
                            iTween.MoveTo(item.ActionObject, iTween.Hash("position", movePos, "easeType", moveType, "islocal", true, "time", duration, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                            P3GlobalBattleDatas._puzzlelogic.puzzle_panel.CameraWalk(P3GlobalBattleDatas._puzzlelogic.naviPos, item.Param.LastNaviPos, moveType, duration);
                        }
                        break;
                    case PuzzleViewItemState2.WalkEnd:
                        if(item.ActionObject != null)
                        {
                            NewBattleCharacter charNaein = item.ActionObject.GetComponentInChildren<NewBattleCharacter>();
                            if (charNaein != null)
                            {
                                charNaein.PlayStopIdle(); // 아이템 커튼 없앨 때마다 걷는 모습 슬슬 보이기 시작해서 땜빵
                                // 걸어온 후 멈춰설 수 있기 때문에 펀치는 여기에 있어야 한다.
                                // 펀치에서 타일 위치 리프레쉬 -> Idle 갱신..
                                int a_Naviposition = P3GlobalBattleDatas._puzzlelogic.naviPos;
                                int a_DoorPosition = P3GlobalBattleDatas._puzzlelogic.DoorPos;
                                // Away from the door tile the navi plays its punch animation; on
                                // the door tile it plays the win pose.
                                if(a_DoorPosition != a_Naviposition)
                                    P3GlobalBattleDatas._puzzlelogic.NaviPunchAni(0f);
                                else
                                    charNaein.PlayWin();
                            }
                            actionComplete();
                        }
                        break;
                    case PuzzleViewItemState2.Jump_Start:
                        {
                            if(item.ActionObject != null)
                            {
                                // Jump_Start builds a four-point path: the start, the start raised
                                // 200, the target raised 200 and the target. This gives an arc
                                // over 0.8 s.
                                iTween.EaseType moveType = iTween.EaseType.linear;
                                float duration = 0.8f;
                                Vector3 movePos = item._targetObject.transform.localPosition;

                                Vector3 item_pos = item.ActionObject.transform.localPosition;
                                Vector3[] path = new Vector3[] {
                                    item_pos,
                                    item_pos, 
                                    movePos, 
                                    movePos
                                };

                                path[1].y += 200;
                                path[2].y += 200;
                                Hashtable ht = new Hashtable();
                                // LeanTween options are passed in a Hashtable. onComplete on this
                                // object releases the queue, and easeOutBack shapes the arc.
                                ht.Add("onComplete", "actionComplete");
                                ht.Add("onCompleteTarget", gameObject);
                                ht.Add("ease", LeanTweenType.easeOutBack);
                                LeanTween.moveLocal(item.ActionObject, path, duration, ht);
                                // The camera follows from naviPos to LastNaviPos over the same 0.8
                                // s, with a linear ease.
                                P3GlobalBattleDatas._puzzlelogic.puzzle_panel.CameraWalk(P3GlobalBattleDatas._puzzlelogic.naviPos, item.Param.LastNaviPos, moveType, duration);
                            }
                        }
                    break;
                    case PuzzleViewItemState2.Jump_End:
                        if(item.ActionObject != null)
                        {
                            NewBattleCharacter charNaein = item.ActionObject.GetComponentInChildren<NewBattleCharacter>();
                            if (charNaein != null)
                            {
                                charNaein.PlayStopIdle(); // 아이템 커튼 없앨 때마다 걷는 모습 슬슬 보이기 시작해서 땜빵
                            }
                            // 걸어온 후 멈춰설 수 있기 때문에 펀치는 여기에 있어야 한다.
                            // 펀치에서 타일 위치 리프레쉬 -> Idle 갱신..
                            int a_Naviposition = P3GlobalBattleDatas._puzzlelogic.naviPos;
                            int a_DoorPosition = P3GlobalBattleDatas._puzzlelogic.DoorPos;
                            // The same door rule as WalkEnd applies: a punch away from the door, a
                            // win pose on it.
                            if(a_DoorPosition != a_Naviposition)
                                P3GlobalBattleDatas._puzzlelogic.NaviPunchAni(0f);
                            else
                                charNaein.PlayWin();
                            actionComplete();
                        }
                        break;
                    case PuzzleViewItemState2.InitTeleport:
                        if(item.Param != null)
                        {
                            // Param.type is used as the teleport block index. A null Param skips
                            // the setup, and the step still completes.
                            int teleportidx = item.Param.type;
                            P3GlobalBattleDatas._puzzleController.InitTeleportBlock(teleportidx);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.Teleport_Start:
                        if(item.ActionObject != null)
                        {
                            NaviManager naviMgr = P3GlobalBattleDatas._puzzlelogic.navi_tile.GetComponent<NaviManager>();
                            if(naviMgr != null)
                            {
                                Vector3 pos = item.ActionObject.transform.localPosition;
                                // The start effect is placed 30 units above the action object at z
                                // -60 and played, and the camera walks to LastNaviPos.
                                naviMgr.TeleportStart.transform.localPosition = new Vector3(pos.x, pos.y + 30, -60);
                                naviMgr.TeleportStart.gameObject.SetActive(true);
                                naviMgr.TeleportStart.Play(true);

                                P3GlobalBattleDatas._puzzlelogic.CameraWalk(item.Param.LastNaviPos);
                            }
                            
                            // Shrinks the object to (0, 0, 1) in 0.1 s and releases the queue when
                            // that ends.
                            iTween.ScaleTo(item.ActionObject, iTween.Hash( "dealy", 0.2f, "scale", new Vector3(0, 0, 1), 
                                "easeType", "easeOutQuad", "islocal", true, "time", 0.1f, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        break;
                    case PuzzleViewItemState2.Teleport_End:
                        if(item.ActionObject != null)
                        {
                            Vector3 pos = item._targetObject.transform.localPosition;
                            // Teleport_End snaps the object onto the target, plays the end effect
                            // 20 units above it, and scales back to 1 over 0.1 s before
                            // completing.
                            item.ActionObject.transform.localPosition = pos;

                            NaviManager naviMgr = P3GlobalBattleDatas._puzzlelogic.navi_tile.GetComponent<NaviManager>();
                            if(naviMgr != null)
                            {
                                naviMgr.TeleportEnd.transform.localPosition = new Vector3(pos.x, pos.y + 20, -60);
                                naviMgr.TeleportEnd.gameObject.SetActive(true);
                                naviMgr.TeleportEnd.Play(true);
                            }

                            NewBattleCharacter charNaein = item.ActionObject.GetComponentInChildren<NewBattleCharacter>();
                            if (charNaein != null)
                            {
                                charNaein.PlayStopIdle(); // 아이템 커튼 없앨 때마다 걷는 모습 슬슬 보이기 시작해서 땜빵
                            }
                            iTween.ScaleTo(item.ActionObject, iTween.Hash("scale", new Vector3(1, 1, 1), 
                                "easeType", "easeOutQuad", "islocal", true, "time", 0.1f, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        break;
                    case PuzzleViewItemState2.StartDrop:
                        if (item.ActionObject != null)
                        {
                            // StartDrop bounces the object to Param.movePosVector over 0.5 s and
                            // completes on arrival.
                            iTween.MoveTo(item.ActionObject, iTween.Hash("position", item.Param.movePosVector, "easeType", iTween.EaseType.easeOutBounce, "islocal", true, "time", 0.5f, "oncomplete", "actionComplete", "oncompletetarget", gameObject));
                        }
                        break;
                    case PuzzleViewItemState2.SystemMessage:
                        if (item.ActionObject != null)
                        { 
                            // Adds the message to TimeTextMgr, then records clear data for the
                            // same message_type.
                            item.ActionObject.GetComponent<TimeTextMgr>().AddSystemMessage(item.Param.message_type, item.Param.str, item.Param.type);
                            P3GlobalBattleDatas._puzzlelogic.GainClearData(item.Param.message_type);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.RotateNaviCharacter:
                        if(item.ActionObject != null)
                        {
                            // RotateNaviCharacter passes LastNaviPos and MoveCount to the
                            // PuzzleController found on the action object.
                            item.ActionObject.GetComponent<PuzzleController>().RotateNaviCharacter(item.Param.LastNaviPos, item.Param.MoveCount);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.OpenBlockEffect:
                        if(item._targetObject != null)
                        {
                            BlockInterface block = item._targetObject.GetComponent<BlockInterface>();
                            if(block != null)
                            {
                                // Open effects play only when TileLayer_1 is NONE. KEYMONSTER gets
                                // the boss effect, plain MONSTER gets none, and anything else gets
                                // the ordinary block effect. The message is sent whenever the
                                // target exists.
                                if(block.tileinfo.TileLayer_1 == BlockState.NONE)
                                {
                                    if(block.tileinfo.ItemLayer_2 == BlockState.MONSTER || block.tileinfo.ItemLayer_2 == BlockState.KEYMONSTER)
                                    {
                                        if(block.tileinfo.ItemLayer_2 == BlockState.KEYMONSTER)
                                            P3GlobalBattleDatas._puzzlelogic.BlockOpenEffectMgr.PlayOpenBossEffect(block.gameObject.transform.localPosition);
                                    }
                                    else
                                        P3GlobalBattleDatas._puzzlelogic.BlockOpenEffectMgr.PlayOpenBlockEffect(block.gameObject.transform.localPosition);
                                }
                            }
                            item._targetObject.SendMessage(item._targetFunc, SendMessageOptions.DontRequireReceiver);
                        }
                        actionComplete();
                        break;
                    case PuzzleViewItemState2.GainChestEffect:
                    case PuzzleViewItemState2.PowerUpEffect:
                    case PuzzleViewItemState2.HealEffect:
                    case PuzzleViewItemState2.PowerDownEffect:
                    case PuzzleViewItemState2.AllMarkFootPrintEffect:
                    case PuzzleViewItemState2.RemoveFootPrintEffect:
                    case PuzzleViewItemState2.TeleportEffect:
                    case PuzzleViewItemState2.MoveCountLeakEffect:
                    case PuzzleViewItemState2.FreezeEffect:
                    case PuzzleViewItemState2.SilenceEffect:
                    case PuzzleViewItemState2.BlindEffect:
                    case PuzzleViewItemState2.InvincibilityEffect:
                    case PuzzleViewItemState2.RegenerationEffect:
                    case PuzzleViewItemState2.CooltimeResetEffect:
                    case PuzzleViewItemState2.ChickenEffect:
                        // Six of these states first add a numeric buff to puzzleSkillBuff; the
                        // rest only play their effect.
                        if(item.State == PuzzleViewItemState2.SilenceEffect)            // action load can not effect skill   
                            NewBattleManager.Instance.puzzleSkillBuff.Add(24);
                        else if(item.State == PuzzleViewItemState2.BlindEffect)            // action load can not effect skill   
                            NewBattleManager.Instance.puzzleSkillBuff.Add(25); 
                        else if(item.State == PuzzleViewItemState2.InvincibilityEffect)            // action load can not effect skill   
                            NewBattleManager.Instance.puzzleSkillBuff.Add(17); 
                        else if(item.State == PuzzleViewItemState2.RegenerationEffect)            // action load can not effect skill   
                            NewBattleManager.Instance.puzzleSkillBuff.Add(4);
                        else if(item.State == PuzzleViewItemState2.CooltimeResetEffect)             // action only effect
                        {
                            NewBattleManager.Instance.puzzleSkillBuff.Add(999);                    // COOL_TIME_RESET = 999
                            // Unlike CoroutineAction, this path also resets cooldowns right away
                            // through PuzzleCoolTimeReset.
                            NewBattleManager.Instance.PuzzleCoolTimeReset();
                        }
                        else if(item.State == PuzzleViewItemState2.FreezeEffect)
                            NewBattleManager.Instance.puzzleSkillBuff.Add(23);
                        if (item.ActionObject != null)
                        {
                            BlockInterface block = item.ActionObject.GetComponent<BlockInterface>();
                            // Starts CoroutineEffect and leaves isRunning set, so the queue
                            // resumes only when something calls CoroutineComplete or
                            // actionComplete. With no action object the step completes at once.
                            StartCoroutine(P3GlobalBattleDatas._puzzleController.CoroutineEffect(item.State, block));
                        }
                        else
                            actionComplete();
                        break;
                }
            }
        }
    }

    #endregion Queue 처리부

    /// <summary>
    /// Public way for other components to release the current step.
    /// </summary>
    public void CoroutineComplete()
    {
        actionComplete();
    }
    
    /// <summary>
    /// Scheduled by Attack after the attack animation's length. It takes the character from the
    /// navi tile rather than from the step's action object.
    /// </summary>
    void AttackComplete()
    {
        NewBattleCharacter charNaein = P3GlobalBattleDatas._puzzlelogic.navi_tile.GetComponentInChildren<NewBattleCharacter>();
        charNaein.PlayIdle();

        actionComplete();
    }

    /// <summary>
    /// Receives iTween value updates from the camera zoom steps and writes them as the absolute
    /// orthographicSize.
    /// </summary>
    void UpdateBattleCameraZoom(float fzoom)
    {
        P3GlobalBattleDatas._puzzlelogic.battleCamera.orthographicSize = fzoom;
    }

    /// <summary>
    /// Clears next_dungeon to -1, closes the reward window and releases the queue.
    /// </summary>
    void OnClicked_GetReward()
    {
        P3GlobalBattleDatas._puzzlelogic.next_dungeon = -1;
        P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.OnClose();
        actionComplete();
    }

    void OnClicked_Retry()
    {
        // bIsDungeonLock stops repeat clicks once a choice has been accepted. It is set only on
        // the paths that succeed, so a rejected retry can be clicked again.
        if (NewBattleManager.Instance.bIsDungeonLock)
            return;

        //슈퍼보스 던전은 dp 없이 진행 가능하다. 따라서 retry 가 next 를 수행하게 된다.
        if(P3GlobalBattleDatas._puzzlelogic.iSuperBossIndex != 0)
        {
            // For a super boss, the queue is locked, closed and released with no DP check, and
            // next_dungeon is left unchanged.
            NewBattleManager.Instance.bIsDungeonLock = true;
            P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.OnClose();
            actionComplete();
            return;
        }

        // A retry targets the current floor again.
        P3GlobalBattleDatas._puzzlelogic.next_dungeon = P3GlobalBattleDatas._puzzlelogic.currentfloor;

        // The cost comes from the current dungeon's dp. For example, iDP 10 with dp 3 shows -3 at
        // the retry button, closes the window and releases the queue after 0.1 s. With iDP 2,
        // CannotRetry runs and nothing is locked.
        int dpNeeded = P3GlobalBattleDatas._puzzlelogic.tiDungeon.dp;
        if (P3GameMgr.Instance.iDP >= dpNeeded)
        {
            Transform trItemTarget = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>().goButtonRetry.transform;
            P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconDP, -dpNeeded, trItemTarget, 21);
            P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.OnClose();
            Invoke("actionComplete", 0.1f);
        }
        else
        {
            P3GlobalBattleDatas._puzzleController.CannotRetry();
            return;
        }

        // The lock is set after the release has already been scheduled, so clicks during the 0.1 s
        // delay are ignored.
        NewBattleManager.Instance.bIsDungeonLock = true;
    }

    /// <summary>
    /// Works like OnClicked_Retry but targets the following floor.
    /// </summary>
    void OnClicked_NextDungeon()
    {
        if (NewBattleManager.Instance.bIsDungeonLock)
            return;

        //슈퍼보스 던전은 dp 없이 진행 가능하다.
        if(P3GlobalBattleDatas._puzzlelogic.iSuperBossIndex != 0)
        {
            NewBattleManager.Instance.bIsDungeonLock = true;
            P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.OnClose();

            actionComplete();
            return;
        }
        // For example, currentfloor 4 sets next_dungeon to 5.
        P3GlobalBattleDatas._puzzlelogic.next_dungeon = P3GlobalBattleDatas._puzzlelogic.currentfloor + 1;
        
        // 다음층의 dp수치를 가져와서 충족 시키는지 확인한다.
        int dpNeeded;
        // The cost is asked of the controller for the next floor, rather than read from tiDungeon
        // as the retry does.
        dpNeeded = P3GlobalBattleDatas._puzzleController.GetNeedDungeonDP(P3GlobalBattleDatas._puzzlelogic.next_dungeon);
        if (P3GameMgr.Instance.iDP >= dpNeeded)
        {
            Transform trItemTarget = P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.go_UIReward.GetComponent<UIBattleRewardMgr>().goButtonNext.transform;
            P3ShowForGainMgr.Instance.ShowForGain(P3ShowForGainMgr.eIconType.iconDP, -dpNeeded, trItemTarget, 21);
            P3GlobalBattleDatas._puzzlelogic.reward_item_mgr.OnClose();

            Invoke("actionComplete", 0.1f);
        }
        else
        {
            P3GlobalBattleDatas._puzzleController.CannotRetry();
            return;
        }


        NewBattleManager.Instance.bIsDungeonLock = true;
    }
    /// <summary>
    /// Completion callback for the prologue scenario: unmutes the music player and releases the
    /// queue.
    /// </summary>
    void actionCompleteForBattleMusic()
    {
        P3MusicPlayer.Instance.Mute(false);
        isRunning = false;
    }

    /// <summary>
    /// Clears the flag unconditionally and does not know which step called it, so a late callback
    /// from an earlier step also ends whichever step is running at that moment.
    /// </summary>
    void actionComplete()
    {
        isRunning = false;
    }

    /// <summary>
    /// Runs 2 s after a manual-mode GetItemWaitAni. It stops the character into idle only if it is
    /// still playing the saved animation, leaving any newer animation alone.
    /// </summary>
    void WalkEnd()
    {
        int option = backupOption;
        if (option != -1 && backUpObject != null)
        {
            NewBattleCharacter charNaein = backUpObject.GetComponentInChildren<NewBattleCharacter>();
            if (charNaein)
            {
                if (charNaein.IsPlayAni((AniType)option))
                    charNaein.PlayStopIdle();
            }
        }
    }

    /// <summary>
    /// Shortcut for steps that need only an action object; target, function and parameters are all
    /// null.
    /// </summary>
    public void AddAction(PuzzleViewItemState2 state, GameObject actionObject)
    {
        AddAction(state, actionObject, null, null, null);
    }

    /// <summary>
    /// Steps are only queued here, never started; Update starts them one per frame in the order
    /// they were added.
    /// </summary>
    public void AddAction(PuzzleViewItemState2 state, GameObject actionObject, string targetFunc, GameObject targetObj, Parametas param = null)
    {
        PuzzleViewItem2 item = new PuzzleViewItem2();
        item.State = state;
        item.ActionObject = actionObject;
        item._targetFunc = targetFunc;
        item._targetObject = targetObj;
        item.Param = param;
        actionQueue.Enqueue(item);
    }

    public bool IsRunning()
    {
        // Counts only queued steps. The step being played has already been dequeued, so this can
        // return false while the last step is still animating.
        return actionQueue.Count > 0 ? true : false;
    }

    /// <summary>
    /// Coroutine form of the effect steps: it registers the same buffs, waits for CoroutineEffect
    /// to finish, then releases the queue. MoveCountLeakEffect is not listed here, so it falls to
    /// the default branch.
    /// </summary>
    public IEnumerator CoroutineAction(PuzzleViewItemState2 state, object param)
    {
        switch(state)
        {
            case PuzzleViewItemState2.GainChestEffect:
            case PuzzleViewItemState2.PowerUpEffect:
            case PuzzleViewItemState2.HealEffect:
            case PuzzleViewItemState2.PowerDownEffect:
            case PuzzleViewItemState2.AllMarkFootPrintEffect:
            case PuzzleViewItemState2.RemoveFootPrintEffect:
            case PuzzleViewItemState2.TeleportEffect:
            case PuzzleViewItemState2.FreezeEffect:
            case PuzzleViewItemState2.SilenceEffect:
            case PuzzleViewItemState2.BlindEffect:
            case PuzzleViewItemState2.InvincibilityEffect:
            case PuzzleViewItemState2.RegenerationEffect:
            case PuzzleViewItemState2.CooltimeResetEffect:
            case PuzzleViewItemState2.ChickenEffect:
                if(state == PuzzleViewItemState2.SilenceEffect)            // action load can not effect skill   
                    NewBattleManager.Instance.puzzleSkillBuff.Add(24);
                else if(state == PuzzleViewItemState2.BlindEffect)            // action load can not effect skill   
                    NewBattleManager.Instance.puzzleSkillBuff.Add(25);
                else if(state == PuzzleViewItemState2.InvincibilityEffect)            // action load can not effect skill   
                    NewBattleManager.Instance.puzzleSkillBuff.Add(17);
                else if(state == PuzzleViewItemState2.RegenerationEffect)            // action load can not effect skill   
                    NewBattleManager.Instance.puzzleSkillBuff.Add(4);
                else if(state == PuzzleViewItemState2.CooltimeResetEffect)             // action only effect
                {
                    NewBattleManager.Instance.puzzleSkillBuff.Add(999);                    // COOL_TIME_RESET = 999
                }
                else if(state == PuzzleViewItemState2.FreezeEffect)
                    NewBattleManager.Instance.puzzleSkillBuff.Add(23);
                // param has to be a GameObject or null. A null param skips the effect but still
                // completes.
                GameObject obj = (GameObject)param;
                if(obj != null)
                {
                    BlockInterface block = obj.GetComponent<BlockInterface>();
                    // Suspends this coroutine until the controller's CoroutineEffect has finished.
                    yield return StartCoroutine(P3GlobalBattleDatas._puzzleController.CoroutineEffect(state, block));
                }
                actionComplete();
                break;
            default:
                // Any other state releases the queue at once and yields a single frame.
                actionComplete();
                yield return null;
                break;
        }
    }
}
