/*
 * Drives the result popup for an item enchant attempt. Init records the enchanted item and the
 * outcome, derives a pre-enchant copy for the icon and the in-progress label, then starts a 1.5
 * second slider tween. The tween's callbacks are found by method name on this object: one starts
 * the hammer animation, one moves the slider, and the last swaps in the success or failure view
 * and binds the close button. Hammer sound cues come from animation user triggers that Start
 * registers.
 */
using UnityEngine;
using SmoothMoves;

public class SystemMsgItemEnchantCompleteMgr : MonoBehaviour
{
	public UILabel				labelTitle;
	public UIItemIconMgr		scriptItemIconMgr;
	
	public GameObject			goEnchantingRoot;
	public BoneAnimation		baEnchantingAni;
	public UISlider				sliderEnchanting;
	public UILabel				labelEnchanting;
	
	public GameObject			goEnchantCompleteRoot;
	
	public GameObject			goEnchantSuccRoot;
	public ParticleSystem		psEnchant;
	public GameObject			goItemBGEffectRoot;
	public UILabel				labelItemName;
	public UISprite				spriteStatIcon;
	public UILabel				labelStatBefore;
	public UILabel				labelStatAfter;
	public UILabel				labelStatIncrease;
	public UIItemEnchantStatInfoRowMgr	scriptUIItemEnchantStatInfoRowMgr;
	public EffectManager		emEnchantSucc;
	
	public GameObject			goEnchantFailRoot;
	public UILabel				labelEnchantComplete;
	public EffectManager		emEnchantFail;
	
	public GameObject			goButtonClose;
	
	/// <summary>
	/// The item as it is after the attempt; on success it already carries the raised enchant level.
	/// </summary>
	P3Item						_item;
	bool						_bSuccess;
	GameObject					_targetObject;
	string						_targetFuncClose;
	/// <summary>
	/// Created once and overwritten by every Init, so it always holds the pre-enchant state of the
	/// latest item.
	/// </summary>
	P3Item						_prevItem		= new P3Item();
	
	void Awake ()
	{
		// Autoplay is switched off so the particles and the hammer animation start only when the
		// tween's callbacks play them.
		psEnchant.playOnAwake	= false;
		baEnchantingAni.playAutomatically	= false;
	}
	
	void Start ()
	{
		// Registered once per component, so every "HammerHit" trigger in the animation plays the
		// enchant sound.
		baEnchantingAni.RegisterUserTriggerDelegate( UserTrigger );
	}
	
	public void UserTrigger( SmoothMoves.UserTriggerEvent userTriggerEvent )
	{
		if( userTriggerEvent.tag == "HammerHit" )
			P3SoundPlayer.Instance.PlaySound( eP3SoundType.SE_ItemEnchant );
	}
	
	public void Init( P3Item item, bool bItemEnchantSuccess, GameObject targetObject, string targetFuncClose )
	{
		_item				= item;
		_bSuccess			= bItemEnchantSuccess;
		_targetObject		= targetObject;
		_targetFuncClose	= targetFuncClose;
		
		// A successful attempt has already raised iEnchantLevel, so the previous state is one
		// level lower; for example, a level-5 success shows level 4 while in progress. A failure
		// leaves the level unchanged.
		if( _bSuccess )
		{
			_prevItem.Set( item.iSN, (int)item.iIndex, (int)item.iEnchantLevel-1, 0, 1,
				(long)item.iBonusCombatStatFlag, 0 );
		}
		else
		{
			_prevItem.Set( item.iSN, (int)item.iIndex, (int)item.iEnchantLevel, 0, 1,
				(long)item.iBonusCombatStatFlag, 0 );
		}
		
		// The icon shows the pre-enchant item during the progress phase and is switched to the
		// enchanted item only on success.
		scriptItemIconMgr.Init( eEquipSlotType._None, _prevItem, null, null );
		
		ItemEnchantStart();
	}
	
	void ItemEnchantStart()
	{
		if( !goEnchantingRoot.activeSelf )		goEnchantingRoot.SetActive( true );
		if( goEnchantCompleteRoot.activeSelf )	goEnchantCompleteRoot.SetActive( false );
		
		labelEnchanting.text	= string.Format( Util.NSL("{0} 강화중...", ""),
			Util.JOSA( P3String.GetItemNameFull( _prevItem ), "을", true ) );
		sliderEnchanting.value = 0;
		// The callback names must match methods on this component ("onstarttarget" and the others
		// point to gameObject), so renaming a method breaks the sequence without a compile error.
		// The 0.3 s delay means OnStartEnchant runs, and the animation starts, 0.3 s after Init.
		// Because of ignoretimescale, the popup also runs while the game's time scale is paused.
		iTween.ValueTo( sliderEnchanting.gameObject,
						iTween.Hash(	"from",				0,
										"to",				1.0f,
										"time",				1.5f,
										"delay",			0.3f,
										"ignoretimescale",	true,
										"onstart",			"OnStartEnchant",
										"onstarttarget",	gameObject,
										"onupdate",			"OnValueUpdate",
										"onupdatetarget",	gameObject,
										"oncomplete",		"OnEnchantComplete",
										"oncompletetarget",	gameObject )	);
	}
	
