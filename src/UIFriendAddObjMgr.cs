/*
 * Displays one row of a friend-add list and forwards its button clicks to a caller-chosen handler
 * object. Init stores the friend, the target GameObject and one method name per action, then
 * UpdateContents fills the icon and labels and shows each action button only when its method name
 * is non-null. Each click handler stores the row's friend in P3GlobalDatas.currSelectedFriend and
 * then calls the named method on the target through Unity's SendMessage, passing the friend. Init
 * must run before any click, since the handlers read only what Init stored.
 */
using UnityEngine;
using dralelor;

public class UIFriendAddObjMgr : cUIScrollListBase
{
	public UIFriendIconMgr scriptFriendIconMgr;

	public UILabel	labelName;
	public UILabel	labelMessage;

	public UIButton	buttonInfo;
	public UIButton	buttonVisitFriendRoom;
	public UIButton	buttonRequest;
	public UIButton	buttonAccept;
	public UIButton	buttonInvite;
	public UIButton	buttonRemove;

	public GameObject goSpriteDotLine;

	
	/// <summary>
	/// Row's friend: it is the argument of every SendMessage and the value written to the global
	/// selection on each click.
	/// </summary>
	private P3Friend	_friend;
	
	/// <summary>
	/// Receiver of every click message; when it is null, clicks update the global selection but
	/// send nothing.
	/// </summary>
	private GameObject	_targetObject;
	/// <summary>
	/// Each name is the method called on _targetObject for one button; null means the matching
	/// button is hidden or its click sends nothing.
	/// </summary>
	private string		_targetFuncInfo;
	private string		_targetFuncVisitFriendRoom;
	private string		_targetFuncRequest;
	private string		_targetFuncAccept;
	private string		_targetFuncInvite;
	private string		_targetFuncRemove;



	/// <summary>
	/// All six click handlers share this shape: set the global selection first, then dispatch only
	/// when both the target and that action's method name are set.
	/// </summary>
	private void OnClicked_Info()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncInfo != null )
		{
			// RequireReceiver makes Unity log an error when no component on the target has a
			// method with this name.
			_targetObject.SendMessage( _targetFuncInfo, _friend, SendMessageOptions.RequireReceiver );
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


	private void OnClicked_Request()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncRequest != null )
		{
			_targetObject.SendMessage( _targetFuncRequest, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	private void OnClicked_Accept()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncAccept != null )
		{
			_targetObject.SendMessage( _targetFuncAccept, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	private void OnClicked_Invite()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncInvite != null )
		{
			_targetObject.SendMessage( _targetFuncInvite, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	private void OnClicked_Remove()
	{
		P3GlobalDatas.currSelectedFriend = _friend;

		if( _targetObject != null && _targetFuncRemove != null )
		{
			_targetObject.SendMessage( _targetFuncRemove, _friend, SendMessageOptions.RequireReceiver );
		}
	}


	/// <summary>
	/// Stores all arguments before calling UpdateContents, which reads them. friend must be
	/// non-null, because UpdateContents reads its nickname directly.
	/// </summary>
	public void Init( P3Friend friend
					, GameObject targetObject
					, string targetFuncVisitFriendRoom
					, string targetFuncRequest
					, string targetFuncAccept
					, string targetFuncInvite
					, string targetFuncRemove
					)
	{
		_friend						= friend;
		_targetObject				= targetObject;
		_targetFuncVisitFriendRoom	= targetFuncVisitFriendRoom;
		_targetFuncRequest			= targetFuncRequest;
		_targetFuncAccept			= targetFuncAccept;
		_targetFuncInvite			= targetFuncInvite;
		_targetFuncRemove			= targetFuncRemove;

		UpdateContents();
	}



	private void UpdateContents()
	{
		// The icon manager resets itself on a null friend, but the label lines below read _friend
		// without a check.
		scriptFriendIconMgr.Init( _friend );

		labelName.text			= _friend.strUserNick;
		labelMessage.text		= _friend.strUserMessage;
		
		// The visit-room button is hidden on every update, whatever _targetFuncVisitFriendRoom
		// holds.
		if( buttonVisitFriendRoom.gameObject.activeSelf )
			buttonVisitFriendRoom.gameObject.SetActive( false );

		// Each visibility block checks activeSelf first, so SetActive is only called when the
		// state actually changes.
		if( _targetFuncRequest == null )
		{
			if( buttonRequest.gameObject.activeSelf )
				buttonRequest.gameObject.SetActive( false );
		}
		else
		{
			if( buttonRequest.gameObject.activeSelf == false )
				buttonRequest.gameObject.SetActive( true );
		}

		if( _targetFuncAccept == null )
		{
			if( buttonAccept.gameObject.activeSelf )
				buttonAccept.gameObject.SetActive( false );
		}
		else
		{
			if( buttonAccept.gameObject.activeSelf == false )
				buttonAccept.gameObject.SetActive( true );
		}

		if( _targetFuncInvite == null )
		{
			if( buttonInvite.gameObject.activeSelf )
				buttonInvite.gameObject.SetActive( false );
		}
		else
		{
			if( buttonInvite.gameObject.activeSelf == false )
				buttonInvite.gameObject.SetActive( true );
		}

		if( _targetFuncRemove == null )
		{
			if( buttonRemove.gameObject.activeSelf )
				buttonRemove.gameObject.SetActive( false );
		}
		else
		{
			if( buttonRemove.gameObject.activeSelf == false )
				buttonRemove.gameObject.SetActive( true );
		}
	}
}
