/*
 * Drives the castle's bone animation from a castle state and runs two timed transitions; after
 * each transition's fixed 2.2-second wait it switches to the looping clip and tells readyMgr that
 * the step finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CastleAniMgr : MonoBehaviour {
	
	public SmoothMoves.BoneAnimation	baCastle;
	public PanelCastleReadyMgr readyMgr;
	
	void Start () {
	}

    public void OpenCastle(CastleTotalMgr.CastleState state)
    {
        // Any state outside the three listed cases leaves the current animation unchanged.
        switch (state)
        {
            case CastleTotalMgr.CastleState.eIdle:
                baCastle.animation.Play("idle");
                break;
            case CastleTotalMgr.CastleState.ePlay:
                baCastle.animation.Play("working");
                break;
            case CastleTotalMgr.CastleState.eHarvestable:
                baCastle.animation.Play("end");
                break;
        }
    }

    public void PlayCastle()
    {
        // Stopping the named coroutine first restarts the transition instead of running two
        // copies, which would each call PlayComplete.
        StopCoroutine("PlayCastleAni");
        StartCoroutine("PlayCastleAni");
    }


    IEnumerator PlayCastleAni()
    {
        baCastle.Play("change_work");
        yield return new WaitForSeconds(2.2f);
        baCastle.Play("working");
        readyMgr.PlayComplete();
        yield return 0;
    }

    public void CompleteCastle()
    {
        StopCoroutine("CompleteCastleAni");
        StartCoroutine("CompleteCastleAni");
    }

    IEnumerator CompleteCastleAni()
    {
        baCastle.Play("change_end");
        yield return new WaitForSeconds(2.2f);
        baCastle.Play("end");
        readyMgr.RewardComplete();
        yield return 0;
    }


}
