/*
 * Displays one row of the friend list: icon, name, PVP league block, time since last activity, and
 * the send-DP, visit-room and remove buttons. Init stores the friend, the handler GameObject and
 * three method names, then UpdateContents fills everything and shows each button root only when
 * its method name is non-null. Click handlers set P3GlobalDatas.currSelectedFriend and then
 * SendMessage the named method on the target with the friend. UpdateLastPlayTime and
 * UpdateSendDPButton are public so the owner can refresh those parts after Init, for example once
 * a DP send finishes. Both read _friend without a null check, so they need a prior Init with a
 * real friend.
 */
using UnityEngine;
using dralelor;

public class UIFriendListObjMgr : cUIScrollListBase
{
	public UIFriendIconMgr scriptFriendIconMgr;

	public UILabel	labelName;
	public UILabel	labelMessage;

	public GameObject goPVPInfoRoot;
	public UISprite spritePVPLeagueIcon;
	public UILabel	labelPVPLeagueGrade;
	public UILabel	labelPVPScore;

	public GameObject goSendDP;
	public UIButton buttonSendDP;
	public UISprite	spriteSendElement;

	public GameObject goFriendRoom;
	public UIButton buttonGoFriendRoom;

	public GameObject goRemove;
	public UIButton buttonRemove;

	public GameObject goSpriteDotLine;

	
	/// <summary>
	/// Friend shown by this row; GetFriend exposes it so the owner can locate the row for a given
	/// friend.
	/// </summary>
	private P3Friend	_friend;
	
	private GameObject	_targetObject;
	private string		_targetFuncSendDP;
	private string		_targetFuncVisitFriendRoom;
	private string		_targetFuncRemove;



	private void Awake()
	{
	}


	private void Start()
	{
	}


	private void Reset()
	{
	}
	
	
	public P3Friend GetFriend()
	{
		return _friend;
	}


	/// <summary>
	/// While a DP send is pending for this friend, the click is ignored entirely, before the global
	/// selection is changed.
	/// </summary>
	private void OnClicked_SendDP()
	{
		if( _friend != null && _friend.bWaitSendDP )
		{
			return;
		}
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncSendDP != null )
		{
			_targetObject.SendMessage( _targetFuncSendDP, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	private void OnClicked_VisitFriendRoom()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncVisitFriendRoom != null )
		{
			_targetObject.SendMessage( _targetFuncVisitFriendRoom, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	private void OnClicked_RemoveFriend()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncRemove != null )
		{
			_targetObject.SendMessage( _targetFuncRemove, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	public void Init( P3Friend friend
					, GameObject targetObject
					, string targetFuncSendDP
					, string targetFuncVisitFriendRoom
					, string targetFuncRemove
					)
	{
		_friend						= friend;
		_targetObject				= targetObject;
		_targetFuncSendDP			= targetFuncSendDP;
		_targetFuncVisitFriendRoom	= targetFuncVisitFriendRoom;
		_targetFuncRemove			= targetFuncRemove;

		UpdateContents();
	}



	private void UpdateContents()
	{
		scriptFriendIconMgr.Init( _friend );

		labelName.text = _friend.strUserNick;
		
		// A PVP score of 0 hides the whole league block; any other score shows icon, grade name
		// and score.
		if( _friend.iCurrPVPScore == 0 )
		{
			if( goPVPInfoRoot.activeSelf )
				goPVPInfoRoot.SetActive( false );
		}
		else
		{
			if( goPVPInfoRoot.activeSelf == false )
				goPVPInfoRoot.SetActive( true );

			spritePVPLeagueIcon.spriteName	= P3String.GetPVPLeagueIcon( _friend.currPVPLeague, true );
			// The grade label uses the friend's league name with the friend's grade, matching
			// the icon.
			labelPVPLeagueGrade.text		= P3String.GetPVPLeagueName( _friend.currPVPLeague, _friend.iCurrPVPGrade );
			labelPVPScore.text				= _friend.iCurrPVPScore.ToString();
		}
		
		UpdateLastPlayTime();

		UpdateSendDPButton();


		if( _targetFuncVisitFriendRoom == null )
		{
			if( goFriendRoom.activeSelf )
				goFriendRoom.SetActive( false );
		}
		else
		{
			if( goFriendRoom.activeSelf == false )
				goFriendRoom.SetActive( true );
		}

		if( _targetFuncRemove == null )
		{
			if( goRemove.activeSelf )
				goRemove.SetActive( false );
		}
		else
		{
			if( goRemove.activeSelf == false )
				goRemove.SetActive( true );
		}
	}


	public void UpdateLastPlayTime()
	{
		// Uses the later of the last login and last logout times. Example: login 10:00 and logout
		// 11:30 give 11:30. The result is formatted into the localized template from Util.NSL.
		labelMessage.text = string.Format( Util.NSL( "{0} 전", string.Empty ), P3String.GetLastPlayTimeString( _friend.dtLastLoginTime > _friend.dtLastLogOutTime ? _friend.dtLastLoginTime : _friend.dtLastLogOutTime ) );
	}

	
	/// <summary>
	/// With no send handler, the DP root is hidden and nothing else changes. Otherwise the button's
	/// sprite comes from the player's own representative hero's element, not the friend's.
	/// </summary>
	public void UpdateSendDPButton()
	{
		if( _targetFuncSendDP == null )
		{
			if( goSendDP.activeSelf )
				goSendDP.SetActive( false );
			return;
		}

		if( goSendDP.activeSelf == false )
		{
			goSendDP.SetActive( true );
		}

		// The hero element is stored in encrypted form and goes through Util.Decrypt before being
		// cast to eElement. If the table has no row, the previous sprite stays.
		P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData( eTableType.Character, (int)P3GameMgr.Instance.account.iRepresentHeroIndex );
		if( tiCharacter != null )
		{
			buttonSendDP.normalSprite = P3String.GetElementCrystalIconFileName( (eElement)Util.Decrypt( tiCharacter.element_type ) );
		}
		
		buttonSendDP.isEnabled = _friend.bWaitSendDP;
		// This assignment overrides the one above, so the button is enabled only while no send is
		// pending.
		buttonSendDP.isEnabled = ! _friend.bWaitSendDP;
	}
}
