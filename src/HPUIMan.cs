/*
 * Drives a unit's overhead HP bar. Two filled sprites work as a pair: gage holds the current value
 * and mid is a trailing layer behind it. On damage gage snaps to end_per while mid tweens down
 * from start_per; on heal mid snaps and gage tweens up. Callers set start_per and end_per before
 * calling an animation method. The bar also serves as an experience gauge and shows a shield bar,
 * element icon, level, formation point and boss backing.
 */
using UnityEngine;

public class HPUIMan : MonoBehaviour {
	public GameObject back;
	public GameObject gage;
	public GameObject mid;
	public GameObject text;
	public UISprite ElementSprite;

	// 진형 UI
	public UISprite SpriteFormation; // 전열, 후열 진형(검 or 방패)
	public GameObject BossIcon; // 보스 몬스터인 경우 보스 아이콘 출력.
	public GameObject BossBack; // 보스 몬스터인 경우 보스 아이콘 출력.
	public UILabel LvLabel;
	public UILabel FormationPointLabel;
	
	// FillAmout HP 게이지
	private UISprite Sprite_gage;
	private UISprite Sprite_mid;

    // 보호막 HP
    public UISprite Sprite_HpShield;
    public UISprite Sprite_HpShield_BG;

	/// <summary>
	/// Start and end fill for the shield tween. Set them with SetShieldValue before calling
	/// ShieldHpGage.
	/// </summary>
	public float fStart_HpShield;
	public float fEnd_HpShield;
	
	/// <summary>
	/// Slot id set by InitGageBar and forwarded to NewBattleManager.HPRestore.
	/// </summary>
	private int _index;
	private float _start_per;
	private float _end_per;
	public float start_per{
		get{
			return _start_per;
		}
		set{
			_start_per = value;
		}
	}
	public float end_per{
		get{
			return _end_per;
		}
		set{
			_end_per = value;
		}
	}

    private int exp;
	
	// Use this for initialization
	void Awake()
	{
		// FillAmount 스프라이트 가져오기.
		Sprite_mid = mid.GetComponent<UISprite>();
		Sprite_gage = gage.GetComponent<UISprite>();
		
		Sprite_HpShield.enabled = false;
		Sprite_HpShield_BG.enabled = false;
		LvLabel.enabled = false;
	}
	
	/// <summary>
	/// Sizes the bar by scale instead of fill. Negative per is clamped to 0, but there is no upper
	/// clamp. With a back scale of 104 and per 0.5, the width is 50 and the x offset is 25; per 1
	/// gives width 100 at offset 0.
	/// </summary>
	public void DrawHP(float per){
		Vector3 vTarget = gage.transform.localScale;
		if (per < 0) per = 0;
		vTarget.x = ((back.transform.localScale.x-4) * per);
		gage.transform.localScale = vTarget;
		
		Vector3 vPos = gage.transform.localPosition;
		vPos.x = -((vTarget.x - (back.transform.localScale.x-4)) / 2);
		gage.transform.localPosition = vPos;
	}
	public void DrawExp(){
		DrawExp(end_per);
	}
    public void DrawExp(float per) {
        Sprite_mid.fillAmount = per;
    }
	/// <summary>
	/// Zero scale keeps the bar invisible while it is being activated. mid is emptied and gage is
	/// preset to start_per.
	/// </summary>
	public void ShowExp(){
		gameObject.transform.localScale = Vector3.zero;
		ShowGage(true);
		DrawExp(0.0f);
		Sprite_gage.fillAmount = start_per;
	}
	
	public void InitGageBar(int index)
	{
		_index = index;
	}
	
	public void InitFullGage()
	{
		Sprite_gage.fillAmount = 1.0f;
	}
	
