/*
 * Shows one reward with a title, a message and an optional mailbox notice, and binds the OK button
 * to a method named on a caller object.
 */
using UnityEngine;

public class SystemMsgRewardMgr : MonoBehaviour {
	public UILabel			labelTitle;
	public UILabel      	labelMessage;
	public GameObject       goRewardPosition;
	public UIBattleRewardListObjMgr scriptUIBattleRewardListObjMgr;
	public UILabel			labelMessageToPost;
	public GameObject goButtonOk;
	
	public void Init(string strTitle, string strMessage, P3BattleBoxReward battleBoxReward, bool bSendToPost, GameObject targetObject, string targetFuncOk)
	{
		labelTitle.text = strTitle;
		labelMessage.text = strMessage;
		
		// The reward display is created from the prefab under goRewardPosition only when none is
		// assigned, so repeated Init calls reuse it.
		if(scriptUIBattleRewardListObjMgr == null)
		{
			GameObject goUIBattleRewardListObj = Util.AddPrefabsObject("UI/prefBattleRewardListObj", goRewardPosition.transform);
			scriptUIBattleRewardListObjMgr = goUIBattleRewardListObj.GetComponent<UIBattleRewardListObjMgr>();
		}
		scriptUIBattleRewardListObjMgr.Init(battleBoxReward.battleRewardType, battleBoxReward.iSubType, battleBoxReward.iCount, true, false, false);
		
		// The mailbox notice is visible exactly when bSendToPost is true.
		labelMessageToPost.gameObject.SetActive(bSendToPost);
		
		if(goButtonOk != null)
		{
			goButtonOk.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncOk);
		}
	}
}
