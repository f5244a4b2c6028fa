// Stand-in of Cartoon FX's CFX_AutoDestructShuriken: destroys its effect object once its particles are done; no particles play here, so at the first check.
using System.Collections;
using UnityEngine;

public class CFX_AutoDestructShuriken : MonoBehaviour {
	// When true the object is only deactivated, not destroyed.
	public bool OnlyDeactivate;

	void OnEnable() {
		StartCoroutine("CheckIfAlive");
	}

	IEnumerator CheckIfAlive() {
		yield return new WaitForSeconds(0.5f);
		if (OnlyDeactivate) {
			gameObject.SetActive(false);
		} else {
			Destroy(gameObject);
		}
	}
}
