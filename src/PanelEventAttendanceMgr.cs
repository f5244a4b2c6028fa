/*
 * Shows a login-attendance reward event. SetInfo stores the title and two image URLs, SetItemList
 * groups the reward entries by day and finds the first unreceived day, and Init slides the panel
 * in, downloads the images and fills an infinite scroll list with one cell per day. When
 * P3GlobalDatas.bIsEventFirst is false, it is set true and AniExecute plays a timed sequence that
 * announces the day just received, scrolls to it and highlights the next day; otherwise Execute
 * applies the end state at once. next_day and mage_list are read by every display step, so
 * SetItemList must run before Init.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using dralelor;

public class PanelEventAttendanceMgr : MonoBehaviour
{
    public UIEnterExitMgr scriptEnterExitMgr;

    public GameObject plane;

    public UITexture texture;
	public UITexture title_texture;
	public UISprite title_sprite;

    public GameObject goGrid;
    public GameObject goAttendanceItemListObj000;

    public UILabel labelTitle;
    public UISprite spriteBigGetIcon;

    private List<P3TIAttendance> _listAttendanceItems = new List<P3TIAttendance>();
    private Dictionary<int, GameObject> _dicGridAttendanceItemListObjs = new Dictionary<int, GameObject>();

	/// <summary>
	/// mage_list[d-1] holds every entry whose value is day d; a day with no entries still has an
	/// empty list, so Count equals the highest day number.
	/// </summary>
	private List<List<dralelor.LoginEventInfo>> mage_list = new List<List<dralelor.LoginEventInfo>>();

	public GameObject goScrollText;
	public UILabel labelScrollText;

	public GameObject goTextBox;
	public UILabel labelTextBox;
	public UISprite spriteTextBox;

	public UISprite spriteCloseButton;
	public BoxCollider colliderCloseButton;

	public UIPanel scriptUIPanel;
	/// <summary>
	/// 1-based: the lowest day not yet received, or mage_list.Count + 1 once every entry is
	/// received.
	/// </summary>
	private int next_day = 0;

	public UIScrollViewInfinite scriptScrollViewInfinite;
	
	/// <summary>
	/// An empty URL means nothing is downloaded and work hides the matching texture.
	/// </summary>
	private string back_img = string.Empty;
	private string title_img = string.Empty;

	// Use this for initialization
    void Start()
    {
		goTextBox.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
    }

	public void SetInfo(string title, string title_img, string back_img)
	{
		if (labelTitle != null)
			labelTitle.text = P3String.GetLanguageText(title);

		this.title_img = title_img;
		this.back_img = back_img;
	}

	/// <summary>
	/// Returns true when the latest receive_time plus five minutes is later than DateTime.Now.
	/// Example: values 1, 2, 3 with 1 and 2 received give max_day 3, three day lists and next_day
	/// 3.
	/// </summary>
	public bool SetItemList(List<dralelor.LoginEventInfo> list)
	{
		next_day = 0;

		for (int i=0; i < mage_list.Count; i++)
		{
			mage_list[i].Clear();
		}
		mage_list.Clear();

		int max_day = 0;
		int receive_min_value = int.MaxValue;
		// new DateTime(0) is the minimum date, so with no received entry the five-minute test
		// below is false.
		DateTime last_receive_time = new DateTime(0);
		for (int i=0; i < list.Count; i++)
		{
			max_day = Math.Max(max_day, list[i].value);

			if (! list[i].is_receive)
			{
				receive_min_value = Math.Min(receive_min_value, list[i].value);
			}
			else
			{
				// receive_time is read as a tick count.
				DateTime receive_time = new DateTime(list[i].receive_time);
				if (last_receive_time.CompareTo(receive_time) < 0)
				{
					last_receive_time = receive_time;
				}
			}
		}

        bool is_reflesh = false;
		last_receive_time = last_receive_time.AddMinutes(5);
		if (last_receive_time.CompareTo(DateTime.Now) > 0)
		{
			is_reflesh = true;
		}
        
		for (int i=0; i < max_day; i++)
		{
			mage_list.Add(new List<dralelor.LoginEventInfo>());
		}

		for (int i=0; i < list.Count; i++)
		{
			// Entries with value 0 or below are dropped; no value exceeds max_day, so the upper
			// bound always holds.
			int idx = list[i].value-1;
			if (idx >= 0 && idx < mage_list.Count)
				mage_list[idx].Add(list[i]);
		}

		// With no unreceived entry, next_day becomes one past the last day, which Execute shows as
		// the all-received message.
		if (receive_min_value == int.MaxValue)
		{
			receive_min_value = mage_list.Count+1;
		}

		next_day = receive_min_value;

		return is_reflesh;
	}

	/// <summary>
	/// Wraps each entry of the 1-based day in a temporary Post so P3Letter can name it, joining
	/// names with newlines; a day outside 1..Count returns empty. The result starts with a newline
	/// and each name ends with one.
	/// </summary>
	private string GetItemName(int day)
	{
		string s = string.Empty;
		if (mage_list.Count >= day && day >= 1)
		{
			List<dralelor.LoginEventInfo> list = mage_list[day-1];
			for (int i=0; i < list.Count; i++)
			{
				dralelor.Post p = new dralelor.Post();
				p.add_code = list[i].item_index;
				p.add_type = (dralelor.ePostAddType)list[i].item_type;
				p.add_count = list[i].item_count;
				p.message = string.Empty;

				s += P3Letter.GetPostNSLItemName(p, true) + "\n";
			}
			s = "\n" + s;
		}
		return s;
	}

    public void Init()
    {
        scriptEnterExitMgr.ClearMoveObjects();
		scriptEnterExitMgr.OnEnter(true, true, null, null);

		// download only starts a coroutine, so the images can arrive after the list is built and
		// the animation has begun.
		download();	
		UpdateListContents();
    }

    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
        scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);

		P3GlobalDatas.scriptMainSceneMgr.AttendanceComplte();
    }

	void download()
	{
		StartCoroutine ("work");
	}

	IEnumerator work()
	{
		// The two downloads run one after another; a failed download only logs, leaving that
		// texture's enabled state as it was.
		if (back_img != string.Empty)
		{
			WWW www = new WWW(back_img);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
			}
			else
			{
				texture.mainTexture = www.texture;
				texture.enabled = true;
			}
		}
		else
		{
			texture.enabled = false;
		}

		if (title_img != string.Empty)
		{
			WWW www = new WWW(title_img);
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.Log(www.error);
			}
			else
			{
				title_texture.mainTexture = www.texture;
				// A downloaded title replaces the title sprite; with no title URL the sprite is
				// shown instead.
				title_sprite.enabled = false;
				title_texture.enabled = true;
			}
		}
		else
		{
			title_sprite.enabled = true;
			title_texture.enabled = false;
		}
	}
	
	public void UpdateListContents()
	{
		_listItems = new List<UIEventItemListObjMgr>();
		GameObject goDefaultObj = null;
		
		int iLen = mage_list.Count;

        scriptScrollViewInfinite.RemoveAll();
        // One cell per day; the scroll view calls CallbackAddItemContent to bind a pooled prefab
        // to a 0-based day index.
        scriptScrollViewInfinite.Init(iLen, P3PrefabMemoryPoolMgr.ePrefabType.EventItemListObj, CallbackAddItemContent);
        scriptScrollViewInfinite.ResetPosition();
		
		// Resets the scroll bar value to 0 before the auto-scroll steps compute their target.
		AutoScrolling(0);
		
		if(!P3GlobalDatas.bIsEventFirst){
			P3GlobalDatas.bIsEventFirst = true;
			AnimationExecute();
		}else{
			Execute();
		}
	}

    private List<UIEventItemListObjMgr> _listItems;
	void CallbackAddItemContent(UIListItem listItem, int iIndex)
	{
		GameObject go = listItem.goTarget;
		// Pooled items are rescaled on each bind and get a drag handler once, so dragging a cell
		// scrolls the list.
		go.transform.localScale = new Vector3(0.95f, 0.95f, 1.0f);
		if (go.GetComponent<UIDragScrollView>() == null)
			go.AddComponent<UIDragScrollView>();

        UIEventItemListObjMgr scriptListItem = go.GetComponent<UIEventItemListObjMgr>();
        // The cell gets that day's entries, its 0-based index, and this panel with InitTextBox2 as
        // its callback target.
        scriptListItem.Init(5, mage_list[iIndex], iIndex, gameObject, "InitTextBox2");
	}

	void AnimationExecute()
	{
		StartCoroutine(AniExecute());
	}
	
	/// <summary>
	/// Half alpha with the collider off keeps the close button untappable during the animated
	/// sequence.
	/// </summary>
	void InitCloseButton(bool val)
	{
		
		if(val)
		{
			spriteCloseButton.color = Color.white;
			colliderCloseButton.enabled = true;
		}
		else
		{
			spriteCloseButton.color = new Color(1,1,1,0.5f);
			colliderCloseButton.enabled = false;
		}
	}

	void AutoScrolling(float value)
	{
		scriptScrollViewInfinite.verticalScrollBar.value = value;
	}
	
	/// <summary>
	/// Scrolls only when the 1-based day's row lies below the rows that fit in the view, and
	/// returns whether it started a tween. Example: columnLimit 3, view height 600, cell 200 give y
	/// = 3; day 14 of 20 is row 5 of 7, so the target is (5-3)/(7-3) = 0.5. Since cur_y &gt; y
	/// implies max_y &gt; y, the divisor is then nonzero.
	/// </summary>
	bool OnAutoScroll(int max_day, int day)
	{
		bool ret = false;
		int x = scriptScrollViewInfinite.columnLimit;
		int height = (int)scriptUIPanel.GetViewSize().y;
		int cell = (int)scriptScrollViewInfinite.cellHeight;
			
		int y = (int)Math.Floor((double)height/cell);
		
		int cur_y = (int)Math.Ceiling((double)day/x);
		int max_y = (int)Math.Ceiling((double)max_day/x);
		
		float cur_value = (float) (cur_y-y)/(max_y-y);
		
		if(cur_y > y)
		{
			scriptScrollViewInfinite.ResetPosition ();
			float before_value = scriptScrollViewInfinite.verticalScrollBar.value;
			// LeanTween calls AutoScrolling by name with the interpolated value over 0.5 s.
			LeanTween.value(gameObject, "AutoScrolling", before_value, cur_value, 0.5f);
			ret = true;
		}
		return ret;
	}

	/// <summary>
	/// Maps a 0-based day to its position among visible cells: days on the first screen keep their
	/// 1-based number, later ones shift back by the rows scrolled past. Example: 3 columns, 3
	/// visible rows, day 13 becomes 14 in row 5, so 14 - (5-3)*3 = 8.
	/// </summary>
	int GetListObjIndex(int max_day, int day)
	{
		day = day+1;
		int x = scriptScrollViewInfinite.columnLimit;
		int height = (int)scriptUIPanel.GetViewSize().y;
		int cell = (int)scriptScrollViewInfinite.cellHeight;

		int y = (int)Math.Ceiling((double)height/cell);
		
		int cur_y = (int)Math.Ceiling((double)day/x);
		int max_y = (int)Math.Ceiling((double)max_day/x);

		if(y*x >= day){
			return day;
		}

		return day-((cur_y-y)*x);
	}

	/// <summary>
	/// Matches the cell name "item index:N" with a 0-based day; returns null when no created cell
	/// has that name.
	/// </summary>
	GameObject GetListObjbyName(int day)
	{	
		GameObject obj = null;
		List<UIListItem> list = scriptScrollViewInfinite.GetObjList();
		for(int i=0; i< list.Count; i++)
		{
			if(list[i].goTarget.name.CompareTo("item index:"+day) == 0)
			{
                obj = list[i].goTarget;
				break;
			}
		}
		return obj;
	}
	
	/// <summary>
	/// Sizes the box by the 1-based day's entry count: 5 or more give label/sprite heights 300/320,
	/// 4 give 250/270, 3 give 200/220, fewer or an out-of-range day 180/200.
	/// </summary>
	void SetTextBoxSize(int day)
	{
		int re_day = day -1;

		int label_height = 180;
		int sprite_height = 200;

		if (re_day >= 0 && re_day < mage_list.Count)
		{
			int count = mage_list[re_day].Count;
			if(count >= 5){
				label_height = 300;
				sprite_height = 320;
			}else if(count >= 4){
				label_height = 250;
				sprite_height = 270;
			}else if(count >= 3){
				label_height = 200;
				sprite_height = 220;
			}else{
				label_height = 180;
				sprite_height = 200;
			}
		}

		spriteTextBox.height = sprite_height;
		labelTextBox.height = label_height;
	}

	void InitTextBox(int day)
	{
		goTextBox.SetActive(false);
		SetTextBoxSize(day);
        // AniExecute calls this with next_day - 1, the day just received, so the message names
        // that day's rewards.
        labelTextBox.text = string.Format(Util.NSL("출석 {0}회차 보상으로 {1}을 획득 하였습니다."), day, GetItemName(day));
	}

	void InitTextBox2(int day)
	{
		SetTextBoxSize(day);
		labelTextBox.text = string.Format(Util.NSL("출석 {0}회차 보상은 {1}입니다."), day, GetItemName(day));
	}
	
	void InitTextBox3()
	{
		labelTextBox.text = string.Format(Util.NSL("모든 보상을 받았습니다."));
	}
	
	IEnumerator AniTextBox_Step1()
	{
		goTextBox.SetActive(true);
		TextBoxAlpha(0);
		LeanTween.value(gameObject, "TextBoxAlpha", 0, 1, 0.5f);
		
		yield return new WaitForSeconds(1);
	}
	
	IEnumerator AniTextBox_Step2()
	{
		TextBoxAlpha(0);
		LeanTween.value(gameObject, "TextBoxAlpha", 0, 1, 0.5f);
		
		yield return new WaitForSeconds(1);
	}
	
	void TextBoxAlpha(float value)
	{
		spriteTextBox.alpha = value;
		labelTextBox.alpha = value;
	}

	/// <summary>
	/// Parks the grid at x 720 so AnigoGrid_Step1 can slide it in to 0.
	/// </summary>
	void InitgoGrid()
	{
		goGrid.SetActive(false);
		Vector3 v = goGrid.transform.localPosition;
		v.x = 720;
		goGrid.transform.localPosition = v;
		goGrid.SetActive(true);
	}
	
	IEnumerator AnigoGrid_Step1()
	{
		goGrid.SetActive(true);
		LeanTween.moveLocalX(goGrid, 0, 0.3f);
		
		yield return new WaitForSeconds(0.3f);
	}

	void InitScrollText(int day)
	{
		goScrollText.SetActive(true);
		
		Vector3 v = goScrollText.transform.localPosition;
		v.x = 720;
		goScrollText.transform.localPosition = v;
        labelScrollText.text = string.Format(Util.NSL("출석 {0}회차"), day);
	}
	
	IEnumerator AniScrollText_Step1()
	{
		goScrollText.SetActive(true);
		LeanTween.moveLocalX(goScrollText, 0, 0.5f);
		
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Slides the text out to -720 and hides it once the 0.5 s tween has had time to finish.
	/// </summary>
	IEnumerator AniScrollText_Step2()
	{
		LeanTween.moveLocalX(goScrollText, -720, 0.5f);
		
		yield return new WaitForSeconds(0.5f);
		goScrollText.SetActive(false);
	}
	
	void InitBigGetIcon(GameObject goTarget) // 애니메이션위해 견고한 아이템 목록 UI 부모에 붙여서 위치 조정하고, 다시 부모값을 되돌린다.
	{
		// 부모계층 다시돌리기위한값 저장
		Transform fTransform;
		fTransform = spriteBigGetIcon.transform.parent;
		
		// 부모계측 변경후 위치조정
		spriteBigGetIcon.transform.parent = goTarget.transform;
		float z = spriteBigGetIcon.transform.localPosition.z;
		spriteBigGetIcon.transform.localPosition = new Vector3(0,0,z);
		
		//위치조정 끝난후 부모계측 되돌리기
		spriteBigGetIcon.transform.parent = fTransform;
		// Scale 5 is the start size that AniBigIcon shrinks to 0.95, the scale each list cell is
		// given.
		spriteBigGetIcon.transform.localScale = new Vector3(5.0f,5.0f,1.0f);
		spriteBigGetIcon.gameObject.SetActive(true);
	}
	
	IEnumerator AniBigIcon()
	{
		LeanTween.scale(spriteBigGetIcon.gameObject, new Vector3(0.95f, 0.95f, 1.0f), 0.3f);
		yield return new WaitForSeconds(0.5f);
		spriteBigGetIcon.gameObject.SetActive(false);
	}

	/// <summary>
	/// Timeline: the grid slides in, the list scrolls to next_day (0.5 s more if it moved), the
	/// received day's cell plays Today_Step1, the big icon drop and Today_Step2, the next day's
	/// cell plays NextDay_Step2, and after a final second the close button is enabled again.
	/// </summary>
	IEnumerator AniExecute()
	{
		InitCloseButton(false);
		InitScrollText(next_day-1);
		InitTextBox(next_day-1);
		//init
		InitgoGrid();
		yield return new WaitForSeconds(0.5f);
		
		//ani
		StartCoroutine(AnigoGrid_Step1());
		yield return new WaitForSeconds(0.5f);

		bool is_scroll = false;
		// Once every day is received next_day exceeds Count, so the scroll target is clamped to
		// the last day.
		if (next_day-1 < mage_list.Count)
		{
			is_scroll = OnAutoScroll(mage_list.Count, next_day);
		}
		else
		{
			is_scroll = OnAutoScroll(mage_list.Count, mage_list.Count);
		}

		if (is_scroll)
			yield return new WaitForSeconds(0.5f);

        List<UIListItem> items = scriptScrollViewInfinite.GetObjList();
        GameObject todayObj = null;
        GameObject nextdayObj = null;

		// Example: next_day 4 means day 3 was just received (cell "item index:2") and day 4 is
		// next (cell "item index:3").
		if (next_day-2 >= 0 && next_day-2 < mage_list.Count)
		{
			todayObj = GetListObjbyName (next_day-2);
		}

		if (next_day-1 >= 0 && next_day-1 < mage_list.Count)
		{
			nextdayObj = GetListObjbyName(next_day-1);
		}

		if(todayObj != null)
		{
			yield return StartCoroutine(todayObj.GetComponent<UIEventItemListObjMgr>().Today_Step1());

			InitBigGetIcon(todayObj);
			yield return StartCoroutine(AniBigIcon());

			yield return StartCoroutine(todayObj.GetComponent<UIEventItemListObjMgr>().Today_Step2());

			yield return new WaitForSeconds(0.2f);
		}
		

		if(nextdayObj != null)
		{
			// Not awaited; the 0.7 s wait below gives it time to play.
			StartCoroutine(nextdayObj.GetComponent<UIEventItemListObjMgr>().NextDay_Step2());
			yield return new WaitForSeconds(0.7f);
		}
		
		yield return new WaitForSeconds(1);
		InitCloseButton(true);
	}

	/// <summary>
	/// Applies the final state without animation: scrolls to the next day, shows its rewards or the
	/// all-received message, calls ChangeGrayColor(0) on the next day's cell and enables the close
	/// button.
	/// </summary>
	void Execute()
	{
        List<UIListItem> items = scriptScrollViewInfinite.GetObjList();
		GameObject todayObj = null;
		GameObject nextdayObj = null;

		// This path looks items up by name among the pooled objects.
		if (next_day-2 >= 0 && next_day-2 < mage_list.Count)
		{
			todayObj = GetListObjbyName(next_day-2);
		}
		if (next_day-1 >= 0 && next_day-1 < mage_list.Count)
		{
			nextdayObj = GetListObjbyName(next_day-1);
		}
		
		bool is_scroll = false;
		if (next_day-1 < mage_list.Count)
		{
			is_scroll = OnAutoScroll(mage_list.Count, next_day);
		}
		else
		{
			is_scroll = OnAutoScroll(mage_list.Count, mage_list.Count);
		}
		
		// Full alpha because no fade runs on this path.
		TextBoxAlpha(1);	

		if (next_day-1 >= 0 && next_day-1 < mage_list.Count)
		{
			InitTextBox2(next_day);
		}
		else
		{
			InitTextBox3();
		}
		
		if(nextdayObj != null){
			nextdayObj.GetComponent<UIEventItemListObjMgr>().ChangeGrayColor(0);
		}
		
		InitCloseButton(true);
	}
}
