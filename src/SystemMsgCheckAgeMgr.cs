/*
 * Fills an age-selection dialog for buying diamonds. The title, message and three age-bracket
 * buttons are labelled, and the two limited brackets show monthly yen caps from P3Constant. Each
 * button that is present is then bound to its own callback on the target object.
 */
using UnityEngine;

public class SystemMsgCheckAgeMgr : MonoBehaviour
{
    //---------------------------------------------------------------------------------------------

    public UILabel labelTitle;
    public UILabel labelMessage;

    public GameObject goButtonA;
    public UILabel labelButtonA;

    public GameObject goButtonB;
    public UILabel labelButtonB;

    public GameObject goButtonC;
    public UILabel labelButtonC;

    public GameObject goButtonCancel;

    //---------------------------------------------------------------------------------------------

    public void Init(GameObject targetObject, string targetFuncA, string targetFuncB, string targetFuncC, string targetFuncCancel)
    {
        labelTitle.text = Util.NSL("다이아 구입");
        labelMessage.text = Util.NSL("당신의 연령을 선택해 주세요.\n1개월에 살 수 있는 다이아는\n연령에 따라서 정해집니다.");
        // The {0} slot in the localized format takes the payment cap, so the localized text must
        // keep that placeholder.
        labelButtonA.text = string.Format(Util.NSL("16세미만\n1개월 {0}엔\n까지"), P3Constant.JAPAN_PAYMENT_LIMIT_1);
        labelButtonB.text = string.Format(Util.NSL("16세~19세\n1개월 {0}엔\n까지"), P3Constant.JAPAN_PAYMENT_LIMIT_2);
        labelButtonC.text = Util.NSL("20세이상\n제한 없음");

        // Buttons are optional and a missing one is skipped. The labels above are set
        // unconditionally, so they must be assigned.
        if (goButtonA != null)
            goButtonA.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncA);
        if (goButtonB != null)
            goButtonB.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncB);
        if (goButtonC != null)
            goButtonC.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncC);
        if (goButtonCancel != null)
            goButtonCancel.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncCancel);
    }

    //=============================================================================================
}
