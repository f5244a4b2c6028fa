/*
 * Sets up the PVP matching wait box. Init reads the league name and rating score from the shared
 * PVP manager and adds a processing indicator under goIndicatorRoot. If a cancel button is
 * assigned, it receives the caller's object and cancel-handler name.
 */
using UnityEngine;

public class SystemMsgPVPMatchingMgr : MonoBehaviour
{
    public UILabel labelPVPLeagueName;
    public UILabel labelPVPRatingScore;
    public GameObject goIndicatorRoot;
    public GameObject goButtonCancel;

    private P3PVPMgr _pvpMgr = null;
	
    //--------------------------------------------------------
    // 초기화.
    //--------------------------------------------------------
    public void Init(GameObject targetObject, string targetFuncCancel)
    {
        _pvpMgr = P3GameMgr.Instance.pvpMgr;

        labelPVPLeagueName.text = P3String.GetPVPLeagueName(_pvpMgr.leagueType, _pvpMgr.iLeagueGrade);
        labelPVPRatingScore.text = _pvpMgr.iRS.ToString();

        // 로딩 인디케이터
        Util.AddPrefabsObject("UI/prefProcessingIndicator", goIndicatorRoot.transform);

        // 버튼 설정
        if (goButtonCancel != null)
        {
            goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
        }
    }

}
