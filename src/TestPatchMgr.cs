/*
 * Runs a patch test by hand through three IMGUI buttons: fetching the version file, pulling every
 * listed asset bundle into Unity's cache, and clearing that cache. The version file step is a
 * small state machine advanced once per Update, from VersionFile through download and load to End.
 * After that, P3VersionFile.Instance holds the file list that the CheckCachingFiles coroutine
 * walks. The coroutine reports progress through the slider, the two labels and an on-screen
 * counter.
 */
using UnityEngine;
using System.Collections;

using SmoothMoves;

public class TestPatchMgr : MonoBehaviour
{
    private enum ePhase
    {
        Wait,

        VersionFile,
        VersionFileDownload,
        VersionFileLoad,


        End
    }

    public UILabel labelTitle;
    public UISlider slider;
    public UILabel labelStatus;
    public BoneAnimation ba;


    /// <summary>
    /// Wait and End both make Update return early; the "Load version file" button moves this to
    /// VersionFile.
    /// </summary>
    private ePhase currPhase = ePhase.Wait;
    /// <summary>
    /// These progress counters are shared by the coroutine and OnGUI; the counter label shows only
    /// while _iFileCountMax is above zero.
    /// </summary>
    private int _iFileCount;
    private int _iFileCountMax;


    /// <summary>
    /// This request is polled by Update for the version file, and GenerateCRC also uses it.
    /// </summary>
    private WWW www;
    private ArrayList loadQueue = new ArrayList();

    private string _currURL = "-";


    public Vector2 scrollPosition = Vector2.zero;


    void Start()
    {
        labelTitle.text = "Waiting";
        labelStatus.text = "-";

        if (ba != null)
            ba.Play("move_01_fun");
    }

    void Update()
    {
        if (currPhase == ePhase.Wait || currPhase == ePhase.End)
            return;

        // Each case advances one phase per frame. VersionFile starts the request,
        // VersionFileDownload waits for isDone and hands the bytes to P3VersionFile, and
        // VersionFileLoad logs patchVer and stops at End.
        switch (currPhase)
        {
            case ePhase.VersionFile:
                currPhase = ePhase.VersionFileDownload;
                www = new WWW("http://203.0.113.7/P3/P3Version.json");
                Debug.Log("Version File Download Start");
                break;
            case ePhase.VersionFileDownload:
                if (www.isDone)
                {
                    Debug.Log("Version File Download Complete");
                    currPhase = ePhase.VersionFileLoad;

                    P3VersionFile.Instance.Load(www.bytes);
                }
                break;
            case ePhase.VersionFileLoad:
                currPhase = ePhase.End;
                Debug.Log("Version File Load Complete" + P3VersionFile.Instance.patchVer);
                break;
        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, 200, 100), "Load version file"))
        {
            currPhase = ePhase.VersionFile;
        }

        if (GUI.Button(new Rect(0, 100, 200, 100), "Check caching files\nand\ndownload new files"))
        {
            StartCoroutine(CheckCachingFiles());
        }

        if (GUI.Button(new Rect(0, 200, 200, 100), "Clean caching files"))
        {
            // Caching.CleanCache empties Unity's asset bundle cache, so the next check downloads
            // the files again.
            Caching.CleanCache();
        }

        if (_iFileCountMax > 0)
        {
            GUI.Label(new Rect(0, 300, 500, 100), string.Format("{0}/{1} - {2}", _iFileCount, _iFileCountMax, _currURL));
        }
    }


    IEnumerator CheckCachingFiles()
    {
        _iFileCount = 0;
        _iFileCountMax = P3VersionFile.Instance.dicFileInfos.Count;
        labelTitle.text = "Patch start...";

        foreach (P3UpdateFileInfo fi in P3VersionFile.Instance.dicFileInfos.Values)
        {
            _iFileCount++;
            // Progress is counted before the work, so with 8 files the slider shows 0.125 while
            // the first file is being checked.
            slider.value = (float)_iFileCount / _iFileCountMax;

            _currURL = P3VersionFile.Instance.GetURL(fi.name);

            WWW www = null;
            labelStatus.text = string.Format("{0}/{1} - Checking : {2}", _iFileCount, _iFileCountMax, fi.name);
            // A cached version is loaded from cache to confirm it. On success the bundle is
            // unloaded and the next file starts; on error, control falls through to the download
            // below.
            if (Caching.IsVersionCached(_currURL, fi.ver))
            {
                Debug.Log("Caching:" + _currURL + " : VER:" + fi.ver);
                www = WWW.LoadFromCacheOrDownload(_currURL, fi.ver);

                yield return www;

                if (!string.IsNullOrEmpty(www.error))
                {
                    Debug.Log(www.error);
                }
                else
                {
                    Debug.Log("Caching complete : " + www.assetBundle.mainAsset.name);
                    www.assetBundle.Unload(true);
                    www.Dispose();
                    www = null;

                    continue;
                }
            }

            labelStatus.text = string.Format("{0}/{1} - Downloading : {2}", _iFileCount, _iFileCountMax, fi.name);
            Debug.Log("Downloading:" + _currURL + " : VER:" + fi.ver);
            // LoadFromCacheOrDownload with fi.ver stores the bundle in the cache. Unload(true)
            // then frees the loaded assets while the cached copy remains.
            www = WWW.LoadFromCacheOrDownload(_currURL, fi.ver);

            yield return www;

            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.Log(www.error);
                www.Dispose();
                www = null;
            }
            else
            {
                Debug.Log("Patch complete : " + www.assetBundle.mainAsset.name);
                www.assetBundle.Unload(true);
                www.Dispose();
                www = null;
            }
        }
        labelTitle.text  = "Patch complete.";
        slider.value = 1;
        labelStatus.text = "Done";

        // Logs the temporary cache path once every file has been handled.
        Debug.Log(Application.temporaryCachePath);
    }

    /// <summary>
    /// Loads each bundle from the local AssetBundles folder with version fi.ver and a CRC argument
    /// of 1, then reads a CRC from the error text. The text between ', got ' and '. Will not' is
    /// parsed as hexadecimal into fi.crc. After every entry, the version file is saved.
    /// </summary>
    IEnumerator GenerateCRC()
    {
        foreach (P3UpdateFileInfo fi in P3VersionFile.Instance.dicFileInfos.Values)
        {
            string url = "file:///" + Application.dataPath + "/AssetBundles/" + fi.name + ".unity3d";
            Debug.Log(url);
            www = WWW.LoadFromCacheOrDownload(url, fi.ver, 1);
            while (!www.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            if (string.IsNullOrEmpty(www.error))
            {
                Debug.Log("EEEEEE");
            }

            Debug.Log(www.error);
            string strStart = ", got ";
            string strEnd = ". Will not";
            int iStartIndex = www.error.IndexOf(strStart) + strStart.Length;
            int iLength = www.error.IndexOf(strEnd) - iStartIndex;
            string strCRC = www.error.Substring(iStartIndex, iLength);
            Debug.Log(strCRC);
            fi.crc = System.Convert.ToUInt32(strCRC, 16);
            Debug.Log(fi.crc);

            www.Dispose();
            www = null;
        }

        P3VersionFile.Instance.Save();
    }
}
