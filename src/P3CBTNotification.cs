using UnityEngine;
using System;
using System.Globalization;


public class P3CBTNotification : MonoBehaviour
{
#if UNITY_IPHONE || UNITY_ANDROID
    const int temp_time = 2100000000;

    private static P3CBTNotification _instance;
    public static P3CBTNotification Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
        DontDestroyOnLoad(gameObject);
    }

    System.DateTime getNotiDate(string datetime)
    {
        return System.DateTime.ParseExact(datetime + ":00,000", "yyyy-MM-dd HH:mm:ss,fff", CultureInfo.InvariantCulture);
    }

    void updateNoti(int id, System.DateTime datetime, string title, string msg, int repetition, EnumTimeType timetype)
    {
        ELANNotification ELAN = new ELANNotification();

        ELAN.ID = id;
        ELAN.title = title;
        ELAN.repetition = repetition;
        ELAN.repetitionTypeTime = timetype;
        ELAN.useSound = true;
        ELAN.useVibration = true;
        ELAN.setFireDate(datetime);
        ELAN.message = msg;

        if (datetime > System.DateTime.Now) ELAN.send();
    }

    void updateNoti(int id, string datetime, string title, string msg)
    {
        ELANNotification ELAN = new ELANNotification();

        ELAN.ID = id;
        ELAN.title = title;
        ELAN.repetition = 0;
        ELAN.useSound = true;
        ELAN.useVibration = true;
        ELAN.setFireDate(getNotiDate(datetime));
        ELAN.message = msg;

        if (getNotiDate(datetime) > System.DateTime.Now) ELAN.send();
    }

    void updateNoti(int id, System.DateTime datetime, string title, string msg)
    {
        ELANNotification ELAN = new ELANNotification();

        ELAN.ID = id;
        ELAN.title = title;
        ELAN.repetition = 0;
        ELAN.useSound = true;
        ELAN.useVibration = true;
        ELAN.setFireDate(datetime);
        ELAN.message = msg;

        if (datetime > System.DateTime.Now) ELAN.send();
    }

    void updateNoti(int id, int delay, string title, string msg, bool is_repetition = false)
    {
        ELANNotification ELAN = new ELANNotification();

        ELAN.title = title;
        ELAN.ID = id;

        if (delay < 0) return;

        if (is_repetition)
        {
            ELAN.repetitionTypeTime = EnumTimeType.TimeType_Day;
            ELAN.repetition = 1;
        }
        else
        {
            ELAN.repetition = 0;
        }
        ELAN.useSound = true;
        ELAN.useVibration = true;
        ELAN.delayTypeTime = EnumTimeType.TimeType_Sec;
        ELAN.delay = delay;
        ELAN.message = msg;

        ELAN.send();
    }

    void testNoti()
    {
        ELANNotification ELAN = new ELANNotification();

        ELAN.title = "포켓원정대";
        ELAN.ID = 100039;
        ELAN.repetition = 0;
        ELAN.useSound = true;
        ELAN.useVibration = true;
        ELAN.delayTypeTime = EnumTimeType.TimeType_Sec;
        ELAN.delay = 30;
        ELAN.message = "노티 테스트입니다. 하하하하하하하";

        ELAN.send();

    }

    private int GetDaySeconds(DateTime date)
    {
        int daySeconds = GetTotalSeconds(date);
        if (daySeconds < 0)
            daySeconds = GetTotalSeconds(date.AddDays(1));

        return daySeconds;
    }

    private int GetTotalSeconds(DateTime date)
    {
        int totalSeconds = 0;

        totalSeconds = (int)(date - DateTime.Now).TotalSeconds;

        return totalSeconds;
    }

    public void ClearNoti()
    {
        ELANManager.CancelAllNotifications();
    }

    public void ScheduleNoti()
    {
        //지금 사용하는 스케쥴 알람 없음
    }

    public void TimerNoti()
    {
        if (P3GlobalDatas.bUseServer)
        {
            if(SystemSettingMgr.bAlarm_DP && P3GameMgr.Instance.iDP < P3GameMgr.Instance.iMaxDP)
            {
                int leftSeconds = (int)P3Constant.DEFAULT_DP_RECHARGE_TIME * (P3GameMgr.Instance.iMaxDP - (int)P3GameMgr.Instance.iDP);
                updateNoti(100040, leftSeconds, Util.NSL("포켓원정대"), Util.NSL("DP가 모두 회복 되었습니다."), false);
            }

            if (SystemSettingMgr.bAlarm_BP && P3GameMgr.Instance.iBP < P3GameMgr.Instance.iMaxBP)
            {
                int leftSeconds = (int)P3Constant.DEFAULT_BP_RECHARGE_TIME * (P3GameMgr.Instance.iMaxBP - (int)P3GameMgr.Instance.iBP);
                updateNoti(100041, leftSeconds, Util.NSL("포켓원정대"), Util.NSL("BP가 모두 회복 되었습니다."), false);
            }

            if (SystemSettingMgr.bAlarm_SP && P3GameMgr.Instance.iSP < P3GameMgr.Instance.iMaxSP)
            {
                int leftSeconds = (int)P3Constant.DEFAULT_SP_RECHARGE_TIME * (P3GameMgr.Instance.iMaxSP - (int)P3GameMgr.Instance.iSP);
                updateNoti(100042, leftSeconds, Util.NSL("포켓원정대"), Util.NSL("SP가 모두 회복 되었습니다."), false);
            }

            if (SystemSettingMgr.bAlarm_Jewel_Summon && !P3GameMgr.Instance.IsFreeSummonByJewel())
            {
                updateNoti(100043, P3GameMgr.Instance.dtNextFreeSummonByJewel, Util.NSL("포켓원정대"), Util.NSL("무료 보석 소환이 가능합니다."));
            }

            if (SystemSettingMgr.bAlarm_Element_Summon && !P3GameMgr.Instance.IsFreeSummonByElement())
            {
                updateNoti(100044, P3GameMgr.Instance.dtNextFreeSummonByElement, Util.NSL("포켓원정대"), Util.NSL("무료 정수 소환이 가능합니다."));
            }
        }
    }

    public void ClearTimerNoti()
    {
        updateNoti(100040, temp_time, Util.NSL("포켓원정대"), Util.NSL("DP가 모두 회복 되었습니다."), false);
        updateNoti(100041, temp_time, Util.NSL("포켓원정대"), Util.NSL("BP가 모두 회복 되었습니다."), false);
        updateNoti(100042, temp_time, Util.NSL("포켓원정대"), Util.NSL("SP가 모두 회복 되었습니다."), false);
        updateNoti(100043, temp_time, Util.NSL("포켓원정대"), Util.NSL("무료 보석 소환이 가능합니다."), false);
        updateNoti(100044, temp_time, Util.NSL("포켓원정대"), Util.NSL("무료 정수 소환이 가능합니다."), false);


        ELANManager.CancelLocalNotification(100040);
        ELANManager.CancelLocalNotification(100041);
        ELANManager.CancelLocalNotification(100042);
        ELANManager.CancelLocalNotification(100043);
        ELANManager.CancelLocalNotification(100044);
    }

    public void ClearScheduleNoti()
    {
        //지금 스케줄은 사용하지 않음.
    }

    public void InitNotification()
    {
        ClearTimerNoti();
        ScheduleNoti();
    }

    void Start()
    {

        
    }

    void Update()
    {

    }
#else
#endif
}
