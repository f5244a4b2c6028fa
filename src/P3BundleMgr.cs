/*
 * Downloads nine asset bundles one after another through DownloadManager and keeps them in fields
 * for the rest of the game. Instance lazily creates a persistent GameObject carrying this
 * component, and bExist tracks whether that object is alive. Init first shows a one-time
 * mobile-data warning whose confirm button resumes loading; otherwise it goes straight to the
 * CoBundleLoad coroutine. That coroutine polls each download every frame and reports progress to
 * PanelBorderMgr. At the end it notifies the caller by SendMessage and sets the completion flag,
 * and on destruction every loaded bundle is unloaded along with its assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class P3BundleMgr : MonoBehaviour
{
    static P3BundleMgr instance = null;
    private bool m_LoadCompleted = false;
    public static P3BundleMgr Instance
    {
        get
        {
            // Created on first access rather than placed in a scene; DontDestroyOnLoad keeps the
            // same bundles across scene changes.
            if (null == instance)
            {
                GameObject instanceObject = new GameObject();
                instanceObject.name = "_P3BundleMgr";
                instance = instanceObject.AddComponent<P3BundleMgr>();
                DontDestroyOnLoad(instanceObject);                
                bExist = true;
            }
            return instance;
        }
    }
    /// <summary>
    /// True from the time Instance creates the object until OnDestroy runs, so callers can check
    /// for it without triggering creation through Instance.
    /// </summary>
    public static bool bExist = false;
    void OnDestroy()
    {
        bExist = false;
        if (m_DataTableBundle)
        {
            // Unload(true) also destroys assets already loaded from the bundle, so objects that
            // use them lose their content.
            m_DataTableBundle.Unload(true);
        }
        if (m_BGMBundle)
        {
            m_BGMBundle.Unload(true);
        }
        if (m_PlayerBundle)
        {
            m_PlayerBundle.Unload(true);
        }
        if (m_BattleBundle)
        {
            m_BattleBundle.Unload(true);
        }
        if (m_SEBundle)
        {
            m_SEBundle.Unload(true);
        }
        if (m_ScenarioBundle)
        {
            m_ScenarioBundle.Unload(true);
        }
        if (m_LocalizationBundle)
        {
            m_LocalizationBundle.Unload(true);
        }
        if (m_TriggerBundle)
        {
            m_TriggerBundle.Unload(true);
        }
        if (m_TutorialSoundBundle)
        {
            m_TutorialSoundBundle.Unload(true);
        }
    }

    private GameObject _targetGO = null;
    private string _targetFunc = null;

    public void Init(GameObject targetGO, string targetFunc)
    {
        // Once loading has finished, later calls are ignored, and the callback target passed here
        // is not notified again.
        if (m_LoadCompleted)
            return;

        _targetGO = targetGO;
        _targetFunc = targetFunc;

        // The flag is stored before the dialog opens, so the warning shows once per device.
        // Loading then waits until OnClicked_WIFIWarnningConfirm runs.
        if (PlayerPrefs.GetInt("KEY_WIFI_WARNNING", 0) == 0)
        {
            PlayerPrefs.SetInt("KEY_WIFI_WARNNING", 1);
            PlayerPrefs.Save();
            PanelBorderMgr.Instance.ShowMessage(Util.NSL("알림"),
                                            string.Format("{0}\n\n{1}", Util.NSL("추가데이터를 다운로드합니다."), Util.NSL("LTE, 3G 이용시 추가요금이 발생할 수 있으니 WIFI 사용을 권장합니다.")),
                                            string.Empty, null, null, new EventDelegate(this, "OnClicked_WIFIWarnningConfirm"));
        }
        else
        {
            Init_Continue();
        }
    }

    /// <summary>
    /// Called by name through EventDelegate from the warning dialog, so renaming it breaks that
    /// link.
    /// </summary>
    public void OnClicked_WIFIWarnningConfirm()
    {
        PanelBorderMgr.Instance.CloseMessage();
        Init_Continue();
    }
    private void Init_Continue()
    {
        // The targets are read from fields because on the dialog path this runs later, from a
        // button callback.
        StartCoroutine(CoBundleLoad(_targetGO, _targetFunc));
    }

    public bool isLoadCompleted()
    {
        return m_LoadCompleted;
    }
    public AssetBundle m_DataTableBundle;// load from somewhere
    public AssetBundle m_BGMBundle;// load from somewhere
    public AssetBundle m_PlayerBundle;// load from somewhere
    public AssetBundle m_BattleBundle;// load from somewhere
    public AssetBundle m_SEBundle;// load from somewhere
    public AssetBundle m_ScenarioBundle;// load from somewhere
    public AssetBundle m_LocalizationBundle;// load from somewhere
    public AssetBundle m_TriggerBundle;// load from somewhere
    public AssetBundle m_TutorialSoundBundle;// load from somewhere
    IEnumerator CoBundleLoad(GameObject targetGO, string targetFunc)
    {
        string[] bundleNames = {"DataTable.assetBundle" 
                                , "BGM.assetBundle" 
                                , "Player.assetBundle" 
                                , "Battle.assetBundle" 
                                , "SE.assetBundle" 
                                , "Scenario.assetBundle" 
                                , "Localization.assetBundle" 
                                , "Trigger.assetBundle" 
                                , "TutorialSound.assetBundle" 
        };
        for (int i = 0; i < bundleNames.Length; ++i)
        {
            // A one-element list, because ProgressOfBundles takes an array and progress is
            // reported per bundle.
            List<string> bundles = new List<string>();
            bundles.Add(bundleNames[i]);
            // The shown name drops the .assetBundle suffix, so the third entry appears as Player
            // with counter 3/9.
            string strUpdateMessage = string.Format(Util.NSL("{0} 데이터 확인 중...{1}/{2}"), bundleNames[i].Replace(".assetBundle", string.Empty), i + 1, bundleNames.Length);
            if (targetGO != null)
                PanelBorderMgr.Instance.UpdateLoadingMessage(strUpdateMessage, 0f);
            DownloadManager.Instance.StartDownload(bundleNames[i]);
            bool bundleSucceed = false;
            do
            {
                // A pass counts as success only once GetWWW returns a result. Until then the loop
                // waits a frame and polls again, with no timeout.
                bundleSucceed = true;
                if (DownloadManager.Instance.GetWWW(bundleNames[i]) == null)
                    bundleSucceed = false;
                string errMsg = DownloadManager.Instance.GetError(bundleNames[i]);
                // Any error ends the coroutine for good: later bundles are not fetched, the bundle
                // fields stay unset and m_LoadCompleted stays false.
                if (errMsg != null)
                {
                    PanelBorderMgr.Instance.ShowWarnning_NetworkError(true);
                    yield break;
                }

                float progress = DownloadManager.Instance.ProgressOfBundles(bundles.ToArray());
                // Progress text updates only while a download is partly done, so the checking
                // message stays shown at 0 and at 1.
                if (progress > 0f && progress < 1f)
                {
                    strUpdateMessage = string.Format(Util.NSL("다운로드 {0} 데이터...{1}/{2}"), bundleNames[i].Replace(".assetBundle", string.Empty), i + 1, bundleNames.Length);
                    if (targetGO != null)
                        PanelBorderMgr.Instance.UpdateLoadingMessage(strUpdateMessage, progress);
                    Debug.Log("scenes' Progress " + progress);
                }
                yield return new WaitForEndOfFrame();
            }
            while (bundleSucceed == false);
        }

        int index = 0;
        // Fields are filled in bundleNames order through index++, so adding or reordering a name
        // needs matching changes here and in OnDestroy.
        Instance.m_DataTableBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_BGMBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_PlayerBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_BattleBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_SEBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_ScenarioBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_LocalizationBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_TriggerBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;
        Instance.m_TutorialSoundBundle = DownloadManager.Instance.GetWWW(bundleNames[index++]).assetBundle;

        // SendMessage runs the receiver right away, before m_LoadCompleted is set, so
        // isLoadCompleted still returns false inside that callback.
        if (targetGO != null && targetFunc.Equals(string.Empty) == false)
            targetGO.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);

        Debug.Log("scenes' Load Complete");
        m_LoadCompleted = true;
    }

}
