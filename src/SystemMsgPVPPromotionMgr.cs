/*
 * Shows a PVP promotion or demotion notice: Init reads the current league and rating from the
 * shared PVP manager, and isUp only picks which message text is shown.
 */
using UnityEngine;

public class SystemMsgPVPPromotionMgr : MonoBehaviour
{
    public UISprite spritePVPLeagueIcon;
    public UILabel labelPVPLeagueName;
    public UILabel labelPVPRatingScore;
    public UILabel labelMessage;
    public GameObject goButtonClose;

    private P3PVPMgr _pvpMgr = null;
	
    //--------------------------------------------------------
    // 초기화.
    //--------------------------------------------------------
    public void Init(bool isUp,GameObject targetObject, string targetFuncClose)
    {
        _pvpMgr = P3GameMgr.Instance.pvpMgr;

        spritePVPLeagueIcon.spriteName = P3String.GetPVPLeagueIcon(_pvpMgr.leagueType, false);
        // Resizes the sprite to the size of the newly set league icon.
        spritePVPLeagueIcon.MakePixelPerfect();
        labelPVPLeagueName.text = P3String.GetPVPLeagueName(_pvpMgr.leagueType,_pvpMgr.iLeagueGrade);
        labelPVPRatingScore.text = _pvpMgr.iRS.ToString();
        if(isUp)
        {
            labelMessage.text = Util.NSL("승급을 축하합니다!", string.Empty);
        }
        else
        {
            labelMessage.text = Util.NSL("강등되었습니다!", string.Empty);
        }

        // 버튼 설정
        if (goButtonClose != null)
        {
            // This is skipped when no close button is assigned, which leaves the box with no close
            // handler.
            goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
        }
    }

}
