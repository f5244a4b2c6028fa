/*
 * Tracks the castle's state and forwards open, play and info requests to the animation and
 * ready-panel managers; only CastlePlay changes the stored state.
 */
using UnityEngine;

public class CastleTotalMgr : MonoBehaviour {
	
	public enum CastleState
    {
        eIdle,
        ePlay,
        eHarvestable
    }
    public PanelCastleReadyMgr scriptReadyMgr;
    public CastleAniMgr scriptCastleAniMgr;

    public CastleState  nowCastleState;
	
	// Use this for initialization
	void Start () {
        nowCastleState = CastleState.eIdle; 
	}

    /// <summary>
    /// Plays the clip for the given state without storing that state in nowCastleState.
    /// </summary>
    public void CastleOpen(CastleState _myState)
    {
        scriptCastleAniMgr.OpenCastle(_myState);
    }

    public void CastlePlay()
    {
        scriptCastleAniMgr.PlayCastle();
        nowCastleState = CastleState.ePlay;
    }

    public void ReqCastleInfo()
    {
        scriptReadyMgr.InitComplete();
    }
}
