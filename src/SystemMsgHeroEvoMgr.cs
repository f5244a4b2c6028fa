/*
 * Plays a hero evolution reveal. Init spawns the source and result hero animations under their
 * anchor objects, leaves the result fully transparent and wires the close button. Start then runs
 * a two-second iTween value from 0 to 1 after a 0.3 s delay, ignoring time scale. The tween calls
 * OnValueStart, then OnValueUpdate on each step and AniComplete at the end, all by name on this
 * object. Init has to run before that first update, because the callbacks use the spawned
 * animations. OnDisable undoes the scale and colour changes and hands the character objects back
 * to P3AniObjectMgr.
 */
using UnityEngine;
using SmoothMoves;

public class SystemMsgHeroEvoMgr : MonoBehaviour
{
	public ParticleSystem psEvolution;						// 이펙트
	public GameObject goSourceHeroPosition;					// 원 영웅의 출력 위치
	public GameObject goMaterialHeroPosition;				// 재료 영웅의 출력 위치
	public UITexture textureHeroMaterial;					// 인게임에 출력되는 소유승마의 경우 BattleUI에 출력된다
	public GameObject goResultHeroPosition;					// 결과 영웅의 출력 위치

	public UILabel labelMessage;							// 메시지
	public GameObject goButtonClose;						// 버튼(닫기)

	public BoneAnimation baHeroSource = null;				// 원 영웅
	public BoneAnimation baHeroMaterial = null;				// 재료 소유승마
	public BoneAnimation baHeroResult = null;				// 결과 영웅

	/// <summary>
	/// Picks the success or failure branch in AniComplete.
	/// </summary>
	private bool _bSucc;
	private P3Character _sourceCharacter;
	private System.Collections.Generic.Dictionary<long, P3Character> _dicSelect;
	private P3Character _resultCharacter;

	private void Awake()
	{
		psEvolution.playOnAwake = false;
		psEvolution.Stop();
	}

	private void Start()
	{
		// The callback names must match the private methods below, because iTween looks them up by
		// string; renaming one breaks the sequence.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", 1.0f, "time", 2.0f, "delay", 0.3f, "ignoretimescale", true
												, "onstart", "OnValueStart", "onstarttarget", gameObject
									            , "onupdate", "OnValueUpdate", "onupdatetarget", gameObject
									            , "oncomplete", "AniComplete", "oncompletetarget", gameObject));
	}

	private void OnDisable()
	{
		if (baHeroSource != null) 
		{
			// AniComplete shrinks the source to zero scale, so the scale is restored before the
			// object goes back to P3AniObjectMgr; the field is then nulled so a later disable does
			// not hand it back twice.
			baHeroSource.gameObject.transform.localScale = Vector3.one;

			if (P3AniObjectMgr.Exists && AnimationManager.Exists)
			{
				P3AniObjectMgr.Instance.SetAniObject(_sourceCharacter, baHeroSource.gameObject);
			}

			baHeroSource = null;
		}

		if (baHeroResult != null) 
		{
			// If the popup is disabled before the fade ends, the result can still be Color.clear
			// from Init, so it is reset to white first.
			baHeroResult.SetMeshColor(Color.white);

			if (P3AniObjectMgr.Exists && AnimationManager.Exists)
			{
				P3AniObjectMgr.Instance.SetAniObject(_resultCharacter, baHeroResult.gameObject);
			}

			baHeroResult = null;
		}

		if (textureHeroMaterial.mainTexture != null)
		{
			textureHeroMaterial.mainTexture = null;
		}
	}

	public void Init(bool bSucc, P3Character sourceCharacter, System.Collections.Generic.Dictionary<long, P3Character> dicSelect, P3Character resultCharacter, GameObject targetObject, string targetFuncClose)
	{
		_bSucc = bSucc;
		_sourceCharacter = sourceCharacter;
		_dicSelect = dicSelect;
		_resultCharacter = resultCharacter;

		// 원 영웅의 애니메이션
		baHeroSource = Util.AddCharacterObject(_sourceCharacter, goSourceHeroPosition.transform, false, null, true).GetComponent<BoneAnimation>();
		baHeroSource.Play("idle_01");
		baHeroSource.transform.localPosition = Vector3.zero;

		// 결과 영웅의 애니메이션
		baHeroResult = Util.AddCharacterObject(_resultCharacter, goResultHeroPosition.transform, false, null, true).GetComponent<BoneAnimation>();
		baHeroResult.Play("idle_01");
		baHeroResult.transform.localPosition = Vector3.zero;

		baHeroSource.updateColors = true;

		if (baHeroMaterial != null) {
			// 재료 소유승마
			baHeroMaterial.updateColors = true;
		}

		baHeroResult.updateColors = true;

		baHeroSource.SetMeshColor(Color.white);

		if (baHeroMaterial != null) {
			baHeroMaterial.SetMeshColor(Color.white);
		}

		// The result starts invisible and is only made opaque in AniComplete.
		baHeroResult.SetMeshColor(Color.clear);

		labelMessage.text = string.Empty;

		if (goButtonClose != null)
			goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
		goButtonClose.SetActive(false);
	}

	private void OnValueStart()
	{
		psEvolution.Play(true);
	}

	private void OnValueUpdate(float fValue)
	{
		// Alpha falls as the tween value rises: at 0.25 the source is drawn at alpha 0.75, and at
		// 1 it is gone.
		baHeroSource.SetMeshColor(new Color(1.0f, 1.0f, 1.0f, 1.0f - fValue));

		if (baHeroMaterial != null) {
			baHeroMaterial.SetMeshColor(new Color(1.0f, 1.0f, 1.0f, 1.0f - fValue));
		}

		// 소유승마
		if (textureHeroMaterial.gameObject.activeSelf)
		{
			textureHeroMaterial.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - fValue);
		}
	}

	private void AniComplete()
	{
		// Zero scale hides the source and material once the fade is over, and their colour goes
		// back to white so the objects are not left transparent.
		baHeroSource.gameObject.transform.localScale = Vector3.zero;
		baHeroSource.SetMeshColor(Color.white);

		if (baHeroMaterial != null) {
			baHeroMaterial.gameObject.transform.localScale = Vector3.zero;
			baHeroMaterial.SetMeshColor(Color.white);
		}

		baHeroResult.SetMeshColor(Color.white);

		if (_bSucc)
		{
			baHeroResult.Play("idle_04");

			labelMessage.text = string.Format(Util.NSL("{0} 되었습니다."), Util.JOSA(P3String.GetCharacterName(_resultCharacter), "이", true));
		}
		else
		{
			baHeroResult.Play("idle_03");

			labelMessage.text = Util.NSL("진화에 실패했습니다.");
		}

		goButtonClose.SetActive(true);
	}
}