	public void ShowGage(bool val)
	{
		if( val )
		{
			gameObject.SetActive(true);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Tweens the value on gage from start_per to end_per over 0.5 seconds and sends "UpdateExp" to
	/// this object on each step.
	/// </summary>
	public void ExpAni(){

		iTween.ValueTo(gage,iTween.Hash("from",start_per,"to",end_per,"time",0.5,"onupdate","UpdateExp","onupdatetarget",gameObject));
		Debug.Log("ExpAni"+start_per.ToString() + " to " + end_per.ToString());
	}
	
	void HPRestore()
	{
		// Reports this bar's slot index, as set by InitGageBar.
		NewBattleManager.Instance.HPRestore(_index);
	}
	
	// 피흡
	public void SetHitColor()
	{
		Sprite_gage.color = Color.green;
		Sprite_mid.color = Color.red;
	}

	public void SetHitColorForMonster()
	{
		Sprite_gage.color = new Color(1, 0.87f, 0, 1);
		Sprite_mid.color = Color.red;
	}

	// 회복
	public void SetHealColor()
	{
		Sprite_gage.color = Color.green;
		Sprite_mid.color = Color.white;
	}

	public void SetHealColorForMonster()
	{
		Sprite_gage.color = new Color(1, 0.87f, 0, 1);
		Sprite_mid.color = Color.white;
	}
	
	public void SetHpGage(float curHp, float maxHP)
	{
		ShowGage(true);
		
		// Stops any running tweens first, so a late tween callback cannot overwrite the snapped
		// values.
		iTween.Stop(mid);
		iTween.Stop(gage);
		iTween.Stop(Sprite_HpShield.gameObject);
		
		// Clamped to 0 through 1, so 150 over 100 shows full. A maxHP of 0 with positive HP gives
		// infinity, which is also clamped to full.
		float fillamout = curHp / maxHP;
		if (fillamout < 0){
			fillamout = 0;
		}
		if (fillamout > 1.0f){
			fillamout = 1.0f;
		}
		
		Sprite_gage.fillAmount = fillamout;
		Sprite_mid.fillAmount = fillamout;
	}
	
	// 데미지 입을때의 HPUI 표시
	public void HpGageAni_2()
	{
		// Same as HpGageAni, except the bar stays visible afterwards.
		ShowGage(true);
		
		UpdateHpGage(end_per);
		iTween.ValueTo(mid, iTween.Hash("from",start_per,
										"to",end_per,
										"time",0.5f,
										"onupdate","UpdateHpBackGage",
										"onupdatetarget", gameObject));
	}
	
	// 회복일때의 HPUI 표시
	public void HpGageAni_2ForHeal()
	{
		ShowGage(true);
		
		UpdateHpBackGage(end_per);
		iTween.ValueTo(gage, iTween.Hash("from",start_per,
										"to",end_per,
										"time",0.5f,
										"onupdate","UpdateHpGage",
										"onupdatetarget",gameObject));
	}

	public void SetShieldValue(float start, float end){
		fStart_HpShield = start;
		fEnd_HpShield = end;
	}

    public void ShieldHpGageEnabled(bool enabled) {

        // Fill resets to full whenever the shield is toggled.
        iTween.Stop(Sprite_HpShield.gameObject);
        Sprite_HpShield.fillAmount = 1.0f;
        Sprite_HpShield_BG.enabled = enabled;
        Sprite_HpShield.enabled = enabled;
    }
	
	// 보호막 HP 애니
	public void ShieldHpGage()
	{
		Sprite_HpShield.enabled = true;
		Sprite_HpShield_BG.enabled = true;
		
		// The tween runs on the shield's own object so that SetHpGage and ShieldHpGageEnabled can
		// stop it.
		iTween.ValueTo(Sprite_HpShield.gameObject, iTween.Hash("from",fStart_HpShield,
										"to",fEnd_HpShield,
										"time",0.5f,
										"onupdate","UpdateShieldHp",
										"onupdatetarget", gameObject));
	}
	
	void UpdateShieldHp(float per)
	{
		Sprite_HpShield.fillAmount = per;
	}

	public void HpGageAni()
	{
		ShowGage(true);
		
		UpdateHpGage(end_per);
		// When the trailing tween completes, hideGage deactivates the whole bar.
		iTween.ValueTo(mid, iTween.Hash("from",start_per,
										"to",end_per,
										"time",0.5f,
										"onupdate","UpdateHpBackGage",
										"onupdatetarget", gameObject,
										"oncomplete","hideGage",
										"oncompletetarget",gameObject));
	}
	
	public void hideGage()
	{
		ShowGage(false);
	}
	
	// HP게이지 FillAmount 채우기. 0.0 ~ 1.0
	public void UpdateHpGage(float per)
	{
		Sprite_gage.fillAmount = per;
	}
	
	// HP 배경 게이지 FillAmount 채우기. 0.0 ~ 1.0
	public void UpdateHpBackGage(float per)
	{
		Sprite_mid.fillAmount = per;
	}
	
	public void SetElement(string spriteName)
	{
		System.Text.StringBuilder builder = P3String.GetStringBuilder();
		builder.Append(spriteName);
		// The base name gets a fixed suffix, for example "fire" becomes "fire_2".
		builder.Append("_2");
		
		ElementSprite.spriteName = builder.ToString();
	}
	
	public void SetLv(int lv)
	{
		LvLabel.enabled = true;
		// D2 pads to two digits: 7 shows "Lv 07" and 123 shows "Lv 123".
		LvLabel.text = string.Format("Lv {0:D2}", lv);
	}
	
	public void SetFormationPoint(bool is_front, int att_point, int def_point){
		
		int showPoint = 0;

		// The front row shows defense with the shield sprite in cyan. The back row shows attack
		// with the sword sprite in red.
		if (is_front == true){ // 전열 방진
			SpriteFormation.spriteName = "sheld";
			showPoint = def_point;
			FormationPointLabel.color = new Color(0, 0.8f, 1, 1); 
		}else { // 후열 방진
			SpriteFormation.spriteName = "sword";
			showPoint = att_point;
			FormationPointLabel.color = new Color(1, 0, 0, 1); 
		}
	
		FormationPointLabel.text = string.Format("{0}", showPoint.ToString());
	}
	
	public void SetBoss(bool isBoss){
		// The boss icon is always hidden; only the backing follows isBoss.
		BossIcon.SetActive(false);
		BossBack.SetActive(isBoss);
	}
}