	void OnStartEnchant()
	{
		baEnchantingAni.Play();
	}
	
	void OnValueUpdate( float fValue )
	{
		sliderEnchanting.value = fValue;
	}
	
	void OnEnchantComplete()
	{
		if( goEnchantingRoot.activeSelf )		goEnchantingRoot.SetActive( false );
		if( !goEnchantCompleteRoot.activeSelf )	goEnchantCompleteRoot.SetActive( true );
		
		// The complete root stays active in both cases; the success and failure sub-roots are set
		// together, so the state of an earlier popup does not carry over.
		if( _bSuccess )
		{
			goEnchantSuccRoot.SetActive( true );
			goEnchantFailRoot.SetActive( false );
			
			labelTitle.text		= Util.NSL( "아이템 강화 성공!", "" );
			
			scriptItemIconMgr.Init( eEquipSlotType._None, _item, null, null );
			labelItemName.text		= P3String.GetItemNameFull( _item );
			psEnchant.Play( true );
			
			int	iBeforeStat	= 0;
			int	iAfterStat	= 0;
			// Only rings (attack) and earrings (defense) get a stat comparison. Any other type
			// keeps both values at 0, so the labels read "0", "0" and "+0", and the stat icon
			// keeps its previous sprite.
			switch( (eItemType)Util.Decrypt( _item.tiItem.item_type ) )
			{
			case eItemType.Ring:
				spriteStatIcon.spriteName	= P3String.GetCombatStatIconFileName( eCombatStatType.Attack, true );
				iBeforeStat	= _prevItem.GetCombatStat( eCombatStatType.Attack );
				iAfterStat	= _item.GetCombatStat( eCombatStatType.Attack );
				break;
				
			case eItemType.Earring:
				spriteStatIcon.spriteName	= P3String.GetCombatStatIconFileName( eCombatStatType.Defense, true );
				iBeforeStat	= _prevItem.GetCombatStat( eCombatStatType.Defense );
				iAfterStat	= _item.GetCombatStat( eCombatStatType.Defense );
				break;
				
			default:
				break;
			}
			labelStatBefore.text	= iBeforeStat.ToString();
			labelStatAfter.text		= iAfterStat.ToString();
			labelStatIncrease.text	= string.Format( "+{0}", iAfterStat-iBeforeStat );
			
			// The bonus row appears only when the new level is a multiple of the bonus interval.
			// With an interval of 5, level 10 gives bonus index 10 / 5 = 2, whose stat type and
			// grade select the cell of the item enchant table's aBonusCombatStat, indexed as [stat
			// type, grade].
			if(_item.iEnchantLevel % P3Constant.ITEM_ENCHANT__BONUS_INTERVAL == 0)
			{
				scriptUIItemEnchantStatInfoRowMgr.gameObject.SetActive( true );
				
				int iIndexIncreasedStat		= (int)_item.iEnchantLevel / (int)P3Constant.ITEM_ENCHANT__BONUS_INTERVAL;
				
				int iBonusStatType			= (int)(_item.GetItemBonusStatType( iIndexIncreasedStat ));
				int iBonusStatGradeIndex	= _item.GetItemBonusStatGradeIndex( iIndexIncreasedStat );
				
				scriptUIItemEnchantStatInfoRowMgr.UpdateStat(	(eCombatStatType)iBonusStatType,
					(int)_item.tiItemEnchant.aBonusCombatStat[iBonusStatType,iBonusStatGradeIndex] );
			}
			else
			{
				scriptUIItemEnchantStatInfoRowMgr.gameObject.SetActive( false );
			}
			
			emEnchantSucc.SetText( Util.NSL( "강화성공", "" ), true );
			emEnchantSucc.PlayAnimation();
			
			// 사운드 처리
			P3SoundPlayer.Instance.PlaySound( eP3SoundType.SE_ItemEnchantSucc );
		}
		else
		{
			goEnchantSuccRoot.SetActive( false );
			goEnchantFailRoot.SetActive( true );
			
			labelTitle.text		= Util.NSL( "아이템 강화 실패!", "" );
			labelItemName.text		= P3String.GetItemNameFull( _item );
			labelEnchantComplete.text	= string.Format( "[c][6E3838]{0}[-][/c]",
				Util.NSL( "아이템 강화가 실패했습니다!", "" ) );
			
			emEnchantFail.SetText( Util.NSL( "강화실패", "" ), true );
			emEnchantFail.PlayAnimation();
			
			// 사운드 처리
			P3SoundPlayer.Instance.PlaySound( eP3SoundType.SE_ItemEnchantFail );
		}
		
		// The close button is bound only here, when the result appears, so it calls the caller's
		// handler by name on the target object.
		goButtonClose.GetComponent<ButtonControl>().SetButtonInfo( _targetObject, _targetFuncClose );
	}
}
