/*
 * Draws one day's cell in an event attendance list: its day number, its reward icons and whether
 * its reward has been collected. Init turns the server reward entries into local reward records,
 * sets the collected look through SetReceive, then calls UpdateContents to lay out and fill the
 * icons. OnClick reports the cell's one-based day back to the panel object and method name given
 * to Init. The coroutines let that panel play the collect animations step by step. Each of them
 * fades or stamps the same gray and collected sprites that SetReceive toggles.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIEventItemListObjMgr : cUIScrollListBase
{
	private List<P3Item> listItem;

    /// <summary>
    /// Slot 0 shows a lone reward; slots 1 and up show rewards when there are several.
    /// </summary>
    public UIBattleRewardListObjMgr[] rewardIcon;
	/// <summary>
	/// Badge for rewards beyond the first four, with labelNew holding the "+N" text.
	/// </summary>
	public GameObject goNew;
	public UILabel labelNew;
    public UILabel labelDate;
    public UISprite spriteGray;
    public UISprite spriteGet;

	string _targetFunc;
	GameObject _targetObject;

    /// <summary>
    /// One-based day, sent unchanged by OnClick.
    /// </summary>
    int day;

    bool is_receive;

    List<AttendanceDayMgr.eAttendanceReward> reward = new List<AttendanceDayMgr.eAttendanceReward>();

    int iVisibleCount = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick()
	{
        // The day value is the one-based value stored by Init.
        _targetObject.GetComponent<PanelEventAttendanceMgr>().SendMessage(_targetFunc, day);

	}

	public void Init(int max_visible_count, List<dralelor.LoginEventInfo> reward_list, int day, GameObject targetObject, string targetFunc)
	{
		iVisibleCount = max_visible_count;
        _targetObject = targetObject;
		_targetFunc = targetFunc;
        // Callers pass a zero-based index, so index 0 is shown and reported as day 1.
        this.day = day + 1;
        labelDate.text = (day + 1).ToString();
        
        // Clearing first lets a recycled cell be initialised again without keeping old rewards.
        reward.Clear();

        for (int i = 0; i < reward_list.Count; i++)
        {
            AttendanceDayMgr.eAttendanceReward data = new AttendanceDayMgr.eAttendanceReward();

            data.reward_type = (eBattleRewardType)reward_list[i].item_type;
            data.sub_type = reward_list[i].item_index;
            data.count = reward_list[i].item_count;

            reward.Add(data);
        }

        // The collected flag and receive time are read from the first entry only.
        bool is_receive = false;
        if (reward_list.Count > 0)
        {
            is_receive = reward_list[0].is_receive;

            // receive_time is treated as a tick count.
            DateTime time = new DateTime(reward_list[0].receive_time);

            // Only the day-of-month fields are compared, so the entry is shown as not collected
            // when it was received on today's date number and the event-first flag is off.
            if (time.Day == DateTime.Now.Day && !P3GlobalDatas.bIsEventFirst)
            {
                SetReceive(false);
            }
            else
            {
                SetReceive(is_receive);
            }
        }
        else
        {
            // A day with no rewards always shows as not collected.
            SetReceive(false);
        }


        UpdateContents();
    }

    /// <summary>
    /// When collected, the gray overlay is hidden at full alpha and the stamp is shown; otherwise
    /// the overlay shows at half alpha and the stamp is hidden.
    /// </summary>
    void SetReceive(bool is_receive)
    {
        this.is_receive = is_receive;

        if (is_receive)
        {
            ChangeGrayColor(1);
            spriteGray.gameObject.SetActive(false);
            spriteGet.gameObject.SetActive(true);
        }
        else
        {
            ChangeGrayColor(0.5f);

            spriteGray.gameObject.SetActive(true);
            spriteGet.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Starts by hiding every icon and the badge, then shows only the slots the reward count needs,
    /// and fills them last.
    /// </summary>
    public void UpdateContents()
    {
        for (int i = 0; i < rewardIcon.Length; i++)
        {
            if (rewardIcon[i].gameObject.activeSelf == true)
            {
                rewardIcon[i].gameObject.SetActive(false);
            }
        }



        if (goNew.activeSelf == true)
        {
            goNew.SetActive(false);
        }

        // Exactly one reward uses the large slot 0 alone.
        if (reward.Count == 1)
        {
            if (rewardIcon[0].gameObject.activeSelf == false)
            {
                rewardIcon[0].gameObject.SetActive(true);
            }
        }
        else
        {
            if (rewardIcon[0].gameObject.activeSelf == true)
            {
                rewardIcon[0].gameObject.SetActive(false);
            }

            // Shows slots 1 to reward.Count; for example, 3 rewards show slots 1 to 3 and break at
            // i = 4, and 0 rewards break at once and show nothing.
            for(int i = 1; i < rewardIcon.Length; i++)
            {
                if (reward.Count < i)
                {
                    break;
                }

                if (rewardIcon[i].gameObject.activeSelf == false)
                {
                    rewardIcon[i].gameObject.SetActive(true);
                }

                // Positions are set only for three rewards, forming a triangle; other counts keep
                // whatever positions the slots already have.
                if (reward.Count == 3)
                {
                    switch (i)
                    {
                        case 1:  rewardIcon[i].transform.localPosition = new Vector3(-30, -20, 0);   break;
                        case 2:  rewardIcon[i].transform.localPosition = new Vector3(30, -20, 0);   break;
                        case 3:  rewardIcon[i].transform.localPosition = new Vector3(0, 25, 0);     break;
                    }
                }
            }

            // For example, 6 rewards show "+2", since four slots display rewards.
            if (reward.Count >= 5 && goNew.activeSelf == false)
            {
                goNew.SetActive(true);
                labelNew.text = string.Format("+{0}", reward.Count - 4);
            }

        }

        if (reward.Count>0)
        {
            // Slot 0 is filled even when it is hidden, so the single-reward layout always has
            // data.
            rewardIcon[0].Init(reward[0].reward_type, reward[0].sub_type, reward[0].count, true, true, false);
        }

        // Slot i+1 gets reward i, bounded by both the slot count and the reward count.
        for (int i = 0; i < (rewardIcon.Length - 1) && i < reward.Count; i++)
        {
            rewardIcon[i+1].Init(reward[i].reward_type, reward[i].sub_type, reward[i].count, true, true, false);
        }
    }

    /// <summary>
    /// Shrinks the stamp from triple size to normal over two seconds and waits for the tween, so a
    /// caller can yield on it.
    /// </summary>
    public IEnumerator GetIconMarking()
    {
        spriteGet.transform.localScale = new Vector3(3, 3, 1f);

        LeanTween.scale(spriteGet.gameObject, Vector3.one, 2f);
        yield return new WaitForSeconds(2f);
    }

    /// <summary>
    /// Shows the half-gray overlay, then fades its alpha to zero over half a second and hides it.
    /// </summary>
    public IEnumerator Today_Step1()
    {
        ChangeGrayColor(0.5f);

        spriteGray.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.2f);

        // LeanTween calls ChangeGrayColor by name, so renaming that method breaks the fade.
        LeanTween.value(this.gameObject, "ChangeGrayColor", 0.5f, 0f, 0.5f);
        yield return new WaitForSeconds(0.5f);
        spriteGray.gameObject.SetActive(false);
        yield return 0;
    }
    /// <summary>
    /// Shows the collected stamp, the step after Today_Step1.
    /// </summary>
    public IEnumerator Today_Step2()
    {
        spriteGet.gameObject.SetActive(true);
        yield return 0;
    }

    /// <summary>
    /// Same fade as Today_Step1 with a longer pause and a one-second fade.
    /// </summary>
    public IEnumerator NextDay_Step2()
    {
        ChangeGrayColor(0.5f);

        spriteGray.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);


        LeanTween.value(this.gameObject, "ChangeGrayColor", 0.5f, 0f, 1f);
        yield return new WaitForSeconds(1);
        spriteGray.gameObject.SetActive(false);
        yield return 0;
    }



    /// <summary>
    /// Keeps the overlay mid-gray and changes only its alpha.
    /// </summary>
    public void ChangeGrayColor(float value)
    {
        spriteGray.color = new Color(0.5f, 0.5f, 0.5f, value);
    }
}
