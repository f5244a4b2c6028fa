/*
 * Downloads a version manifest, then passes each asset bundle it lists through Unity's versioned
 * cache so that missing or outdated bundles are fetched before the login scene opens.
 * DownloadVersionFile fills P3VersionFile.Instance, and only then starts CheckCachingFiles, which
 * reads that singleton's file table, drives the title, slider and status labels, and counts real
 * downloads. GenerateCRC is a separate coroutine that fills each entry's crc by reading it back
 * from a CRC-mismatch error, then saves the manifest.
 */
using System;
using System.Collections;
using UnityEngine;

public class PatchSceneMgr : MonoBehaviour
{
    public UILabel labelTitle;
    public UISlider slider;
    public UILabel labelStatus;

    /// <summary>
    /// 1-based position in the file table during the check loop; together with _iFileCountMax it
    /// sets the slider ratio, so file 3 of 12 gives 0.25.
    /// </summary>
    int _iFileCount;
    int _iFileCountMax;
    /// <summary>
    /// Counts bundles taken through the download branch; if it stays zero outside the editor, the
    /// completion message is skipped and the scene changes at once.
    /// </summary>
    int _iDownloadCount;
    string _currURL = "-";

    void Awake()
    {
        PanelBorderMgr.Instance.SetSceneSize(1024, 1280, false);

        SystemMsgMgr.Instance.Init(null);
    }

    void Start ()
    {
        labelTitle.text = "Ready";
        labelStatus.text = "-";
        PanelBorderMgr.Instance.LoadingComplete();
        // Started after the labels get their initial text and LoadingComplete is called, so the
        // patch flow begins on a ready screen.
        StartCoroutine(DownloadVersionFile());
    }
	
    void Update ()
    {
    }

    void OnGUI()
    {
        // Button in the top-right 200x100 corner; Caching.CleanCache empties Unity's bundle cache,
        // so the next check downloads every bundle again.
        if (GUI.Button(new Rect(Screen.width - 200, 0, 200, 100), "Clean caching files"))
        {
            Caching.CleanCache();
        }
    }

    void GotoNextScene()
    {
        // Closes any open system message before the scene change; ShowMessage also calls this
        // method by name as its callback.
        SystemMsgMgr.Instance.CloseMessage();
        PanelBorderMgr.Instance.ChangeScene("LoginScene", false);
    }

    IEnumerator DownloadVersionFile()
    {
        yield return new WaitForSeconds(1.0f);
        labelTitle.text = "Patch info file downloading...";
        using (var www = new WWW("http://192.168.0.7/P3/P3Version.json"))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log("@@@ DownloadVersionFile. www.error:" + www.error);
                labelTitle.text = "Patch info file downloading failed.";
                // Ends the coroutine here, so CheckCachingFiles never starts and the screen keeps
                // the failure title.
                yield break;
            }
            else
            {
                P3VersionFile.Instance.Load(www.bytes);
            }
            www.Dispose();
            Debug.Log("Version file download complete. patch version : " + P3VersionFile.Instance.patchVer);
        }

        labelTitle.text = "Patch info file downloading complete.";
        // Started only after Load, so the file table is filled before it is counted.
        StartCoroutine(CheckCachingFiles());
    }

    IEnumerator CheckCachingFiles()
    {
        _iFileCount = 0;
        _iFileCountMax = P3VersionFile.Instance.dicFileInfos.Count;

        labelTitle.text = "Patch start...";
        foreach (var fi in P3VersionFile.Instance.dicFileInfos.Values)
        {
            ++_iFileCount;
            _currURL = P3VersionFile.Instance.GetURL(fi.name);
            slider.value = (float)_iFileCount/_iFileCountMax;
            WWW www = null;

            labelStatus.text = string.Format("{0}/{1} - Checking : {2}", _iFileCount, _iFileCountMax, fi.name);
            // IsVersionCached only says whether this URL and version are stored; the bundle is
            // still loaded with its CRC to confirm it reads back correctly.
            if (Caching.IsVersionCached(_currURL, fi.ver))
            {
                // Caching complete
                Debug.Log("Caching:" + _currURL + " : VER:" + fi.ver);
                www = WWW.LoadFromCacheOrDownload(_currURL, fi.ver, fi.crc);
                yield return www;
                if (!string.IsNullOrEmpty(www.error))
                {
                    // Caching Error
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Caching complete : " + www.assetBundle.mainAsset.name);
                    // Unload(true) frees the bundle and its loaded assets, since only the cache
                    // entry matters here; continue then skips the download block.
                    www.assetBundle.Unload(true);
                    www.Dispose();
                    www = null;
                    continue;
                }
            }
            
            // Reached when the bundle is not cached, or when the cached load reported an error, in
            // which case the same call is made again.
            labelStatus.text = string.Format("{0}/{1} - Downloading : {2}", _iFileCount, _iFileCountMax, fi.name);
            Debug.Log("Downloading:" + _currURL + " : VER:" + fi.ver);
            www = WWW.LoadFromCacheOrDownload(_currURL, fi.ver, fi.crc);
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                // download error
                Debug.Log(www.error);
                www.Dispose();
                www = null;
                labelTitle.text = "Patch failed.";
                labelStatus.text = string.Format("{0}/{1} - Failed : {2}", _iFileCount, _iFileCountMax, fi.name);
                // One failed download stops the whole patch; later files are not tried and the
                // scene does not change.
                yield break;
            }
            else
            {
                // patch successfully done
                ++_iDownloadCount;
                Debug.Log("Patch complete : " + www.assetBundle.mainAsset.name);
                www.assetBundle.Unload(true);
                www.Dispose();
                www = null;
            }
        }
        labelTitle.text = "Patch complete.";
        slider.value = 1.0f;
        labelStatus.text = "Done";
        Debug.Log(Application.temporaryCachePath);

        // In the editor the message is shown even when nothing was downloaded.
        if(_iDownloadCount > 0 || Application.isEditor)
        {
            SystemMsgMgr.Instance.ShowMessage(Util.NSL("패치완료", string.Empty), Util.NSL("패치가 완료되었습니다.", string.Empty), gameObject, "GotoNextScene");
        }
        else
        {
            GotoNextScene();
        }
    }

    #region GenerateCRC
    IEnumerator GenerateCRC()
    {
        foreach (var fi in P3VersionFile.Instance.dicFileInfos.Values)
        {
            string url = "file:///" + Application.dataPath + "/AssetBundles/" + fi.name + ".unity3d";
            Debug.Log(url);
            // A crc of 1 forces a mismatch, so the error text carries the bundle's real CRC.
            var www = WWW.LoadFromCacheOrDownload(url, fi.ver, 1);  // make crc error
            while(!www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            if(string.IsNullOrEmpty(www.error))
            {
                Debug.Log("EEEEEE");
            }
            Debug.Log(www.error);
            string strStart = ", got ";
            string strEnd = ". Will not";
            // Takes the hex text between ", got " and ". Will not"; for "..., got 1f. Will not
            // ..." this yields "1f", which becomes 31.
            int iStartIndex = www.error.IndexOf(", got ") + strStart.Length;
            int iLength = www.error.IndexOf(strEnd) - iStartIndex;
            string strCRC = www.error.Substring(iStartIndex, iLength);
            Debug.Log(strCRC);
            fi.crc = Convert.ToUInt32(strCRC, 16);
            Debug.Log(fi.crc);
            www.Dispose();
            www = null;
        }
        // Writes the manifest back with the new crc values once the loop ends.
        P3VersionFile.Instance.Save();
    }
    #endregion
}
