/*
 * Shows forging in two separate popups. A popup created with bForgeComplete false runs a progress
 * slider whose length depends on the item grade. When the slider finishes, it asks SystemMsgMgr
 * for a new popup with bForgeComplete true, then sends it "CloseMessage". The completed popup
 * plays particles, shows the finished item text and binds the close button to the caller's
 * handler, which is handed on unchanged from the first popup.
 */
using UnityEngine;
using SmoothMoves;

public class SystemMsgItemForgeCompleteMgr : MonoBehaviour
{
	public GameObject		goBG;
	public UIItemIconMgr	scriptItemIconMgr;
	
	public GameObject		goForgingRoot;
	public BoneAnimation	baForgeAni;
	public UISlider			sliderForge;
	public UILabel			labelForging;
	
	public GameObject		goForgeCompleteRoot;
	public ParticleSystem	psFX;
	public UILabel			labelForgeComplete;
	
	public UILabel			labelTitle;
	public GameObject		goButtonClose;
	
	P3Item					_item;
	eForgeMode				_currForgeMode;
	GameObject				_targetObject;
	string					_targetFuncClose;
	
	void Awake()
	{
		// Autoplay is off so the effect and the animation start only from OnStartForge and
		// ItemForgeComplete.
		psFX.playOnAwake				= false;
		
		baForgeAni.playAutomatically	= false;
	}
	
	public void Init( eForgeMode forgeMode, P3Item item, bool bForgeComplete, GameObject targetObject, string targetFuncClose )
	{
		_currForgeMode		= forgeMode;
		_item				= item;
		_targetObject		= targetObject;
		_targetFuncClose	= targetFuncClose;
		
		// The icon is set before branching, so both phases show the same item.
		scriptItemIconMgr.Init( eEquipSlotType._None, _item, null, null );
		
		if( bForgeComplete )
		{
			ItemForgeComplete();
		}
		else
		{
			ItemForging();
		}
	}
	
	void ItemForging()
	{
		if( !goForgingRoot.activeSelf )		goForgingRoot.SetActive( true );
		if( goForgeCompleteRoot.activeSelf )	goForgeCompleteRoot.SetActive( false );
		
		labelForging.text	= string.Format( "{0} 제작중", Util.JOSA( _item.tiItem.NSL_name(), "을", true ) );
		sliderForge.value = 0;
		// The duration in seconds equals the item grade: grade 3 runs for 3 s after the 0.3 s
		// delay, and grade 0 finishes at once. The callback names must match the methods below.
		iTween.ValueTo( sliderForge.gameObject,
						iTween.Hash(	"from",				0,
										"to",				1.0f,
										"time",				(int)_item.tiItem.grade * 1,
										"delay",			0.3f,
										"ignoretimescale",	true,
										"onstart",			"OnStartForge",
										"onstarttarget",	gameObject,
										"onupdate",			"OnValueUpdate",
										"onupdatetarget",	gameObject,
										"oncomplete",		"ItemForgingComplete",
										"oncompletetarget",	gameObject )	);
	}
	
	void OnStartForge()
	{
		baForgeAni.Play();
	}
	
	void OnValueUpdate( float fValue )
	{
		sliderForge.value = fValue;
	}
	
	/// <summary>
	/// The completed popup is requested before "CloseMessage" is sent; the caller's target and
	/// close function travel with it.
	/// </summary>
	void ItemForgingComplete()
	{
		SystemMsgMgr.Instance.ShowItemForgeCompleteMessage( _currForgeMode, _item, true, _targetObject, _targetFuncClose );
		SystemMsgMgr.Instance.SendMessage( "CloseMessage", SendMessageOptions.DontRequireReceiver);
	}
	
	void ItemForgeComplete()
	{
		if( goForgingRoot.activeSelf )			goForgingRoot.SetActive( false );
		if( !goForgeCompleteRoot.activeSelf )	goForgeCompleteRoot.SetActive( true );
		psFX.Play( true );
		
		labelForgeComplete.text	= string.Format( "{0} 제작하였습니다.", Util.JOSA( _item.tiItem.NSL_name(), "을", true ) );
		// Only the completed phase turns the close button on and binds it.
		goButtonClose.SetActive( true );
		goButtonClose.GetComponent<ButtonControl>().SetButtonInfo( _targetObject,
			_targetFuncClose );
	}
}
