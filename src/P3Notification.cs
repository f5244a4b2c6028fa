/*
 * Schedules and cancels local device notifications through a singleton that is created on first
 * use, survives scene loads and owns one ELANNotification component. TimerNoti handles each
 * resource that is enabled in settings and below its maximum. For each, it computes the seconds
 * until a full recharge and sends a notification under a fixed ID. The free element summon uses
 * the seconds until its next free time. ClearTimerNoti resends those same IDs and then cancels
 * them, and InitNotification runs that clear before scheduling.
 */
using System;
using UnityEngine;


public class P3Notification : MonoBehaviour
{
    /// <summary>
    /// The delay ClearTimerNoti uses when it resends each ID just before cancelling it.
    /// </summary>
    private const int temp_time = 2100000000;
	#region 싱글톤

	private static P3Notification instance = null;
    /// <summary>
    /// Static and assigned only inside the Instance getter, so Instance must have been read before
    /// updateNoti can use it.
    /// </summary>
    private static ELANNotification notification;

    #region 시스템

    public static P3Notification Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject gameObject = new GameObject();
                gameObject.name = "_P3Notification";
                instance = gameObject.AddComponent<P3Notification>();
                notification = (ELANNotification) gameObject.AddComponent<ELANNotification>();
					
                // Keeps the object and its notification component alive across scene loads.
                DontDestroyOnLoad(gameObject);
            }

            return instance;
        }
    }

    #endregion

	#endregion

    private void updateNoti(int id, int delay, string title, string msg)
    {
        // A negative delay, such as a summon time already past, sends nothing, while zero is still
        // sent.
        if (delay < 0 )
        {
            return;
        }

        notification.title = title;
        notification.ID = id;
        notification.useSound = true;
        notification.useVibration = true;
        notification.delayTypeTime = EnumTimeType.TimerSecond;
        notification.delay = delay;
        notification.message = msg;
        // The one shared component is reused, so each call overwrites the previous field values
        // before sending under the given ID.
        notification.send();
    }


    private string GetTitle()
    {
        return "ぽけっとアドベンチャー";
    }


    public void TimerNoti()
    {
        // Nothing is scheduled when the server is not in use.
        if (P3GlobalDatas.bUseServer == false)
        {
            return;
        }

        string strTitle = GetTitle();

        // DP 
        if ((SystemSettingMgr.bAlarm_DP == true) && (P3GameMgr.Instance.iDP < P3GameMgr.Instance.iMaxDP))
        {
            // The total wait is the per-point recharge time multiplied by the missing points; for
            // example, a per-point time of 300 with 4 points missing gives 1200 seconds.
            int iTime = P3Constant.DEFAULT_DP_RECHARGE_TIME * (P3GameMgr.Instance.iMaxDP - P3GameMgr.Instance.iDP);
            updateNoti(100040, iTime, strTitle, Util.NSL("DP가 모두 회복 되었습니다.", "ポーションの回復が完了しました。"));
        }

        // BP
        if ((SystemSettingMgr.bAlarm_BP == true) && (P3GameMgr.Instance.iBP < P3GameMgr.Instance.iMaxBP))
        {
            int iTime = P3Constant.DEFAULT_BP_RECHARGE_TIME * (P3GameMgr.Instance.iMaxBP - P3GameMgr.Instance.iBP);
			updateNoti(100041, iTime, strTitle, Util.NSL("BP가 모두 회복 되었습니다.", "ポーションの回復が完了しました。"));
        }

        // SP
        if ((SystemSettingMgr.bAlarm_SP == true) && (P3GameMgr.Instance.iSP < P3GameMgr.Instance.iMaxSP))
        {
            int iTime = P3Constant.DEFAULT_SP_RECHARGE_TIME * (P3GameMgr.Instance.iMaxSP - P3GameMgr.Instance.iSP);
			updateNoti(100042, iTime, strTitle, Util.NSL("SP가 모두 회복 되었습니다.", "ポーションの回復が完了しました。"));
        }

        // Element Summon
        if (SystemSettingMgr.bAlarm_Element_Summon == true && P3GameMgr.Instance.IsFreeSummonByElement() == false)
        {
            // The value can be negative if the stored time has already passed, and updateNoti then
            // drops it.
            int iTime = GetTotalSeconds(P3GameMgr.Instance.dtNextFreeSummonByElement);
			updateNoti(100044, iTime, strTitle, Util.NSL("무료 정수 소환이 가능합니다.", "무료 정수 소환이 가능합니다."));
        }

    }


    public void ClearTimerNoti()
    {
        string strTitle = GetTitle();
        updateNoti(100040, temp_time, strTitle, Util.NSL("DP가 모두 회복 되었습니다.", "ポーションの回復が完了しました。"));
        updateNoti(100041, temp_time, strTitle, Util.NSL("BP가 모두 회복 되었습니다.", "ポーションの回復が完了しました。"));
        updateNoti(100042, temp_time, strTitle, Util.NSL("SP가 모두 회복 되었습니다.", "ポーションの回復が完了しました。"));
        updateNoti(100044, temp_time, strTitle, Util.NSL("무료 정수 소환이 가능합니다.", "무료 정수 소환이 가능합니다."));
        // Cancels the same four IDs after the resends above.
        ELANManager.CancelLocalNotification(100040);
        ELANManager.CancelLocalNotification(100041);
        ELANManager.CancelLocalNotification(100042);
        ELANManager.CancelLocalNotification(100044);

    }
    
    /// <summary>
    /// 시간 노티 이외에 예약된 노티 메세지 설정
    /// </summary>
    public void ScheduleNoti()
    {
        
    }



    public void ClearScheduleNoti()
    {

    }

    public void InitNotification()
    {
        ClearTimerNoti();
        ScheduleNoti();
    }
    
    /// <summary>
    /// If the time has already passed, this returns the seconds until the same time one day later;
    /// for example, a date one hour ago gives -3599, so the next-day value of 82801 is returned.
    /// </summary>
    private int GetDaySeconds(DateTime date)
    {
        int iSecond = GetTotalSeconds(date);
        if (iSecond < 0 )
        {
            iSecond = GetTotalSeconds(date.AddDays(1)); //땡겨 올리자
        }
        return iSecond;

    }

    private int GetTotalSeconds(DateTime date)
    {
        int iSecond = 0;
        // The cast to int drops the fraction, so the +1 rounds up; for example, 59.4 seconds left
        // gives 60. The difference is measured against server time.
        iSecond = (int)(date - Util.GetDateTimeNowByServer()).TotalSeconds + 1;     // 소숫점 자리에 뭍혀버리므로.........
        return iSecond;
    }

}
