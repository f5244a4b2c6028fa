/*
 * Shows a notice message for a limited time and then fades it out. AddText cancels any running
 * fade, restores full opacity, sizes the background to the label and starts the countdown. Update
 * counts it down and calls NoticeClosing, whose tween drives SetAlpha to zero. At zero, SetAlpha
 * hides the object through NoticeClose.
 */
using UnityEngine;

/// <summary>
/// 그 유명한 게임회사의 공지메세지 UI컴포넌트... 
/// </summary>
public class NoticeMessageMgr : MonoBehaviour {

    private const float kVisibleTime = 10;

    public UISprite background;
	public UILabel text;
	public UISprite button;
	private float visible_time;
	private bool on_message;

	// Use this for initialization
	void Start () {	  
	}
	// Update is called once per frame
	void Update () {

	    if(visible_time > 0)
	        visible_time -= Time.deltaTime;

        if(visible_time <= 0 && on_message == true)
	    {
			NoticeClosing();
	    }
	}

	public void AddText(string message, float time = kVisibleTime)
	{
		on_message = true;

		// Cancelling first keeps a fade left over from an earlier notice from reaching zero and
		// hiding this new one.
		LeanTween.cancel(gameObject);
		SetAlpha(1.0f);

		gameObject.SetActive(true);

		visible_time = time;

	    // =====text 입력=====
	    text.text = message;
        
	    // =====배경외각 스프라이트(9) 데이터 변경=====
	    Vector3 background_size = background.transform.localScale;

        Vector2 text_size = text.localSize;
        
        //text.font. ... 다른 문구를 넣으면 세로 사이즈가 늘어나고... 스프라이트 생략(자간)을 참조하여 보정..
        text.transform.localPosition = new Vector3(-(text_size.x / 2), -(text_size.y/2) + 40, 0);
        
        background.height = (int) text_size.y + 10;
        background.width =  650;

        float pos_y = -(text_size.y / 2) + 40;

        // A label 60 units tall gives a height of 70, which is raised to 90 with the background
        // fixed at y = -2. Heights above 500 are capped at 500 with y = -205.
        if (background.height < 80)
        {
            background.height = 90;
            pos_y = -2;
        }

        if (background.height > 500)
        {
            background.height = 500;
            pos_y = -205;
        }

        background.transform.localPosition = new Vector3(0, pos_y, 0);

	}
	void SetAlpha(float value)
	{
		Color alpha = new Color(1.0f, 1.0f, 1.0f, value);
		background.color = alpha;
		text.color = alpha;
		button.color = alpha;
		if ( value <= 0.0f )
		{
			NoticeClose();
		}
	}

	public void NoticeClosing()
	{
		on_message = false;
		
		// Tweens alpha from 1 to 0 over 0.5 seconds by calling SetAlpha each step.
		LeanTween.value( gameObject, "SetAlpha",1.0f, 0.0f, 0.5f);
	}

	private void NoticeClose()
	{
		if(gameObject.activeSelf == true)
		{
			gameObject.SetActive(false);
			visible_time = 0;
		}
		on_message = false;
	}
}
