/*
 * Debug menu panel that deactivates itself on Awake and plays scenario "#0" when clicked.
 */
using UnityEngine;

public class PanelMenuInRoomOnlyDebugMgr : MonoBehaviour
{
	public UILabel labelTurboSpeed;

	void Awake()
	{
		gameObject.SetActive(false);
	}

	void Start()
	{

	}
	
	void Update()
	{

	}
	
	void OnClicked_ScenarioTest01()
	{
		P3AdvEngineMgr.Instance.PlayScenario( "#0" );
	}

}
