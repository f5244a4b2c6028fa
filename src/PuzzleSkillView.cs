/*
 * Queues animation steps for skill view objects and plays them one at a time from Update.
 * isRunning acts as a lock, and each step clears it when its tween completes, after its delay, or
 * at once. Callers enqueue PuzzleSkillViewItem records through the AddAction overloads, and Update
 * takes at most one item per frame. Some steps also send a named message to an optional target
 * object as they start.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class PuzzleSkillViewItem
{
    public PuzzleSkillViewItemState State;
    /// <summary>
    /// Stored by the count overloads, but Update never reads it.
    /// </summary>
    public int Count;
    public GameObject ActionObject;
    /// <summary>
    /// Column index used only by MoveLeft to compute the destination x; it stays 0 unless the
    /// four-argument count overload sets it.
    /// </summary>
    public int Row;

    /// <summary>
    /// Optional receiver of _targetFunc for the Appear, Disappear and LockAppear steps; with a null
    /// value no message is sent.
    /// </summary>
    public GameObject _targetObject = null;
    public string _targetFunc = null;
}

/// <summary>
/// Plays queued puzzle skill view actions one after another.
/// 
/// How to use: add the actions through the interface of AddAction
/// </summary>
public class PuzzleSkillView : MonoBehaviour {

    /// <summary>
    /// BLOCK_SIZE and LEFT_BLANK map a Row to a local x for MoveLeft.
    /// </summary>
    private const float BLOCK_SIZE = 80f;
    private const float LEFT_BLANK = -360f;

    bool isRunning = false;
    Queue<PuzzleSkillViewItem> actionQueue = new Queue<PuzzleSkillViewItem>();

    void OnDestroy()
    {
        // Pending steps are dropped with the component, so queued objects are neither animated nor
        // destroyed afterwards.
        actionQueue.Clear();
    }

    void Update()
    {
        // A new step starts only once the previous one has cleared isRunning.
        if (!isRunning)
        {
            if (actionQueue.Count > 0)
            {
                PuzzleSkillViewItem action = actionQueue.Dequeue();
                Debug.Log(((UnityEngine.Object)action.ActionObject).name);
                isRunning = true;
                switch (action.State)
                {
                    case PuzzleSkillViewItemState.Appear:
                        {

                            // The tween's completion callback releases the lock, and the target
                            // message is sent right away, not after the scale finishes.
                            iTween.ScaleTo(action.ActionObject, iTween.Hash(
                                "time", 0.1f,
                                "scale", new Vector3(10f, 10f, 10f),
                                "easeType", "easeOutQuad",
                                "oncomplete", "actionComplete",
                                "oncompletetarget", gameObject
                              ));

                            if (action._targetObject != null)
                            {
                                action._targetObject.SendMessage(action._targetFunc, SendMessageOptions.DontRequireReceiver);
                            }

                            break;
                        }
                    case PuzzleSkillViewItemState.Disappear:
                        {
                            if (action._targetObject != null)
                            {
                                action._targetObject.SendMessage(action._targetFunc, SendMessageOptions.DontRequireReceiver);
                            }

                            // The 0.1 s delay stands in for an animation, so the next step waits
                            // before starting.
                            Invoke("actionComplete", 0.1f);

                            break;
                        }
                    case PuzzleSkillViewItemState.Destroy:
                        {
                            GameObject.DestroyObject(action.ActionObject);
                            // The lock is released at once, so the next queued step can start on
                            // the following frame.
                            isRunning = false;
                            break;
                        }
                    case PuzzleSkillViewItemState.MoveLeft:
                        {
                            // Example: Row 0 moves to x -360, and Row 3 moves to 3*80-360 = -120,
                            // both in local space over 0.3 s.
                            iTween.MoveTo(action.ActionObject, iTween.Hash(
                                "time", 0.3f,
                                "x", (action.Row * BLOCK_SIZE + LEFT_BLANK),
                                "easeType", "easeOutQuad",
                                "islocal", true,
                                "oncomplete", "actionComplete",
                                "oncompletetarget", gameObject
                              ));
                            break;
                        }
                    case PuzzleSkillViewItemState.Count:
                        {
                            // A Count step is consumed without any animation and only frees the
                            // queue.
                            isRunning = false;
                            break;
                        }
                    case PuzzleSkillViewItemState.LockAppear:
                        {
                            if (action._targetObject != null)
                            {
                                action._targetObject.SendMessage(action._targetFunc, SendMessageOptions.DontRequireReceiver);
                            }

                            Invoke("actionComplete", 0.1f);
                            break;
                        }
                }
            }
        }
    }

    private void actionComplete()
    {
        isRunning = false;
    }

    public void AddAction(PuzzleSkillViewItemState state, GameObject actionObject)
    {
        // Steps added this way leave Count and Row at 0.
        AddAction(state, actionObject, null, null);
    }

    public void AddAction(PuzzleSkillViewItemState state, GameObject actionObject, string targetFunc, GameObject trargetObj)
    {
        PuzzleSkillViewItem action = new PuzzleSkillViewItem();
        action.State = state;
        action.ActionObject = actionObject;
        action._targetFunc = targetFunc;
        action._targetObject = trargetObj;
        actionQueue.Enqueue(action);
    }

    public void AddAction(PuzzleSkillViewItemState state, GameObject actionObject, int count)
    {
        AddAction(state, actionObject, count, 0);
    }

    /// <summary>
    /// Row only matters when state is MoveLeft; these overloads set no message target.
    /// </summary>
    public void AddAction(PuzzleSkillViewItemState state, GameObject actionObject, int count, int row)
    {
        PuzzleSkillViewItem action = new PuzzleSkillViewItem();
        action.State = state;
        action.ActionObject = actionObject;
        action.Count = count;
        action.Row = row;
        actionQueue.Enqueue(action);
    }
}
