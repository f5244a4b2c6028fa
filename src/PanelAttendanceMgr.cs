/*
 * Builds a four-week attendance grid from the attendance table, scrolls it to the current week and
 * marks the checked days. Init runs in a fixed order: it refreshes the panel buttons, plays the
 * enter effect, builds the week rows, schedules CenterOn 0.1 seconds later and then calls
 * DoneAttendance with the global attendance day. The dictionary of week rows, keyed 1 to 4, is
 * filled once by UpdateListContents. CenterOn and DoneAttendance then read it. A row missing from
 * the dictionary is skipped, not created.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PanelAttendanceMgr : MonoBehaviour
{
    private const int kMaxAttendanceDay = 28;
    /// <summary>
    /// Four weeks of seven days cover the 28 attendance days.
    /// </summary>
    private const int kWeekOfMonth = 4;
    private const int kDayOfWeek = 7;

    #region public objects (inspector에서 연결해주어야할 객체들)
    public GameObject goButtonBack;
    public GameObject goButtonClose;
    public UIEnterExitMgr scriptEnterExitMgr;
    public GameObject goGrid;
    public GameObject goAttendanceItemListObj000;
    public UILabel labelMessage;
    public UILabel labelDayForAttendace;
    public ParticleSystem particleUIStatPop;
    public UICenterOnChild center_on_child;
    public UIScrollBar panel_scrollbar;
    #endregion

    #region private data (클래스 내부에서 사용하는 데이터)
    private List<P3TIAttendance> _listAttendanceItems = new List<P3TIAttendance>();
    private Dictionary<int, GameObject> _dicGridAttendanceItemListObjs = new Dictionary<int, GameObject>();
    private Queue<GameObject> _queueAttendanceItemListObjs = new Queue<GameObject>();
    private float[] scroll_bar = { 0.0f, 0.0f, 0.3349f, 0.6711499f, 1.0f };
    #endregion

    void Awake()
    {
        #region 컨텐츠 리스트(스크롤리스트) 원본 비활성화
        // The template row stays hidden; each copy made from it is switched on after it is
        // created.
        if (goAttendanceItemListObj000.activeSelf == true)
            goAttendanceItemListObj000.SetActive(false);
        #endregion

        #region UI 점수 표시 이펙트 원본 비활성화
        if (particleUIStatPop.gameObject.activeSelf == true)
            particleUIStatPop.gameObject.SetActive(false);
        #endregion
    }

    // Use this for initialization
    public void Init()
    {
        int week = (int)((P3GlobalDatas.attendanceDay - 1f) / 7f + 1f);

        // 패널 버튼들 갱신
        Util.UpdateMainSceneSubPanelButton(goButtonClose, goButtonBack);

        // 진입(enter) 효과 갱신
        scriptEnterExitMgr.ClearMoveObjects();
        scriptEnterExitMgr.OnEnter();

        // 패널 내부 컨텐츠 갱신
        UpdateListContents();

        // The call goes through Invoke by method name, so renaming CenterOn would silently stop
        // the centering.
        Invoke("CenterOn", 0.1f);

        DoneAttendance(P3GlobalDatas.attendanceDay);
    }

    void CenterOn()
    {
        // Days 1–7 map to week 1 and day 15 to week 3, since (15 - 1) / 7 + 1 = 3. Day 29 would
        // give week 5, which has no row, so nothing is centered.
        int week = (int)((P3GlobalDatas.attendanceDay - 1f) / 7f + 1f);
        GameObject iobj;
        _dicGridAttendanceItemListObjs.TryGetValue(week, out iobj);

        if (iobj != null && center_on_child != null)
            center_on_child.CenterOn(iobj.transform);
    }

    public void SetDay(int day)
    {
        DoneAttendance(day);
    }

    /// <summary>
    /// Plays the exit effect, then calls one of two main-scene handlers, chosen by the global
    /// event-attendance flag.
    /// </summary>
    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.ClearMoveObjects();
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);

        if (P3GlobalDatas.bIsEventAttendance == false)
            P3GlobalDatas.scriptMainSceneMgr.OnClicked_EventAttendanceCheck();
        else
            P3GlobalDatas.scriptMainSceneMgr.OnClicked_MenuButton_EventAttendance();
    }

    public void UpdateListContents()
    {
        GameObject goItemObj = null;

        #region 출석 테이블 정리
        // 먼저 ListContent 테이블의 데이터를 가져옴
        scriptEnterExitMgr.ClearMoveObjects();
        _listAttendanceItems.Clear();
        int iLastIndexOfArray = P3TableMgr.Instance.GetCount(eTableType.Attendance);
        P3TIAttendance scriptTIAttendance = null;

        // Week rows are created only on the first call; later calls reuse them and only
        // re-initialise them from the table.
        if (_dicGridAttendanceItemListObjs.Count <= 0)
        {
            _dicGridAttendanceItemListObjs.Clear();

            for (int i = 1; i <= kWeekOfMonth; ++i)
            {
                goItemObj = Util.AddPrefabsObject(goAttendanceItemListObj000, goGrid.transform);
                // The first row is named AttendanceListObj000_1 and the second
                // AttendanceListObj001_2, because Count is read before each Add.
                goItemObj.name = string.Format("AttendanceListObj{0:D03}_{1}", _dicGridAttendanceItemListObjs.Count, i);
                _dicGridAttendanceItemListObjs.Add(i, goItemObj);
                if (goItemObj.activeSelf == false)
                    goItemObj.SetActive(true);
            }
        }

        GameObject goAttendanceItemListObj = null;
        // Table records are read by index from 1 up to the table count, inclusive.
        for (int i = 1; i <= iLastIndexOfArray; ++i)
        {
            scriptTIAttendance = (P3TIAttendance)P3TableMgr.Instance.GetData(eTableType.Attendance, i);
            // Each record goes to the row for the week its day falls in. For example, day 8 gives
            // (8 - 1) / 7 + 1 = 2.
            int week = (scriptTIAttendance.day - 1) / kDayOfWeek + 1;

            // When the week has no row, TryGetValue sets the variable back to null, so a row from
            // an earlier pass is never reused.
            _dicGridAttendanceItemListObjs.TryGetValue(week, out goAttendanceItemListObj);
            if (goAttendanceItemListObj != null)
            {
                var attend_week = goAttendanceItemListObj.GetComponent<AttendanceWeekMgr>();
                attend_week.Init(scriptTIAttendance);
            }
        }
        #endregion
    }

    public void DoneAttendance(int day)
    {
        // The localised template uses NGUI colour tags and takes the day number at {0}.
        string message = Util.NSL("[FFFF00FF]출석체크 [00FF00FF] {0} [FFFF00FF] 일차 보상이 [00FF00FF]우편함[FFFF00FF]으로 발송되었습니다.", string.Empty);
        labelMessage.text = string.Format(message, day);

        bool complete = false;
        bool send_reward = false;

        GameObject iobject = null;

        // Every week row gets the same day number, and each row's AttendanceWeekMgr applies it to
        // its own days.
        for (int week = 1; week <= kWeekOfMonth; week++ )
        {
            _dicGridAttendanceItemListObjs.TryGetValue(week, out iobject);
            if (iobject != null)
            {
                var attend_week = iobject.GetComponent<AttendanceWeekMgr>();
                attend_week.SetAttendanceCheck(day);
            }
        }
    }
    public void ShowTodayReward()
    {
    }
}
