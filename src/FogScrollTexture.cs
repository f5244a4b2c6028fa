/*
 * Loops scrollObj in local x through 1680, 0 and -3300 using linear iTween moves. Each finished
 * tween calls ScrollFinish, which advances the state and starts the next move.
 */
using UnityEngine;

public class FogScrollTexture : MonoBehaviour {

    public GameObject scrollObj;

    public enum eScrollState
    {
        Start,
        Middle,
        Finish,
    }
    public eScrollState curState = eScrollState.Start;
    public int speed = 50;
    /// <summary>
    /// Indexed by eScrollState, so the stops follow the enum order Start, Middle, Finish.
    /// </summary>
    int[] arrStepPos = { 1680, 0, -3300 };
    public bool bRandScale = false;
    int iMaxCount = 0;

    Transform Trans;
    Vector3 localScale;

    private void Awake()
    {
        Trans = scrollObj.transform;
    }
    // Use this for initialization
    void Start () {
        BeginScroll();
	}

    void BeginScroll()
    {
        int tNextState = (int)curState;
        tNextState++;

        curState = (eScrollState)tNextState;
        ScrollMove();
    }

    void NextState()
    {
        // After reaching -3300, the object jumps back to x 1680, and the next tween targets that
        // same x before moving on to 0.
        if (curState == eScrollState.Finish)
        {
            curState = eScrollState.Start;

            //init position
            scrollObj.SetActive(false);
            scrollObj.transform.localPosition = new Vector3(arrStepPos[(int)curState], Trans.localPosition.y, Trans.localPosition.z);
            scrollObj.SetActive(true);
        }
        else
        {
            int tNextState = (int)curState;
            tNextState++;

            curState = (eScrollState)tNextState;
        }
    }

    void ScrollMove()
    {
        iTween.MoveTo(scrollObj, iTween.Hash("x", arrStepPos[(int)curState],
            "y", Trans.localPosition.y, "z", Trans.localPosition.z,
            "speed", speed, "easeType", "linear", "islocal", true,
            "oncomplete", "ScrollFinish", "oncompletetarget", this.gameObject));
    }

    void ScrollFinish()
    {
        NextState();

        ScrollMove();
    }

}
