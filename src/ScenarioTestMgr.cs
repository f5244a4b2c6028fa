/*
 * Test scene for playing scenarios by name. The input field holds a name such as #3-1, and the run
 * button plays it through the scenario engine and remembers it in PlayerPrefs. The prev and next
 * buttons step through names before running. Start waits until tables and bundles are loaded, then
 * sets up the engine and message system and closes the loading screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utage;

public class ScenarioTestMgr : MonoBehaviour {
	
	/// <summary>
	/// PlayerPrefs key for the last scenario name that played successfully.
	/// </summary>
	const string ScenarioTestKeyValue = "ScenarioTest";

	public P3AdvEngineMgr advEngineMgr;
	
	public UIInput input;

	public EffectManager em;
	public AdvSettingDataManager advSettingDataManager;
	public AdvScenarioDataExported[] aAdvScenarioDataExported;

	public UILabel labelEMTest;
	bool bAAA = false;

	void Awake()
	{
		// Restores that last name, or starts at #0 on the first run.
		if(PlayerPrefs.HasKey (ScenarioTestKeyValue))
		{
			input.defaultText = PlayerPrefs.GetString(ScenarioTestKeyValue);
			input.value = PlayerPrefs.GetString(ScenarioTestKeyValue);
		}
		else
		{
			input.defaultText = "#0";
			input.value = "#0";
		}
	}
	
	// Use this for initialization
	IEnumerator Start () {

		// Removes the engine object placed in the scene; from here on the engine is used only
		// through P3AdvEngineMgr.Instance.
		if(advEngineMgr != null)
			Destroy(advEngineMgr.gameObject);

		// Polls once per frame: tables first, then bundles, and both before Init.
		while(P3TableMgr.Instance.isLoadSucc == false) {
			yield return new WaitForEndOfFrame();
		}

		while(P3BundleMgr.Instance.isLoadCompleted() == false) {
			yield return new WaitForEndOfFrame();
		}

		P3AdvEngineMgr.Instance.Init(advSettingDataManager, aAdvScenarioDataExported);
		P3AdvEngineMgr.Instance.skipShowScenario = true;
		P3AdvEngineMgr.Instance.destroyAfterPlay = false;

		SystemMsgMgr.Instance.Init(null);

		// 로딩창 닫기
		PanelBorderMgr.Instance.LoadingComplete();

		yield return null;
	}

	public void OnClicked_RunScenario()
	{
		if(string.IsNullOrEmpty(input.value))
			return;

		Debug.Log ("OnClicked_RunScenario : " + input.value);
		// The engine calls ScenarioPlayComplete on this object by name, so renaming that method
		// loses the completion message. The name is saved only when PlayScenario returns true.
		if(P3AdvEngineMgr.Instance.PlayScenario(input.value, gameObject, "ScenarioPlayComplete"))
		{
			PlayerPrefs.SetString (ScenarioTestKeyValue, input.value);
			PlayerPrefs.Save();
		}
		else
		{
			SystemMsgMgr.Instance.ShowMessage("알림", "시나리오를 찾을수 없습니다.\n\n" + input.value, SystemMsgMgr.Instance.gameObject, "CloseMessage");
		}
	}

	public void OnClicked_RunScenario_Prev()
	{
		input.value = GetScenarioName(false);
		OnClicked_RunScenario();
	}

	public void OnClicked_RunScenario_Next()
	{
		input.value = GetScenarioName(true);
		OnClicked_RunScenario();
	}

	string GetScenarioName(bool bNext)
	{
		// Names look like #A-B with B equal to 1 or 2. Next goes #3-1, #3-2, #4-1 and previous
		// goes #3-1 to #2-2. The ends wrap: next of #0 is #1-1, previous of #0 is #90-2, and next
		// of #90-2 is #0.
		if(string.IsNullOrEmpty(input.value))
			return "#0";

		if(input.value.Equals("#0"))
		{
			return bNext ? "#1-1" : "#90-2";
		}
		if(input.value.Equals("#90-2"))
		{
			return bNext ? "#0" : "#90-1";
		}

		int iPrev = 0;
		int iNext = 0;
		string strValue = "#0";
		// Splitting #3-2 on '#' and '-' gives an empty first entry, then 3 and 2. Fewer than three
		// parts or non-numeric parts fall back to #0.
		string[] ary = input.value.Split(new char[]{'#', '-'});

		if(ary.Length < 3) return "#0";
		if(!int.TryParse(ary[1], out iPrev)) return "#0";
		if(!int.TryParse(ary[2], out iNext)) return "#0";

		if(bNext)
		{
			if(iNext == 2)
			{
				iPrev++;
				iNext = 1;
			}
			else
			{
				iNext++;
			}
		}
		else
		{
			if(iNext == 2)
			{
				iNext--;
			}
			else
			{
				iPrev--;
				iNext = 2;
			}
		}

		strValue = string.Format("#{0}-{1}", iPrev, iNext);

		return strValue;
	}

	void ScenarioPlayComplete()
	{
		string strMsg = "시나리오 " + input.value + "\n재생이 완료되었습니다.";
		SystemMsgMgr.Instance.ShowMessage("알림", strMsg , SystemMsgMgr.Instance.gameObject, "CloseMessage");

		// Also shows the finished message through the effect manager's text and animation.
		em.SetText (strMsg, true);
		em.PlayAnimation (0f);
	}

	public void OnClicked_PlayEM()
	{
		em.PlayAnimation(0f);
	}

	public void OnClicked_FontRebuild()
	{
		// Each click swaps labelEMTest between two fixed strings and flips bAAA.
		if(bAAA)
		{
			labelEMTest.text = "ㄴㅁ하ㅣㅓㄴㅇ히ㅏㄸ쌰ㅃㄸ껀ㄹ아ㅜㅇㅁㅎ쨔ㅓ꺠ㅑ써ㅉ떆푸ㅠㅒ쨔ㄸㄲ쪠ㅑㅓ쎼쨰ㄸㅆㅉ";
		}
		else
		{
			labelEMTest.text = "가나라다리핲ㄹ흠ㅇ래ㅐ히루프나하나두무가ㅏㄷ기기수모수베마ㅣ우ㅐㅑㅈ두실유ㅟㅏ우ㅗ";
		}
		bAAA = !bAAA;
	}
}
