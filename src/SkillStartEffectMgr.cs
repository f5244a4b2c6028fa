/*
 * Plays a one-time skill-start effect, stepped by a countdown in Update. Step 0 plays the particle
 * systems. After fSkillIconDelay, step 1 shows the skill-icon animation with its texture swapped
 * for the weapon type. When bAutoDestroy is set, step 2 destroys the object once the animation's
 * length has passed. Awake stops the particles and hides the icon. Setting bReStart plays the
 * sequence again from the particles.
 */
using SmoothMoves;
using UnityEngine;

// 스킬 사용 시 한번 한정은 이펙트 표시를 제어하는 클래스
public class SkillStartEffectMgr : MonoBehaviour
{
    #region public 멤버 변수
    public float fSkillIconDelay = 0.4f;
    public eWeaponType weaponType;
    public BoneAnimation baSkillIcon;
    public ParticleSystem[] aParticleRoot;
    public bool bReStart;
    public bool bAutoDestroy = true;
    #endregion

    #region private 멤버 변수
    private int _iStep; // 0: ShowEffect // 1: ShowSkillIcon // 2: DestroySelf
    /// <summary>
    /// Because this starts at 0, the first Update pushes it below zero and runs step 0 at once.
    /// </summary>
    private float _fLeftTime = 0f;
    #endregion

    void Awake()
    {
        foreach (ParticleSystem particle in aParticleRoot)
            particle.Stop();

        if (baSkillIcon != null)
        {
            baSkillIcon.playAutomatically = true;
            baSkillIcon.gameObject.SetActive(false);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (bReStart)
        {
            bReStart = false;
            ShowEffect();
        }

        // The timer only runs while it is non-negative. A step that sets no new time leaves it
        // negative and so ends the sequence.
        if (_fLeftTime >= 0f)
        {
            _fLeftTime -= Time.deltaTime;

            if (_fLeftTime <= 0f)
            {
                // 상황에 맞게 로직 수행
                if (_iStep == 0)
                    ShowEffect();
                else if (_iStep == 1)
                    ShowSkillIcon();
                else if (_iStep == 2)
                    DestroySelf();
            }
        }
    }

    void ShowEffect()
    {
        foreach (ParticleSystem particle in aParticleRoot)
            particle.Play();

        _iStep = 1;
        _fLeftTime = fSkillIconDelay;
    }

    void ShowSkillIcon()
    {
        // With no icon and bAutoDestroy set, the step jumps to 2 with zero time, so DestroySelf
        // runs on the next frame.
        if (baSkillIcon == null)
        {
            if (bAutoDestroy)
            {
                _iStep++;
                _fLeftTime = 0f;
            }
            return;
        }

        string animation_name = "skill_icon";
        string replace_target = "icon-gun";
        string replace_to = null;
        // The "icon-gun" texture in the "fx" atlas is replaced by the icon for the weapon type.
        // Unique and any unlisted type fall back to the hand icon.
        switch (weaponType)
        {
            case eWeaponType._None:     replace_to = "icon-hand"; break;
            case eWeaponType.Gun:       replace_to = "icon-gun"; break;
            case eWeaponType.Bow:       replace_to = "icon-bow"; break;
            case eWeaponType.Sword:     replace_to = "icon-sword"; break;
            case eWeaponType.Book:      replace_to = "icon-book"; break;
            case eWeaponType.Staff:     replace_to = "icon-staff"; break;
            case eWeaponType.Throw:     replace_to = "icon-spear"; break;
            case eWeaponType.Cannon:    replace_to = "icon-canon"; break;
            case eWeaponType.Music:     replace_to = "icon-music"; break;
            case eWeaponType.Unique:
            default:
                replace_to = "icon-hand";
                break;
        }

        baSkillIcon.gameObject.SetActive(true);
        // Stopping and restoring textures first means a restart swaps from the default texture
        // again.
        baSkillIcon.Stop();
        baSkillIcon.RestoreTextures();
        baSkillIcon.SwapTexture("fx", replace_target, "fx", replace_to);
        // The animation plays once, and its length becomes the wait before step 2.
        baSkillIcon[animation_name].wrapMode = WrapMode.Once;
        baSkillIcon.Play(animation_name);

        if (bAutoDestroy)
        {
            _iStep++;
            _fLeftTime =  baSkillIcon[animation_name].length;
        }
    }

    void DestroySelf()
    {
        if (baSkillIcon != null)
            baSkillIcon.Stop();

        Destroy(gameObject);
    }
}
