/*
 * Shows one line of chat in a clipped panel, fading it in and out and scrolling it horizontally
 * when it is wider than the clip. Nothing appears unless AnywayShow(true) was called, because
 * SetEnable and SetShowing do nothing while anyway_show is false. AddText sets the label and a
 * countdown, and UpdateTextCollider places or scrolls it. Update fades the line out once the
 * countdown drops below zero.
 */
using UnityEngine;
/// <summary>
/// 한줄 채팅 컴포넌트
/// </summary>
public class OneLineChat : MonoBehaviour {

    private const float kdesplay_time = 10f;

    public UISprite background;
	public UILabel text;
	public string message_buffer;
	public UIPanel panel;
	bool anyway_show = false;
	float delta_time;
	bool on_text = false;
	Vector3 start_pos ;
	public bool is_scrolling_message = false;
	float scroll_start_x;
	float scroll_end_x;

	void Awake()
    {
		start_pos = text.transform.localPosition;
		
			
		
		message_buffer = string.Empty;
		text.text = string.Empty;

		HideColor( 0 );
		SetEnable( false );
	}

	void Update () {

		if(on_text == true)
		{
			if(delta_time >= 0)
			{
				delta_time -= Time.deltaTime;
			}

			if(delta_time < 0)
			{
				on_text = false;
				SetShowing(false);
			}
		}
	}

	public void SetClipRange( Vector4 clip )
    {
        // The start x is the clip's left edge offset by kdesplay_time, so a clip width of 500
        // gives -240.
        start_pos.x = -(clip.z / 2f) + kdesplay_time;

		clip.x = 0;
		clip.y = 0;
		panel.clipRange = clip;

	}

	public void AnywayShow( bool is_val ) {

		if( (anyway_show == true) && (is_val == false) )
		{
			LeanTween.cancel(text.gameObject);

			is_scrolling_message = false;
			on_text = false;
			delta_time = -1;
			SetEnable( false );
		}

		panel.enabled = is_val;
		anyway_show = is_val;
	}

	public void SetEnable( bool is_val ) {

		if( anyway_show == true )
		{
			text.enabled = is_val;
			background.enabled = is_val;
		}
	}

	public void SetShowing( bool is_val )
	{
		if( anyway_show == true )
		{
			// 히든 -> 보이기
			if( is_val == true )
			{
				SetEnable(true);
				LeanTween.value( gameObject, "HideColor",0.1f, 1.0f, 1.0f);
			}

			// 보이기 -> 히든
			else
			{
				LeanTween.value( gameObject, "HideColor",1.0f, 0.0f, 1.0f);
			}
		}
	}

	void HideColor( float alpha )
	{
		Color col = new Color( 1, 1, 1, alpha );

		Color _background = background.color;
		_background.a = alpha * 0.8f;

		text.color = col;
		background.color = _background;
		if( alpha <= 0.0f )
		{
			SetEnable(false);
		}
	}



	public void AddText(string message)
	{
		bool IsGMMessage = false;

		if(message.IndexOf("<GM>") >= 0)
		{
			IsGMMessage = true;
		}


		// While a long message is scrolling, ordinary messages are dropped. A message containing
		// "<GM>" is taken anyway and replaces it.
		if( ((anyway_show == true)&&(is_scrolling_message == false))
		   || (IsGMMessage == true) )
		{
			message_buffer = message;

			SetEnable( true );
			SetShowing( true );

		    text.text = message;
		    delta_time = kdesplay_time;
		    on_text = true;

			UpdateTextCollider();
		}
	}

	public void UpdateTextCollider()
	{
		LeanTween.cancel( text.gameObject );
		is_scrolling_message = false;

		Bounds temp = NGUIMath.CalculateRelativeWidgetBounds( text.transform );

		float subWidth = panel.clipRange.z - temp.size.x;

		if( subWidth < 0 )
		{
			Vector3 temp_y = start_pos;
			// With start x -240, clip width 500 and text width 800, subWidth is -300. The text
			// starts at 260, just past the right edge, and ends at -1040, putting its right end at
			// the left edge. The move takes 800 / 500 * 5 = 8 seconds.
			temp_y.x = start_pos.x - (panel.clipRange.z - subWidth);

			Vector3 start_y = start_pos;
			start_y.x = start_y.x + panel.clipRange.z;

			text.transform.localPosition = start_y;
			//여유있게 5초 정도 멘트 시간을 돌리자. 500의 폭을 5초 100은 1초 0.01이 1ms
			float time = temp.size.x / panel.clipRange.z * 5.0f;

			is_scrolling_message = true;

			LeanTween.moveLocal(text.gameObject, temp_y, time).setOnComplete(messageScrollComplete).setUseEstimatedTime(true);
		}
		else
		{
			text.transform.localPosition = start_pos;
		}
	}

	void messageScrollComplete()
	{
		// A zero countdown is decremented below zero on the next Update, which then fades the line
		// out.
		delta_time = 0;
		is_scrolling_message = false;
	}


}
