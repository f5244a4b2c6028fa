/*
 * Shows a hero's details in a popup: Init stores the hero and the close target, then UpdateContent
 * fills the info panel and wires the close button.
 */
using UnityEngine;

public class SystemMsgHeroInfoMgr : MonoBehaviour
{
	public GameObject	goHeroInfoRoot;				// 출력되는 카드정보 프리팹의 부모
	public UIHeroInfoMgr scriptHeroInfoMgr;			// 카드정보 프리팹의 UIHeroInfoMgr
	public GameObject goButtonClose;
	public GameObject goSpriteBalckBG;

	private P3Character _character;
	private GameObject _targetObject;
	private string _targetFuncClose;

	public void Init(P3Character character, GameObject targetObject, string targetFuncClose)
	{
		_character = character;
		_targetObject = targetObject;
		_targetFuncClose = targetFuncClose;

		UpdateContent();
	}

	private void UpdateContent()
	{
		// Uses a UIHeroInfoMgr assigned in the inspector if there is one; otherwise the prefab is
		// instantiated once under goHeroInfoRoot and kept for later calls.
		if (scriptHeroInfoMgr == null)
		{
			GameObject go = Util.AddPrefabsObject("UI/prefHeroInfo", goHeroInfoRoot.transform);
			scriptHeroInfoMgr = go.GetComponent<UIHeroInfoMgr>();
		}

		scriptHeroInfoMgr.Init(_character, false);
		goSpriteBalckBG = transform.FindChild("SpriteBlackBG").gameObject;

		goButtonClose.SetActive(true);
		goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncClose);
	}
}
