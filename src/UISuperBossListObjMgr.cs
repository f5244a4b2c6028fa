/*
 * A list row for one super boss. Init stores the boss and a callback target (an object plus a
 * method name), then draws the portrait, element icon, level and name, and HP bar and text. A
 * click on start passes through a chain of gates: the left-time flag, the summon key count, the
 * PVP party warning and the empty party warning. Only then does it open a summon confirmation.
 * Confirming calls SummonSuperBossOk, which hands the boss to the stored target.
 */
using UnityEngine;


public class UISuperBossListObjMgr : MonoBehaviour 
{
	
	public UITexture textureBossPortrait;
	public UILabel labelBossName;
	public UISprite spriteBossElement;
	public UISlider sliderBossHP;
	public UILabel labelBossHP;
	public UILabel labelLeftTime;
	public UIButton buttonStart;
	
	private P3SuperBoss _superBoss;
	
	private GameObject _targetObject;
	private string _targetFunc;
	
	
	private bool _bUpdateLeftTime = true;

	//------------------------------------------------------------------------------

	void OnDestroy()
	{
		// Drops the portrait texture reference set in UpdateContents when the row is destroyed, so
		// the widget no longer holds it.
		this.textureBossPortrait.mainTexture = null;
	}
	
	void CloseMessage()
	{
		SystemMsgMgr.Instance.CloseMessage();
	}
	
	void OnClicked_Start()
	{
		// Clicks that arrive before Init has supplied a boss do nothing.
		if(this._superBoss == null)
			return;
		
		if (!this._bUpdateLeftTime) {
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("토끼단이 이미 도망 갔습니다.", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");	
			return;
		}
		
		// Fewer summon keys than the required constant shows a notice and stops here.
		if(P3GameMgr.Instance.iSuperBossSummonKey < P3Constant.DEFAULT_SUPERBOSS_KEY_COUNT_FOR_SUMMON)
		{
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty), Util.NSL("토끼단 추적기가 부족하여 토끼단을 공격할 수 없습니다.", string.Empty), SystemMsgMgr.Instance.gameObject, "CloseMessage");	
			return;
		}
		
		// Each warning helper that returns true ends the click before the confirmation dialog
		// opens.
		if(SystemMsgMgr.Instance.ShowWarnningMessage_CantUsePVPParty())
			return;
		
		if(SystemMsgMgr.Instance.ShowWarnningMessage_PartyEmpty())
			return;
		
		// The dialog calls back by method name string, so renaming SummonSuperBossOk or
		// CloseMessage breaks OK or cancel.
		SystemMsgMgr.Instance.ShowSummonSuperBossMessage(this._superBoss, 
															this.gameObject, "SummonSuperBossOk", "CloseMessage");
	}
	
	
	void SummonSuperBossOk()
	{
		Debug.Log("SummonSuperBossOk");
		
		// The boss is passed as the single argument, and DontRequireReceiver makes a missing
		// method on the target a silent no-op.
		if(this._targetObject != null)
			this._targetObject.SendMessage(_targetFunc, this._superBoss, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Init(P3SuperBoss superBoss, GameObject targetObject, string targetFunc)
	{
		this._superBoss = superBoss;
		
		this._targetObject = targetObject;
		this._targetFunc = targetFunc;
		
		// Resetting the flag lets a reused row accept the start button again.
		this._bUpdateLeftTime = true;
		
		this.UpdateContents();
	}
	
	void UpdateContents()
	{
		if(this._superBoss == null)
			return;
		
		
		// Without monster table data nothing is drawn, so the widgets keep whatever they showed
		// before.
		if(this._superBoss.tiMonster == null)
			return;
		
		this.textureBossPortrait.mainTexture = Util.AddMobPortrait((int)this._superBoss.iMonsterIndex); 
		
		// element_type is stored encoded, so it is decoded with Util.Decrypt before being cast to
		// eElement.
		this.spriteBossElement.spriteName = P3String.GetElementCrystalIconFileName((eElement)Util.Decrypt(this._superBoss.tiMonster.element_type));
		this.labelBossName.text = string.Format("Lv {0} {1}", this._superBoss.iLevel, this._superBoss.tiMonster.NSL_name());
		// Both values are cast to float because integer division would give 0 for any HP below the
		// maximum; 2500 of 10000 gives 0.25.
		this.sliderBossHP.value = (float)this._superBoss.iHP/(float)this._superBoss.iMaxHP;
		this.labelBossHP.text = string.Format("HP {0}", Util.GetCommaString(this._superBoss.iHP));
		
		// The left-time label is hidden here and nothing in this class fills it.
		this.labelLeftTime.enabled = false;
		
	}
	
}
