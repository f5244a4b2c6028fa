/*
 * Shows the PVP result screen. Init fills the league, rating and DP labels from the shared PVP
 * manager and the game manager, and plays the win or lose bone animation according to
 * isWinAtLastPVP. It then wires the retry and exit buttons to the caller's OK and cancel handler
 * names.
 */
using UnityEngine;
using SmoothMoves;

public class SystemMsgPVPResultMgr : MonoBehaviour
{
    public BoneAnimation baPVPWinLose;

    public UISprite spritePVPLeagueIcon;
    public UILabel labelPVPLeagueName;
    public UILabel labelPVPRatingScore;
    public UILabel labelPVPRatingChange;
    public UILabel labelDPCurrent;
    public UILabel labelDPChange;

    public GameObject goButtonExit;
    public GameObject goButtonRetry;

    private P3PVPMgr _pvpMgr = null;
	
    //--------------------------------------------------------
    // 초기화.
    //--------------------------------------------------------
    public void Init(GameObject targetObject, string targetFuncOk, string targetFuncCancel)
    {
        _pvpMgr = P3GameMgr.Instance.pvpMgr;

        // The league icon is optional; without it, only the labels are filled.
        if (spritePVPLeagueIcon) {
            spritePVPLeagueIcon.spriteName = P3String.GetPVPLeagueIcon(_pvpMgr.leagueType, false);
        }
        labelPVPLeagueName.text = P3String.GetPVPLeagueName(_pvpMgr.leagueType, _pvpMgr.iLeagueGrade);
        labelPVPRatingScore.text = _pvpMgr.iRS.ToString();
        // A gain shows as e.g. "(+15)" only when it is positive; a zero or negative gain leaves
        // the label empty rather than showing a loss.
        if (_pvpMgr.iGainRSAtLastPVP > 0)
            labelPVPRatingChange.text = string.Format("(+{0})", _pvpMgr.iGainRSAtLastPVP.ToString());
        else
            labelPVPRatingChange.text = string.Empty;

        labelDPCurrent.text = P3GameMgr.Instance.iDP.ToString();
        if (_pvpMgr.iGainDPAtLastPVP > 0)
            labelDPChange.text = string.Format("(+{0})", _pvpMgr.iGainDPAtLastPVP.ToString());
        else
            labelDPChange.text = string.Empty;

        // 승패 애니메이션
        PlayPVPWinLoseAnimation();

        // 버튼 설정
        if (goButtonRetry != null)
        {
            // Retry maps to targetFuncOk and exit to targetFuncCancel; either button may be
            // absent.
            goButtonRetry.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk);
        }
        if (goButtonExit != null)
        {
            goButtonExit.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
        }
    }

    //--------------------------------------------------------
    // 애니메이션
    //--------------------------------------------------------

    // 승패 애니메이션.
    private void PlayPVPWinLoseAnimation()
    {
        // This relies on Init having set _pvpMgr first; calling it earlier would dereference null.
        if (_pvpMgr.isWinAtLastPVP)
            baPVPWinLose.Play("win");
        else
            baPVPWinLose.Play("lose");
    }
	
}
