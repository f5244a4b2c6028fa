/*
 * Scrolls scrollObj in local x through three stops, 1679, 0 and -1679, using linear iTween moves.
 * It messages goEventTargets at start and each time a lap ends. Each finished tween calls
 * ScrollFinish, which advances the state and starts the next move, so the loop runs without
 * outside calls.
 */
using UnityEngine;

public class DungeonScrollTexture : MonoBehaviour {

    public GameObject scrollObj;
    public GameObject[] goEventTargets;
    public string strEventMsg;

    Transform Trans;

    public enum eScrollState
    {
        Start,
        Middle,
        Finish,
    }
    public eScrollState curState = eScrollState.Start;
    public int speed = 50;
    int[] arrStepPos = { 1679, 0, -1679 };

    private void Awake()
    {
        Trans = scrollObj.transform;
    }
    // Use this for initialization
    void Start () {
        SendEventMsg();
        BeginScroll();
	}

    void SendEventMsg()
    {
        foreach (GameObject target in goEventTargets)
        {
            target.SendMessage(this.strEventMsg, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Steps forward from the inspector state before the first move; starting from Start, the first
    /// move goes to x 0.
    /// </summary>
    void BeginScroll()
    {
        int tNextState = (int)curState;
        tNextState++;

        curState = (eScrollState)tNextState;
        ScrollMove();
    }

    void NextState()
    {
        // At Finish the object is hidden, snapped back to x 1679 and shown again. The next
        // ScrollMove targets that same x, so that tween has no distance to cover before the move
        // to 0.
        if (curState == eScrollState.Finish)
        {
            //Send event to targets
            SendEventMsg();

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
