using UnityEngine;
/// <summary>
/// 현상수배 전용 이펙트/사운드. fx는 컴포넌트의 기본 타이머로 삭제된다.
/// </summary>
public class WantedTitleMgr : MonoBehaviour {

	// Use this for initialization
	EffectManager effect_mgr;

	AudioSource audio;
	void Start () {

		effect_mgr = GetComponent<EffectManager>();
		// The child must be named exactly this or the lookup returns null.
		audio = transform.FindChild("TextFx_AudioSource").audio;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//오브젝트가 등장
	public void PlaySuperBossEnter(bool is_show){	
		// Mutes when sound is off and unmutes when sound is on, so the source follows the
		// current sound setting.
		audio.mute = false;
		if(P3SoundPlayer.Instance.IsOn() == false)
		{
			audio.mute = true;
		}	

		if(is_show == true)
		{
			gameObject.SetActive(true);
			effect_mgr.PlayAnimation(0f);

		}
		else
			gameObject.SetActive(false);
	}

	
	/// <summary>
	/// Fixed duration reported to callers; it is not read from the effect.
	/// </summary>
	public float GetAniTime(){
		return 5f;
    }
}
