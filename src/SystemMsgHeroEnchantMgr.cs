/*
 * Plays the result of a hero enchant attempt. Init adds the hero's animated object, shows the
 * stone icon for the given grade and hides the close button. Start runs a two-second iTween value
 * from 0 to 1 after a 0.3 second delay, ignoring time scale. Its named callbacks start the success
 * or failure particles, fade the stone, and finally play the outcome animation, set the message
 * and show the close button. OnDisable hands the hero object back to P3AniObjectMgr.
 */
using UnityEngine;

public class SystemMsgHeroEnchantMgr : MonoBehaviour
{
    //---------------------------------------------------------------------------------------------
    public ParticleSystem   psEnchant_Success;
    public ParticleSystem   psEnchant_Fail;
    public GameObject       goSourceHeroPosition;

    public UILabel          labelMessage;
    public GameObject       goButtonClose;

    public SmoothMoves.BoneAnimation baHeroSource;

    public UISprite         spriteHeroEnchantStone;
    
    private bool            _bSucc;
    private P3Character     _sourceCharacter;
    private int             _iHeroEnchantStoneGrade;
    //---------------------------------------------------------------------------------------------

    private void Awake()
    {
        // Both effects are stopped so that only OnValueStart plays one.
        psEnchant_Success.playOnAwake = false;
        psEnchant_Success.Stop();
        psEnchant_Fail.playOnAwake = false;
        psEnchant_Fail.Stop();
    }

    void Start()
    {
        // Callbacks are found by name on this object, so renaming them breaks the sequence. _bSucc
        // must be set by Init before the delay ends.
        iTween.ValueTo(this.gameObject, iTween.Hash("from", 0, "to", 1.0f, "time", 2.0f, "delay", 0.3f, "ignoretimescale", true,
                                                    "onstart", "OnValueStart", "onstarttarget", this.gameObject,
                                                    "onupdate", "OnValueUpdate", "onupdatetarget", this.gameObject,
                                                    "oncomplete", "AniComplete", "oncompletetarget", this.gameObject));
    }

    void OnDisable()
    {
        if (baHeroSource != null)
        {
            baHeroSource.gameObject.transform.localScale = Vector3.one;
            if (P3AniObjectMgr.Exists && SmoothMoves.AnimationManager.Exists)
            {
                // The hero object goes back to P3AniObjectMgr only while both managers exist;
                // nulling the field afterwards prevents a second return.
                P3AniObjectMgr.Instance.SetAniObject(_sourceCharacter, baHeroSource.gameObject);
            }
            baHeroSource = null;
        }
    }

    public void Init(bool bSucc, P3Character sourceCharacter, int iHeroEnchantStoneGrade, GameObject targetObject, string targetFuncClose)
    {
        _bSucc = bSucc;
        _sourceCharacter = sourceCharacter;
        _iHeroEnchantStoneGrade = iHeroEnchantStoneGrade;

        baHeroSource = Util.AddCharacterObject(_sourceCharacter, goSourceHeroPosition.transform, false, null, true).GetComponent<SmoothMoves.BoneAnimation>();
        baHeroSource.Play("idle_01");
        baHeroSource.transform.localPosition = Vector3.zero;

        spriteHeroEnchantStone.spriteName = P3String.GetItemIconFileName(Util.GetItemIndexByHeroEnchantStoneGrade(_iHeroEnchantStoneGrade));

        labelMessage.text = string.Empty;

        if (goButtonClose != null)
            goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);

        // The close button stays hidden until AniComplete shows it.
        goButtonClose.SetActive(false);
    }

    void OnValueStart()
    {
        if (_bSucc == true)
            psEnchant_Success.Play(true);
        else
            psEnchant_Fail.Play(true);
    }

    void OnValueUpdate(float fValue)
    {
        // Alpha is 1 - fValue, so at fValue 0.25 the stone is 75% opaque, and it vanishes at 1.
        spriteHeroEnchantStone.color = new Color(1.0f, 1.0f, 1.0f, 1.0f - fValue);
    }

    void AniComplete()
    {
        if (_bSucc == true)
        {
            baHeroSource.Play("idle_04");
            labelMessage.text = string.Format(Util.NSL("{0} 되었습니다."), Util.JOSA(P3String.GetCharacterName(_sourceCharacter), "이", true));
        }
        else
        {
            baHeroSource.Play("idle_03");
            labelMessage.text = Util.NSL("강화에 실패했습니다.");
        }
        
        goButtonClose.SetActive(true);
    }
}
