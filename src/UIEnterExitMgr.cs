/*
 * Slides a panel and its registered child objects in from, or out to, one side of the screen with
 * NGUI TweenPosition, blocking input through PanelBorderMgr meanwhile. OnEnter places everything
 * off screen, waits a frame, then tweens toward x = 0 with a growing delay; OnExit tweens the
 * objects in reverse order and the panel last. Only the final tween of a pass names a completion
 * method, which unblocks input, disables the component and forwards a SendMessage to the caller's
 * target. Wrappers holding each object and transform come from a static pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEnterExitObj
{
    public GameObject go;
    public Transform trans;

    public UIEnterExitObj()
    {
    }

    public void Reset()
    {
        go = null;
        trans = null;
    }
}
/// <summary>
/// Get reuses a queued wrapper or makes one when the queue is empty; Set resets a wrapper before
/// queueing it.
/// </summary>
public static class UIEnterExitObjPool
{
    static Queue<UIEnterExitObj> queueObjs = new Queue<UIEnterExitObj>();

    public static UIEnterExitObj Get()
    {
        if (queueObjs.Count == 0)
        {
            return new UIEnterExitObj();
        }

        return queueObjs.Dequeue();
    }

    public static void Set(UIEnterExitObj obj)
    {
        obj.Reset();
        queueObjs.Enqueue(obj);
    }

    public static void Clear()
    {
        foreach (UIEnterExitObj obj in queueObjs)
        {
            obj.Reset();
        }
    }
}

public class UIEnterExitMgr : MonoBehaviour
{
    public GameObject goPanel;
    public GameObject goBG0;

    bool _isRight;

    GameObject _enterTargetObject = null;
    string _enterTargetFunc = null;

    GameObject _exitTargetObject = null;
    string _exitTargetFunc = null;

    bool _isFirst;

    /// <summary>
    /// Off-screen offset in local units: entering objects start at plus or minus this x and exiting
    /// ones end there.
    /// </summary>
    float _fScreenWidth = 1024.0f;
    /// <summary>
    /// Tween length in seconds; the next field is the extra delay per step, so step 3 of a pass
    /// starts after 0.09 seconds.
    /// </summary>
    float _fTimeA = 0.30f;
    float _fDelayA = 0.03f;
    List<UIEnterExitObj> listMoveObjects = new List<UIEnterExitObj>();

    void OnDestroy()
    {
        ClearMoveObjects();
    }

    void Proc_FadeObject(UIEnterExitObj obj, bool isEnter, bool isLastObject)
    {
    }

    void Proc_MoveObject(GameObject go, bool isEnter, bool isRight, int iDelayRate, bool isLastObject, string targetFunc= null)
    {
        UIEnterExitObj obj = UIEnterExitObjPool.Get();
        obj.go = go;
        obj.trans = go.transform;

        Proc_MoveObject(obj, isEnter, isRight, iDelayRate, isLastObject,targetFunc);
    }
    /// <summary>
    /// On enter the x is first snapped to the starting side and the tween runs from there to x = 0;
    /// on exit it runs from the current position to the chosen side, keeping y and z. Only the last
    /// object of a pass gets this component as event receiver, so the completion method runs once
    /// per pass.
    /// </summary>
    void Proc_MoveObject(UIEnterExitObj obj, bool isEnter, bool isRight, int iDelayRate, bool isLastObject, string targetFunc = null)
    {
        if (isEnter == true)
        {
            obj.trans.localPosition = new Vector3(isRight == true ? _fScreenWidth : -_fScreenWidth, obj.trans.localPosition.y, obj.trans.localPosition.z);
        }

        // The target given to Begin is replaced by the from and to set right after;
        // ignoreTimeScale lets the tweens run even when Time.timeScale is 0.
        TweenPosition tp = TweenPosition.Begin(obj.go, _fTimeA, Vector3.zero);
        tp.from = obj.go.transform.localPosition;
        if (isEnter == true)
        {
            tp.to = new Vector3(0, obj.trans.localPosition.y, obj.trans.localPosition.z);
        }
        else
        {
            tp.to = new Vector3(isRight == true ? _fScreenWidth : -_fScreenWidth, obj.trans.localPosition.y, obj.trans.localPosition.z);
        }

        tp.method = UITweener.Method.EaseInOut;
        tp.delay = _fDelayA * iDelayRate;
        tp.ignoreTimeScale = true;

        if (isLastObject == true)
        {
            tp.eventReceiver = gameObject;
            tp.callWhenFinished = targetFunc;
        }
    }

    /// <summary>
    /// Unblocks input before notifying the caller, then clears the target so a later enter without
    /// one sends nothing.
    /// </summary>
    void OnEnterComplete()
    {
        PanelBorderMgr.Instance.BlockInput(false);
        if (_enterTargetObject != null)
        {
            _enterTargetObject.SendMessage(_enterTargetFunc, SendMessageOptions.DontRequireReceiver);
            _enterTargetObject = null;
            _enterTargetFunc = null;
        }

        enabled = false;
    }
    /// <summary>
    /// Puts the panel back at x = 0 and hides goBG0, notifies the caller, and only then unblocks
    /// input.
    /// </summary>
    void OnExitComplete()
    {
        goPanel.transform.localPosition = new Vector3(0, 0, goPanel.transform.localPosition.z);

        if (goBG0 != null)
        {
            if (goBG0.activeSelf == true)
            {
                goBG0.SetActive(false);
            }
        }

        if (_exitTargetObject != null)
        {
            _exitTargetObject.SendMessage(_exitTargetFunc, SendMessageOptions.DontRequireReceiver);
            _exitTargetObject = null;
            _exitTargetFunc = null;
        }
        PanelBorderMgr.Instance.BlockInput(false);
        enabled = false;
    }
    /// <summary>
    /// Moves the panel off screen only on a first entry; registered objects are always moved to the
    /// starting side.
    /// </summary>
    public void OnEnterReady(bool isFirst, bool bFromRight)
    {
        if (isFirst == true)
        {
            goPanel.transform.localPosition = new Vector3(bFromRight == true ? _fScreenWidth : -_fScreenWidth, 0, goPanel.transform.localPosition.z);
        }
        for (int i = 0; i < listMoveObjects.Count; i++)
        {
            if (listMoveObjects[i] == null)
            {
                continue;
            }

            listMoveObjects[i].trans.localPosition = new Vector3(bFromRight == true ? _fScreenWidth : -_fScreenWidth, listMoveObjects[i].trans.localPosition.y, listMoveObjects[i].trans.localPosition.z);
        }
    }

    /// <summary>
    /// Defaults slide in from the right as a first entry with no callback.
    /// </summary>
    public void OnEnter(bool isFirst = true, bool bFromRight = true, GameObject targetObject = null, string targetFunc = null)
    {
        PanelBorderMgr.Instance.BlockInput(true);
        _isRight = bFromRight;

        _enterTargetObject = targetObject;
        _enterTargetFunc = targetFunc;

        _isFirst = isFirst;
        OnEnterReady(_isFirst, _isRight);
        enabled = true;

        StartCoroutine(ProcEnter());
    }

    IEnumerator ProcEnter()
    {
        yield return new WaitForEndOfFrame();//UIAnchor로 인해 처음 위치 조정 될 때까지 한프레임 기다려준다.

        if (_isFirst == true)
        {
            if (goBG0 != null)
            {
                if (goBG0.activeSelf == false)
                {
                    goBG0.SetActive(true);
                }
            }
            // With no registered objects the panel's own tween must carry the completion callback;
            // otherwise the last object's tween does.
            if (listMoveObjects.Count == 0)
            {
                Proc_MoveObject(goPanel, true, _isRight, 0, true, "OnEnterComplete");

            }
            else
            {
                Proc_MoveObject(goPanel, true, _isRight, 0, false);
            }

        }
        else if (listMoveObjects.Count == 0)
        {
            // Not first and nothing to move: completes at once, and the caller's callback is sent.
            OnEnterComplete();
        }

        UIEnterExitObj obj;
        int iObjCount = 0;
        int i = 0;
        // Objects move in list order with delays 0, 0.03, 0.06 seconds and so on; the first starts
        // together with the panel.
        while (i < listMoveObjects.Count)
        {
            obj = listMoveObjects[i];

            Proc_MoveObject(obj, true, _isRight, iObjCount, (i + 1) == listMoveObjects.Count, "OnEnterComplete");

            iObjCount++;
            i++;
        }
    }

    /// <summary>
    /// With three registered objects, indices 2, 1 and 0 start at 0, 0.03 and 0.06 seconds and the
    /// panel follows at 0.09 carrying OnExitComplete.
    /// </summary>
    public void OnExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        PanelBorderMgr.Instance.BlockInput(true);
        _exitTargetObject = targetObject;
        _exitTargetFunc = targetFunc;

        UIEnterExitObj obj;
        int iObjCount = 0;

        for (int i = listMoveObjects.Count - 1; i >= 0; i--)
        {
            obj = listMoveObjects[i];

            Proc_MoveObject(obj, false, bToRight, iObjCount, false);
            iObjCount++;
        }

        Proc_MoveObject(goPanel, false, bToRight, iObjCount, true, "OnExitComplete");
    }

    /// <summary>
    /// Returns every non-null wrapper to the pool and empties the list; it also runs on destroy.
    /// </summary>
    public void ClearMoveObjects()
    {
        for (int i = 0; i < listMoveObjects.Count; i++)
        {
            if (listMoveObjects[i] == null)
            {
                continue;
            }

            UIEnterExitObjPool.Set(listMoveObjects[i]);
        }

        listMoveObjects.Clear();
    }

    /// <summary>
    /// isFirst puts the object at the front, so it moves first on entry and last among the objects
    /// on exit.
    /// </summary>
    public void AddMoveObjects(GameObject go, bool isFirst=false)
    {
        UIEnterExitObj obj = UIEnterExitObjPool.Get();
        obj.go = go;
        obj.trans = go.transform;

        if (isFirst == true)
        {
            listMoveObjects.Insert(0, obj);
        }
        else
        {
            listMoveObjects.Add(obj);
        }
    }
}
