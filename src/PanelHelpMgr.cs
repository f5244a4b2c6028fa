/*
 * Routes the help menu panel's buttons to the main scene manager and runs the panel's slide-in and
 * slide-out through the shared UIEnterExitMgr. Init starts the enter transition. Each tab button
 * sends its own number to the main scene manager. Back asks for the previous panel, and close runs
 * the global close action.
 */
using UnityEngine;

public class PanelHelpMgr : MonoBehaviour
{
	public UIEnterExitMgr scriptEnterExitMgr;
	
	
    #region Panel Rule

    /// <summary>
    /// Hands the exit straight to the enter/exit manager, passing on the direction, target object
    /// and method name unchanged.
    /// </summary>
    public void PanelMoveExit(bool bToRight, GameObject targetObject, string targetFunc)
    {
		scriptEnterExitMgr.OnExit(bToRight, targetObject, targetFunc);
    }
    #endregion

    #region DATA & Logic
    public void Init()
	{
		// The second argument is false only when the previous main mode was already Help,
		// otherwise true; both trailing arguments are null.
		scriptEnterExitMgr.OnEnter(true
			,P3GlobalDatas.scriptMainSceneMgr.prevMainSceneMode == eMainMode.Help ?false : true
			,null
			,null);
	}
    #endregion
	
    #region UI CallBack
    public void OnClicked_Back()
	{
		// SendMessage with DontRequireReceiver raises nothing if the main scene manager has no
		// OnClicked_PrevPanel method; the call is made by name, so renaming the receiver breaks it
		// without an error.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_PrevPanel", SendMessageOptions.DontRequireReceiver);
	}
	
	public void OnClicked_ClosePanel()
	{
		P3GlobalDatas.PanelCloseAfterAction();	
	}
	
    public void OnClicked_Tab1()
    {
		// Tabs 1 to 9 each send their own number as the single argument to
		// OnClicked_SelectHelpInfo; these numbers line up with cases 1 to 9 in
		// PanelHelpSelectInfoMgr.UpdateHelpInfo.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 1, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab2()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 2, SendMessageOptions.DontRequireReceiver);

    }
    public void OnClicked_Tab3()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 3, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab4()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 4, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab5()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 5, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab6()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 6, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab7()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 7, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab8()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 8, SendMessageOptions.DontRequireReceiver);
    }
    public void OnClicked_Tab9()
    {
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_SelectHelpInfo", 9, SendMessageOptions.DontRequireReceiver);
    }
    #endregion
	
	#region Message CallBack
	#endregion
}
