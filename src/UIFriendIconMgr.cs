/*
 * Draws a user's face icon and level label from one of three sources: a P3Friend, a P3AssistHero,
 * or a user serial number plus hero index looked up in the friend list. Every Init overload fills
 * _friend, _iFriendUserSN and _iFriendHeroIndex, then calls UpdateFriendFaceIcon and
 * UpdateFriendLevel, which read only those fields. A null friend or assist falls back to Reset.
 */
using UnityEngine;

public class UIFriendIconMgr : MonoBehaviour
{
	public UILabel		labelLevel;
	public UISprite		spriteFrame;
	public UISprite		spriteFaceBG;
	public UISprite		spriteUserFace;

	private P3Friend	_friend;
	private long		_iFriendUserSN;
	private int			_iFriendHeroIndex;



	private void Awake()
	{
	}


	private void Start()
	{
	}


	private void OnClick()
	{
	}


	/// <summary>
	/// Restores the default face (hero index 0), hides the level and sets the default frame. The
	/// stored serial number and hero index are left unchanged.
	/// </summary>
	private void Reset()
	{
		_friend = null;
		
		if( spriteFaceBG != null )
		{
			spriteFaceBG.color = Color.white;
		}

		spriteUserFace.spriteName			= P3String.GetFaceIconFileName( 0, false );
		labelLevel.enabled					= false;

		spriteFrame.spriteName					= "BG_HeroFaceFrame00";
	}


	public void Init( P3Friend friend )
	{
		if( friend == null )
		{
			Reset();
			return;
		}

		_friend				= friend;
		_iFriendUserSN		= _friend.iUserSN;
		_iFriendHeroIndex	= _friend.iRepresentHeroIndex;

		UpdateFriendFaceIcon();
		UpdateFriendLevel();
	}


	public void Init( P3AssistHero assist )
	{
		if( assist == null )
		{
			Reset();
			return;
		}
		
		_friend				= new P3Friend();
		_friend.iUserSN		= assist.iUserSN;
		_iFriendUserSN		= assist.iUserSN;
		_iFriendHeroIndex	= 0;

		UpdateFriendFaceIcon();
		UpdateFriendLevel();
	}


	public void Init( long iFriendSN, int iFriendHeroIndex )
	{
		Reset();

		// The friend dictionary is keyed by the serial number as a string, e.g. 1234 becomes
		// "1234".
		if( P3GameMgr.Instance.friendListMgr.dicFriends.ContainsKey( iFriendSN.ToString() ) )
		{
			_friend = P3GameMgr.Instance.friendListMgr.dicFriends[ iFriendSN.ToString() ];
		}
		else
		{
			_friend = null;
		}

		_iFriendUserSN		= iFriendSN;
		_iFriendHeroIndex	= iFriendHeroIndex;

		UpdateFriendFaceIcon();
		UpdateFriendLevel();
	}


	/// <summary>
	/// A known friend gets its representative hero's face, mirrored (x scale -1). With no friend,
	/// serial 0 takes the true-flag icon unmirrored; any other serial takes the false-flag icon
	/// mirrored. Example: Init(0, 5) with no "0" key calls GetFaceIconFileName(5, true) and uses
	/// Vector3.one.
	/// </summary>
	private void UpdateFriendFaceIcon()
	{
		if( _friend != null )
		{
			spriteUserFace.spriteName = P3String.GetFaceIconFileName( _friend.iRepresentHeroIndex, false );
			spriteUserFace.transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f );
		}
		else
		{
			if( _iFriendUserSN == 0 )
			{
				spriteUserFace.spriteName = P3String.GetFaceIconFileName( _iFriendHeroIndex, true );
				spriteUserFace.transform.localScale = Vector3.one;
			}
			else
			{
				spriteUserFace.spriteName = P3String.GetFaceIconFileName( _iFriendHeroIndex, false );
				spriteUserFace.transform.localScale = new Vector3( -1.0f, 1.0f, 1.0f );
			}
		}
	}


	private void UpdateFriendLevel()
	{
		// The level shows only for a resolved friend, so an unknown serial number shows a face
		// without a level.
		if( _friend == null )
		{
			labelLevel.enabled = false;
		}
		else
		{
			labelLevel.enabled = true;
			labelLevel.text = P3String.GetLevelString( _friend.iUserLevel );
		}
	}
}
