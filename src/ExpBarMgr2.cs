/*
 * Shows a character's experience bar and level-up button. Init resets the widgets and binds the
 * character. UpdateExpInfo then picks one of three looks: max level, enough experience to level up
 * (full bar, thumb hidden, button shown), or partial progress. Pressing level-up runs the
 * character's level-up and redraws only when the server flag is off; with it on, the press only
 * logs.
 */
using UnityEngine;

public class ExpBarMgr2 : MonoBehaviour
{
	public UILabel labelExp;
	public UISlider sliderExp;
	public UISprite spriteSliderBar;
	public GameObject goButtonLevelUp;

	private P3Character _character = null;
	
	bool _canLevelUp = true;
	/// <summary>
	/// Starts at -2 before any update and is -1 while experience is below the level-up amount.
	/// Otherwise it indexes aExpBarColors for the button tint.
	/// </summary>
	int _currOverIndex = -2;
	
	Color[] aExpBarColors = new Color[]
	{
		Color.white, Color.yellow, Color.magenta, Color.red
	};


	private void Awake()
	{
	}
	
	void Start ()
	{
	}
	
	void OnDestroy()
	{
	}
	
	void OnClicked_LevelUp()
	{
		if( _canLevelUp == false )
			return;
		
		// Ignores the press until experience reaches the level-up amount.
		if( _character.iExp < _character.GetLevelUpExpValue() )
			return;
		
		if( P3GlobalDatas.bUseServer )
		{
			Debug.Log( "NSend ReqLevelUp. HeroSN:" + _character.iSN );
		}
		else
		{
			_character.ProcLevelUp( false, false );
			UpdateExpInfo( true );
		}
	}
	
	void LevelUpCompelte()
	{
	}
	
	void OnClicked_LevelUpOk()
	{
		// Goes on only when the open system message actually closed.
		if( SystemMsgMgr.Instance.CloseMessage() == false )
			return;
		
		OnClicked_LevelUp();
	}
	
	void OnClicked_CloseMessage()
	{
		SystemMsgMgr.Instance.CloseMessage();
	}

	public void Init( P3Character character )
	{
		Reset();
		_character = character;

		UpdateExpInfo( true );
	}
	
	/// <summary>
	/// _currOverIndex and _canLevelUp are not reset, so they carry over from the previous
	/// character.
	/// </summary>
	void Reset()
	{
		_character = null;
		
		labelExp.text = "0/0xp";
		
		if( sliderExp.thumb != null )
			sliderExp.thumb.gameObject.SetActive( true );
		sliderExp.value = 0;
		
		spriteSliderBar.color = aExpBarColors[0];
		
		if( goButtonLevelUp != null )
			goButtonLevelUp.SetActive( false );
	}

	public void UpdateExpInfo( bool canLevelUp = true )
	{
		if( _character == null )
			return;
		
		_canLevelUp = canLevelUp;

		// Max level is checked before experience, so a max-level hero never shows the button.
		if( _character.iLevel >= _character.iMaxLevel )
		{
			labelExp.text = "Max Level";
			sliderExp.value = 1;
			spriteSliderBar.color = aExpBarColors[0];
			if( goButtonLevelUp != null )
				goButtonLevelUp.SetActive( false );
		}
		else if( _character.iExp >= _character.GetLevelUpExpValue() )
		{
			labelExp.text = string.Format( "{0}/{1}xp", _character.iExp, _character.GetLevelUpExpValue() );
			sliderExp.value = 1;
			if( sliderExp.thumb != null )
				sliderExp.thumb.gameObject.SetActive( false );
			
			int overIndex = 0;
			if( _canLevelUp && _currOverIndex >= -1 && _currOverIndex != overIndex )
			{
				if( overIndex == 3 )
				{
					string str = string.Format( Util.NSL("경험치가 한계치에 도달했습니다.\n(현재 경험치 오버 단계는 {0}(최대{1}단계)입니다)",string.Empty), overIndex, 3 );
					str += Util.NSL("\n지금 레벨 업 합니다!",string.Empty);
					SystemMsgMgr.Instance.ShowMessage( string.Format(Util.NSL("{0} 레벨 업 가능!", string.Empty ),_character.tiCharacter.NSL_name()), str, gameObject, "OnClicked_LevelUpOk" );
				}
			}
			_currOverIndex = overIndex;
			
			if( goButtonLevelUp != null )
			{
				goButtonLevelUp.SetActive( true );
				goButtonLevelUp.GetComponentInChildren<UISprite>().color = aExpBarColors[_currOverIndex];
				// When level-up is not allowed, the button stays visible but its UIButton is
				// disabled.
				if( _canLevelUp )
					goButtonLevelUp.GetComponent<UIButton>().enabled = true;
				else
					goButtonLevelUp.GetComponent<UIButton>().enabled = false;
			}
		}
		else
		{
			_currOverIndex = -1;
			
			labelExp.text = string.Format( "{0}/{1}xp", _character.iExp, _character.GetLevelUpExpValue() );
			// For example, 30 of 120 xp gives a slider value of 0.25.
			sliderExp.value = ( (float)_character.iExp / (float)_character.GetLevelUpExpValue() );
			spriteSliderBar.color = aExpBarColors[0];
			
			if( goButtonLevelUp != null )
				goButtonLevelUp.SetActive( false );
		}
	}
}
