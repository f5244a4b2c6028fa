/*
 * Runs a tutorial dialogue box with a helper portrait, an arrow, a name and typewriter text with a
 * voice clip. Init activates the box, picks the helper side, plays the voice or a typing sound and
 * starts the text. The overload with a target stores a callback that FinishDialogue sends when
 * typing ends. Update shows the star and disables clicks once the text is done; an earlier click
 * skips to the end through IsMessageFinish.
 */
using UnityEngine;

public class UITutorialTextBoxMgr : MonoBehaviour
{
    /// <summary>
    /// Indexed by helper position; the loops start at 1, so slot 0 is never toggled.
    /// </summary>
    public GameObject[] aHelpers = new GameObject[3];
    public UITexture[] aTextureHelpers = new UITexture[3];
    public GameObject goTextBox;
    public GameObject goSpriteArrow;
    public UILabel labelName;
    
    public UILabel labelText;
    public MyTypewriterEffect typewriterEffect;
    public GameObject goSpriteStar;
    
    private GameObject _targetObject;
    private string _targetFunc;
    
    private BoxCollider _boxCollider;
    
    private string[] aHelperTextureName = {
        "02_standard",
        "02_standard",
        "02_angry",
        "02_battle",
        "02_laugh",
        "02_pain",
        "02_shy",
        "02_sigh",
        "02_surprise",
        "02_sweat",
        "02_yan"
    };
    
    void Awake()
    {
        _boxCollider = (BoxCollider)collider;
    }
    
    void Update()
    {
        if (goSpriteStar.activeSelf == false)
        {
            if (typewriterEffect.isTextEnd == true)
            {
                if (goSpriteStar.activeSelf == false)
                {
                    goSpriteStar.SetActive(true);
                }
            }
        }
        
        // Once the text is complete, the collider is switched off so the box stops taking clicks.
        if (typewriterEffect.isTextEnd == true)
        {
            if (_boxCollider.enabled == true)
            {
                _boxCollider.enabled = false;
            }
        }
    }
    
    void OnClick()
    {
        IsMessageFinish();
    }

    /// <summary>
    /// If typing is still running, it jumps to the end, stops the voice and returns false; it
    /// returns true when the text was already finished.
    /// </summary>
    public bool IsMessageFinish()
    {
        if (typewriterEffect.isTextEnd == false)
        {
            typewriterEffect.SetTextEnd();
            P3SoundPlayer.Instance.StopTutorialSound();
            _boxCollider.enabled = false;
            return false;
        }
        return true;
    }
    
    public void Init(eTutorialHelperType tutorialHelperType, eTutorialHelperPosition tutorialHelperPosition, string strMessage, string strClipName = null)
    {
        // With no clip given, the clip name comes from the last localization key.
        if (strClipName == null)
        {
            strClipName = Util.NSLSound(Localization.mLastKey);
        }

        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }
        
        // Fetched here as well in case it has not been cached yet.
        if (_boxCollider == null)
        {
            _boxCollider = (BoxCollider)collider;
        }
        _boxCollider.enabled = true;
        
        this.transform.localPosition = new Vector3(0f, 0f, -50f);
        
        int iTutorialHelperType = (int)tutorialHelperType;
        int iTutorialHelperPosition = (int)tutorialHelperPosition;
        
        // With no type or no position, every helper slot from 1 up and the arrow are hidden; the
        // name label keeps its previous text.
        if (tutorialHelperType == eTutorialHelperType._None ||
            tutorialHelperPosition == eTutorialHelperPosition._None)
        {
            for (int ii = 1; ii < aTextureHelpers.Length; ii++)
            {
                aHelpers[ii].SetActive(false);
            }
            
            goSpriteArrow.SetActive(false);
        }
        else
        {
            for (int ii = 1; ii < aTextureHelpers.Length; ii++)
            {
                if (ii == iTutorialHelperPosition)
                {
                    aHelpers[ii].SetActive(true);
                }
                else
                {
                    aHelpers[ii].SetActive(false);
                }
            }
            
            goSpriteArrow.SetActive(true);
            // The arrow sits 100 units right of a left helper. For any other position it sits 100
            // units left of the helper and is mirrored by a negative x scale.
            if (tutorialHelperPosition == eTutorialHelperPosition.Left)
            {
                goSpriteArrow.transform.localPosition = new Vector3(aHelpers[iTutorialHelperPosition].transform.localPosition.x + 100f , goSpriteArrow.transform.localPosition.y, goSpriteArrow.transform.localPosition.z);
                goSpriteArrow.transform.localScale = new Vector3(1f, 1f, 1f);
            }
            else
            {
                goSpriteArrow.transform.localPosition = new Vector3(aHelpers[iTutorialHelperPosition].transform.localPosition.x - 100f , goSpriteArrow.transform.localPosition.y, goSpriteArrow.transform.localPosition.z);
                goSpriteArrow.transform.localScale = new Vector3(-1f, 1f, 1f);
            }
            
            labelName.text = Util.NSL("도우미 민트");
        }
        
        // The clip name is null here only when the lookup above returned null.
        if (strClipName != null)
        {
            SetSound(strMessage, strClipName);   
        }
        else
        {
            typewriterEffect.typeSoundOn = true; //민트 말하는 소리
            typewriterEffect.SetTime(string.Empty, 0f); //민트 목소리 재생될 수 잇도록 남은 시간을 0으로 잡아줌.

        }
        
        // A completion callback is set only when the target overload stored an object; Close and
        // FinishDialogue clear it.
        if (_targetObject == null)
        {
            typewriterEffect.SetText(strMessage, 10.0f);
        }
        else
        {
            typewriterEffect.SetText(strMessage, this.gameObject, "FinishDialogue", 10.0f);
        }
    }

    /// <summary>
    /// Passes the length returned by PlaySound to the typewriter so typing follows the voice, and
    /// turns the typing sound off.
    /// </summary>
    void SetSound(string strMessage, string strClipName)
    {
        float length = P3SoundPlayer.Instance.PlaySound(eP3SoundType._None, strClipName);
        typewriterEffect.SetTime(strMessage, length);
        typewriterEffect.typeSoundOn = false;
    }
    
    /// <summary>
    /// The target is stored before the shared Init runs, so that Init picks the callback form of
    /// SetText.
    /// </summary>
    public void Init(eTutorialHelperType tutorialHelperType, eTutorialHelperPosition tutorialHelperPosition, string strMessage, GameObject targetObject, string targetFuncOk, string strClipName = null)
    {
        _targetObject = targetObject;
        _targetFunc = targetFuncOk;
        
        this.Init(tutorialHelperType, tutorialHelperPosition, strMessage, strClipName);
    }
    
    public void Close()
    {
        if (this.gameObject.activeSelf == true)
        {
            this.gameObject.SetActive(false);
        }

        _targetObject = null;
        P3SoundPlayer.Instance.StopTutorialSound();
    }
    
    public void OverSystemMsg()
    {
        // Moves the box to z -1050, far beyond the usual -50 set by Init.
        this.transform.localPosition = new Vector3(0f, 0f, -1050f);
    }
    
    /// <summary>
    /// Sends the callback at most once and then clears the target.
    /// </summary>
    void FinishDialogue()
    {
        if (_targetObject != null)
        {
            _targetObject.SendMessage(_targetFunc, SendMessageOptions.DontRequireReceiver);
        }
        _targetObject = null;
    }
}
