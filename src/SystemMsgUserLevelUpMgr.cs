/*
 * Plays a user level-up popup. Init stores the close callback and fills labels from the account's
 * current level row and the previous level's row. Start runs two coroutines timed with
 * Time.realtimeSinceStartup so they keep running while Time.timeScale is zero. Update steps the
 * psLevel particles by hand during a pause. The additive background cycles its tint every 0.1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SystemMsgUserLevelUpMgr : MonoBehaviour
{
	public UITexture textureBG_Additive;
	public UISprite spriteLevelUp;
	public ParticleSystem psLevelUp;
	public UILabel labelUserLevel;
	public ParticleSystem psLevel;
	public UILabel labelDP;
	public UILabel labelBP;
	public UILabel labelSP;
	public UILabel labelGold;
	public UILabel labelJewel;
	public GameObject goButtonClose;
	
	private GameObject _targetObject;
	private string _targetFuncClose;
	
	private float _lastInterval;
	private float _deltaTime;
	
	private int iColorListIndexForBG = 0;
	/// <summary>
	/// Tint cycle: black, red, green, blue, then back to black.
	/// </summary>
	private Color[] aColorListForBG = new Color[] {Color.black, new Color(1.0f, 0.0f, 0.0f, 1.0f), new Color(0.0f, 1.0f, 0.0f, 1.0f), new Color(0.0f, 0.0f, 1.0f, 1.0f)};
	
	void Awake ()
	{
		// FixedUpdate가 정지된 상황을 대비해서 사용
		_lastInterval = Time.realtimeSinceStartup;
	}
	
	void Start ()
	{
		StartCoroutine(UpdateBG());
		StartCoroutine(UpdateLevelUpEffect());
	}
	
	void Update ()
	{
		if (Time.timeScale == 0.0f)
		{
			// While paused, the real time since the last paused frame is fed to Simulate, for
			// example 0.016 s between frames advances the particles 0.016 s. The particles
			// continue from where they were rather than restarting.
			_deltaTime = Time.realtimeSinceStartup - _lastInterval;
			_lastInterval = Time.realtimeSinceStartup;
			psLevel.Simulate(_deltaTime, true, false);
		}
	}
	
	IEnumerator UpdateBG ()
	{
		// The enabled check happens only between 0.1 s steps.
		while (enabled)
		{
			float fEndTime = Time.realtimeSinceStartup + 0.1f;
			while (Time.realtimeSinceStartup < fEndTime) yield return null;
			iColorListIndexForBG++;
			// The index moves before the colour is set, so the first colour shown is red; after
			// blue, index 4 wraps to 0, which is black.
			if (iColorListIndexForBG >= aColorListForBG.Length)
			{
				iColorListIndexForBG = 0;
			}
			textureBG_Additive.color = aColorListForBG[iColorListIndexForBG];
		}
	}
	
	IEnumerator UpdateLevelUpEffect ()
	{
		// After a 0.3 s real-time delay it plays the sound and particles and scales the level-up
		// sprite from zero to full size.
		float fEndTime = Time.realtimeSinceStartup + 0.3f;
		while (Time.realtimeSinceStartup < fEndTime) yield return null;
		P3SoundPlayer.Instance.PlaySound(eP3SoundType.UserLevelUpForJapan, null);
		psLevelUp.Play();
		iTween.ScaleTo(spriteLevelUp.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "ignoretimescale", true, "easetype", iTween.EaseType.easeOutBack));
	}
	
	public void Init (GameObject targetObject, string targetFuncClose)
	{
		_targetObject = targetObject;
		_targetFuncClose = targetFuncClose;
		
		UpdateContent();
	}
	
	private void UpdateContent ()
	{
		// Starts at zero scale so the tween in UpdateLevelUpEffect can pop it in.
		spriteLevelUp.transform.localScale = Vector3.zero;
		
		P3TIUserLevel tiUserLevel = P3GameMgr.Instance.account.tiUserLevel;
		P3TIUserLevel tiBeforeUserLevel = (P3TIUserLevel)P3TableMgr.Instance.GetData(eTableType.UserLevel, tiUserLevel.level - 1);
		
		labelUserLevel.text = string.Format("{0}", tiUserLevel.level);
		
		// Shows the new maximum and, in NGUI blue colour markup, the gain over the previous level,
		// for example 120 and 110 give "+10".
		labelDP.text = string.Format(Util.NSL("최대 {0}([0000FF]+{1}[-])"), tiUserLevel.max_DP, tiUserLevel.max_DP - tiBeforeUserLevel.max_DP);
		labelBP.text = string.Format(Util.NSL("최대 {0}([0000FF]+{1}[-])"), tiUserLevel.max_BP, tiUserLevel.max_BP - tiBeforeUserLevel.max_BP);
		labelSP.text = string.Format(Util.NSL("최대 {0}([0000FF]+{1}[-])"), tiUserLevel.max_SP, tiUserLevel.max_SP - tiBeforeUserLevel.max_SP);
		// Gold and jewel rewards are read from the previous level's row.
		labelGold.text = string.Format("[0000FF]+{0}[-]", tiBeforeUserLevel.levelup_reward_gold);
		labelJewel.text = string.Format("[0000FF]+{0}[-]", tiBeforeUserLevel.levelup_reward_jewel);
		
		goButtonClose.SetActive(true);
		goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncClose);
	}
}
