/*
 * Plays a three-stage particle sequence that runs from a material position to a target position,
 * with optional input blocking and SendMessage callbacks on a target object. The first stage is a
 * burst at the material, the second a particle that travels to the target, and the third a burst
 * at the target. Awake publishes the component through the static Instance, which OnDestroy
 * clears. Both public entry points hide everything with Clear and then start the same coroutine.
 * They differ only in which particle systems it uses for the first and last bursts.
 */
using UnityEngine;
using System.Collections;

public class MainSceneEffectMgr : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and reset to null in OnDestroy, so it is null before this component wakes and
	/// after it is destroyed.
	/// </summary>
	public static MainSceneEffectMgr Instance;
	public GameObject goEffectRoot;
	public ParticleSystem psLightPop;
	public ParticleSystem psSummon;
	public ParticleSystem psMove;
	public ParticleSystem psPop1;

	void Awake()
	{
		Instance = this;
		// Removes the DestroyObjectForMemoryPool component, where present, from each of the four
		// particle systems, and then starts them all hidden.
		if (psLightPop.GetComponent<DestroyObjectForMemoryPool>() != null)
			DestroyObject(psLightPop.GetComponent<DestroyObjectForMemoryPool>());
		if (psSummon.GetComponent<DestroyObjectForMemoryPool>() != null)
			DestroyObject(psSummon.GetComponent<DestroyObjectForMemoryPool>());
		if (psMove.GetComponent<DestroyObjectForMemoryPool>() != null)
			DestroyObject(psMove.GetComponent<DestroyObjectForMemoryPool>());
		if (psPop1.GetComponent<DestroyObjectForMemoryPool>() != null)
			DestroyObject(psPop1.GetComponent<DestroyObjectForMemoryPool>());
		Clear();
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// Deactivates the root and each particle object, touching only the ones currently active. It
	/// does not stop playback or tweens.
	/// </summary>
	void Clear()
	{
		if (goEffectRoot.activeSelf == true)
			goEffectRoot.SetActive(false);
		if (psLightPop.gameObject.activeSelf == true)
			psLightPop.gameObject.SetActive(false);
		if (psSummon.gameObject.activeSelf == true)
			psSummon.gameObject.SetActive(false);
		if (psMove.gameObject.activeSelf == true)
			psMove.gameObject.SetActive(false);
		if (psPop1.gameObject.activeSelf == true)
			psPop1.gameObject.SetActive(false);
	}

	public void ShowEnchantEffect(GameObject goMatrial, Vector3 vecMatirialPos, Vector3 vecTargetPos, bool bInputBlock,
		bool bHideMaterial, GameObject targetObject, string targetFunc, string targetFuncFirstHit = null)
	{
		Clear();
		StartCoroutine(Co_ShowEnchantEffect(false, goMatrial, vecMatirialPos, vecTargetPos, bInputBlock, bHideMaterial,
			targetObject, targetFunc, targetFuncFirstHit));
	}

	/// <summary>
	/// Runs the same sequence with bBigMaterial true, so psSummon plays both the starting burst and
	/// the target burst.
	/// </summary>
	public void ShowSkillLearnEffect(GameObject goMatrial, Vector3 vecMatirialPos, Vector3 vecTargetPos, bool bInputBlock,
		bool bHideMaterial, GameObject targetObject, string targetFunc, string targetFuncFirstHit = null)
	{
		Clear();
		StartCoroutine(Co_ShowEnchantEffect(true, goMatrial, vecMatirialPos, vecTargetPos, bInputBlock, bHideMaterial,
			targetObject, targetFunc, targetFuncFirstHit));
	}

	/// <summary>
	/// Timeline: 0.5s wait, then the material burst; at 1.3s the travelling particle starts its
	/// 1.0s move; at 2.3s the target burst and first-hit message; at 2.4s the main message; at 3.5s
	/// the cleanup.
	/// </summary>
	IEnumerator Co_ShowEnchantEffect(bool bBigMaterial, GameObject goMatrial, Vector3 vecMatirialPos, Vector3 vecTargetPos, bool bInputBlock,
		bool bHideMaterial, GameObject targetObject, string targetFunc, string targetFuncFirstHit = null)
	{
		// Paired with the BlockInput(false) at the end of the coroutine, which runs only after all
		// the waits.
		if (bInputBlock == true)
			PanelBorderMgr.Instance.BlockInput(true);
		yield return new WaitForSeconds(0.5f);
		if (goEffectRoot.activeSelf == false)
			goEffectRoot.SetActive(true);
		ParticleSystem psMaterial = psLightPop;
		ParticleSystem psTarget = psPop1;
		if (bBigMaterial == true)
		{
			psMaterial = psSummon;
			psTarget = psSummon;
		}
		if (psMaterial.gameObject.activeSelf == false)
			psMaterial.gameObject.SetActive(true);
		// Only x and y come from the given position; each particle system keeps its own z.
		psMaterial.transform.position = new Vector3(vecMatirialPos.x, vecMatirialPos.y, psMaterial.transform.position.z);
		// Simulate(0) with the default restart resets the system to time zero, so Play starts
		// fresh even if it ran before.
		psMaterial.Simulate(0.0f);
		psMaterial.Play();
		// Shrinks the material object to zero over 0.25s; its localScale is set back to one at the
		// end.
		if (bHideMaterial == true)
			iTween.ScaleTo(goMatrial, Vector3.zero, 0.25f);
		yield return new WaitForSeconds(0.8f);
		if (psMove.gameObject.activeSelf == false)
			psMove.gameObject.SetActive(true);
		psMove.transform.position = new Vector3(vecMatirialPos.x, vecMatirialPos.y, psMove.transform.position.z);
		psMove.gameObject.SetActive(true);
		psMove.Simulate(0.0f);
		psMove.Play();
		// The 1.0s tween matches the following 1.0s wait, so the target burst fires as the
		// travelling particle arrives.
		iTween.MoveTo(psMove.gameObject, iTween.Hash("x", vecTargetPos.x, "y", vecTargetPos.y, "time", 1.0f, "islocal", false, "easetype", iTween.EaseType.easeInOutExpo));
		yield return new WaitForSeconds(1.0f);
		if (psTarget.gameObject.activeSelf == false)
			psTarget.gameObject.SetActive(true);
		psTarget.transform.position = new Vector3(vecTargetPos.x, vecTargetPos.y, psTarget.transform.position.z);
		psTarget.Simulate(0.0f);
		psTarget.Play();
		// The first-hit message goes out with the target burst and the main message 0.1s later.
		// DontRequireReceiver means a missing method raises no error.
		if (targetObject != null && targetFuncFirstHit != null)
			targetObject.SendMessage(targetFuncFirstHit, SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(0.1f);
		psMove.Stop();
		psMove.gameObject.SetActive(true);
		if (targetObject != null && targetFunc != null)
			targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);

		yield return new WaitForSeconds(1.1f);
		

		// Hides everything and restores the material's scale before input is unblocked.
		Clear();
		if (bHideMaterial == true)
			goMatrial.transform.localScale = Vector3.one;
		if (bInputBlock == true)
			PanelBorderMgr.Instance.BlockInput(false);
	}
}
