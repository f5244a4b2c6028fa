/*
 * Shows one hero from the Character table in three panels side by side: slot 0 with its base
 * textures, and slots 1 and 2 with textures swapped to their "_01" and "_02" variants. An IMGUI
 * menu or the keyboard steps through heroes, picks an animation clip and changes playback speed.
 * Update watches iJobIndex and calls UpdateHero only when it differs from _iCurrJobIndex, so every
 * index change path just edits iJobIndex. UpdateHero rebuilds the hero objects and then calls
 * UpdateFaceIcon, which fills the three info labels, icons and propensity sprites from the table
 * rows sharing the same atlas. UpdateAni restarts the selected clip on all three slots whenever it
 * is not playing.
 */
using UnityEngine;

using SmoothMoves;


public class TestHeroSwapTextureMgr : MonoBehaviour
{
    /// <summary>
    /// These arrays are indexed by slot. OnGUI addresses slots 0, 1 and 2 directly, and the loops
    /// walk them by the length of aGoHero or aHeroIconMgrs, so every array must keep at least that
    /// many entries.
    /// </summary>
    public GameObject[] aGoPanel = new GameObject[3];
    public GameObject[] aGoSprite = new GameObject[3];
    public UILabel[] aLabelName = new UILabel[3];

    public UIHeroIconMgr[] aHeroIconMgrs = new UIHeroIconMgr[3];
    public UISprite[] aHeroPropensity = new UISprite[3];

    public GameObject[] aGoHero = new GameObject[3];

    /// <summary>
    /// Filled from the spawned hero objects in UpdateHero and set to null when they are destroyed;
    /// UpdateAni and OnGUI skip null entries.
    /// </summary>
    public BoneAnimation[] aBA = new BoneAnimation[3];

    /// <summary>
    /// This is the requested Character table row; Update compares it with _iCurrJobIndex and
    /// rebuilds the heroes when they differ.
    /// </summary>
    public int iJobIndex = 1;


    /// <summary>
    /// Starts at 0, so with the default iJobIndex of 1 the first UpdateHero treats it as a change.
    /// </summary>
    private int _iCurrJobIndex;
    /// <summary>
    /// _strAtlasName and _iTailName are copied from the row's resource_name and tail_name.
    /// UpdateFaceIcon matches rows on the atlas name, and the info button shows both.
    /// </summary>
    private string _strAtlasName;
    private int _iMaxJobIndex;
    private int _iTailName;

    /// <summary>
    /// This clip plays on all three slots; OnGUI replaces it with the name of a clicked clip
    /// button.
    /// </summary>
    private string _strAniName = "idle_01";


    private P3Character _character;


    private bool _bShowGUIMenu;


    private bool _bWindowsMode;
    /// <summary>
    /// This is the reference layout size; OnGUI divides the screen size by these values to build
    /// its scale matrix.
    /// </summary>
    private float fDefaultScreenWidth = 480;
    private float fDefaultScreenHeight = 854;
    private Vector3 vGUIScale = new Vector3(480, 854, 1);
    public float hSbarValue;
    private bool bInfoActive = true;


    void Start()
    {
        // With _bWindowsMode, tables are loaded from a bundle, passing this object and the name
        // FinishedTableLoad, and the panels are moved to x -600, 0 and 680. Otherwise
        // FinishedTableLoad runs at once.
        if (_bWindowsMode)
        {
            P3TableMgr.Instance.InitTablesFromBundle(gameObject, "FinishedTableLoad");

            aGoPanel[0].transform.localPosition = new Vector3(-600f, -450f, 0f);
            aGoPanel[1].transform.localPosition = new Vector3(0f, -450f, 0f);
            aGoPanel[2].transform.localPosition = new Vector3(680f, -450f, 0f);
        }
        else
            FinishedTableLoad();
    }

    void FinishedTableLoad()
    {
        // The row count bounds every index wrap in Update and OnGUI.
        _iMaxJobIndex = P3TableMgr.Instance.GetCount(eTableType.Character);

        UpdateHero();
        // The menu stays hidden until this point because OnGUI reads _character, which UpdateHero
        // has just created.
        _bShowGUIMenu = true;

        PanelBorderMgr.Instance.LoadingComplete();
    }

    void Update()
    {
        // '-' moves forward and '=' moves back. Reaching _iMaxJobIndex wraps to 1, and reaching 0
        // wraps to _iMaxJobIndex; e.g. with 40 rows, 39 then '-' gives 1.
        if (Input.GetKeyUp("-") || Input.GetKeyUp("_"))
        {
            iJobIndex++;

            if (iJobIndex >= _iMaxJobIndex)
                iJobIndex = 1;
        }
        if (Input.GetKeyUp("=") || Input.GetKeyUp("+"))
        {
            iJobIndex--;

            if (iJobIndex <= 0)
                iJobIndex = _iMaxJobIndex;
        }

        // Every index change only edits iJobIndex; the rebuild happens here, at most once per
        // frame.
        if (_iCurrJobIndex != iJobIndex)
            UpdateHero();

        UpdateAni();
    }

    void OnDestroy()
    {
    }

    void OnGUI()
    {
        if (_bShowGUIMenu == false)
            return;

        // Scales the 480x854 layout to the screen. On a 1080x1920 screen the scale is 2.25 by
        // about 2.25, so a 100-wide button draws about 225 pixels wide.
        vGUIScale.x = Screen.width / fDefaultScreenWidth;
        vGUIScale.y = Screen.height / fDefaultScreenHeight;
        vGUIScale.z = 1f;
        // The previous matrix is restored at the end of OnGUI, so GUI drawn elsewhere is not
        // scaled by this one.
        Matrix4x4 matGUI_original = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, vGUIScale);


        // Toggles the info widgets of all three slots together; the hero models stay visible.
        if (GUI.Button(new Rect(5, 10, 100, 30), "On/Off Info"))
        {
            bInfoActive = !bInfoActive;
            aGoSprite[0].SetActive(bInfoActive);
            aGoSprite[1].SetActive(bInfoActive);
            aGoSprite[2].SetActive(bInfoActive);

            aLabelName[0].enabled = bInfoActive;
            aLabelName[1].enabled = bInfoActive;
            aLabelName[2].enabled = bInfoActive;

            aHeroIconMgrs[0].gameObject.SetActive(bInfoActive);
            aHeroIconMgrs[1].gameObject.SetActive(bInfoActive);
            aHeroIconMgrs[2].gameObject.SetActive(bInfoActive);

            aHeroPropensity[0].enabled = bInfoActive;
            aHeroPropensity[1].enabled = bInfoActive;
            aHeroPropensity[2].enabled = bInfoActive;
        }
        if (GUI.Button(new Rect(105, 10, 100, 30), "ScreenShot"))
        {
            // The file name joins the current row, the hero name and a timestamp with underscores
            // and adds '.png'.
            string s = System.DateTime.Now.ToString("MMddyyyyHmmss");
            string ss = string.Format("{0}_{1}_{2}.png", _iCurrJobIndex, _character.tiCharacter.NSL_name(), s);
            zzTransparencyCapture.captureScreenshot(ss);
        }
        if (GUI.Button(new Rect(205, 10, 100, 30), "Ani Slow"))
        {
            // Playback speed changes in steps of 0.1 and is clamped to 0.1 to 2.5, so these
            // buttons never pause time.
            Time.timeScale = Mathf.Clamp(Time.timeScale - 0.1f, 0.1f, 2.5f);
        }
        if (GUI.Button(new Rect(305, 10, 100, 30), "Ani fast"))
        {
            Time.timeScale = Mathf.Clamp(Time.timeScale + 0.1f, 0.1f, 2.5f);
        }

        // This button shows the row, hero name, atlas name and tail number; clicking it has no
        // effect.
        if (GUI.Button(new Rect(5, 50, 300, 30), string.Format("{0} : {1} : {2}({3})", _iCurrJobIndex, _character.tiCharacter.NSL_name(), _strAtlasName, _iTailName)))
        {

        }


        if (GUI.Button(new Rect(5, 80, 100, 30), "HeroIndex +1"))
        {
            iJobIndex++;
            if (iJobIndex >= _iMaxJobIndex)
                iJobIndex = 1;
        }
        if (GUI.Button(new Rect(105, 80, 100, 30), "HeroIndex -1"))
        {
            iJobIndex--;
            if (iJobIndex <= 0)
                iJobIndex = _iMaxJobIndex;
        }
        // +10 wraps past the end by subtracting the row count: with 50 rows, 45 becomes 55 and
        // then 5.
        if (GUI.Button(new Rect(5, 110, 100, 30), "HeroIndex +10"))
        {
            iJobIndex += 10;
            if (iJobIndex > _iMaxJobIndex)
                iJobIndex -= _iMaxJobIndex;

            if (iJobIndex <= 0)
                iJobIndex = 1;
        }
        // -10 wraps below 1 by adding the row count: with 50 rows, 3 becomes -7 and then 43. A
        // result at or above the count is set to the count.
        if (GUI.Button(new Rect(105, 110, 100, 30), "HeroIndex -10"))
        {
            iJobIndex -= 10;
            if (iJobIndex <= 0)
                iJobIndex += _iMaxJobIndex;

            if (iJobIndex >= _iMaxJobIndex)
                iJobIndex = _iMaxJobIndex;
        }
        if (GUI.Button(new Rect(205, 80, 100, 60), "random"))
        {
            iJobIndex = Util.GetRandom(1, _iMaxJobIndex);
        }


        float fTopY = 150;
        int iIndex = 0;
        // Clip buttons come from slot 0's animation only, two per row. Button n sits in column n %
        // 2 and row n / 2, so the fourth clip (n = 3) lands at x 105, y 180. The selected clip
        // gets a '(***) ' prefix.
        BoneAnimation ba = aBA[0];
        if (ba != null)
        {
            foreach (AnimationClipSM_Lite a in ba.mAnimationClips)
            {
                string s = (_strAniName == a.animationName) ? "(***) " : string.Empty;

                if (GUI.Button(new Rect(5 + 100 * (iIndex % 2), fTopY + ((iIndex / 2) * 30), 100, 30), s + a.animationName))
                    _strAniName = a.animationName;

                iIndex++;
            }
        }







        GUI.matrix = matGUI_original;
    }

    void UpdateAni()
    {
        foreach (BoneAnimation ba2 in aBA)
        {
            if (ba2 != null)
            {
                // Play is called only when the clip isn't already playing, so a finished clip is
                // restarted without interrupting a running one.
                if (ba2.IsPlaying(_strAniName) == false)
                    ba2.Play(_strAniName);
            }
        }
    }

    void UpdateHero()
    {
        // On a row change, every spawned hero is destroyed and its references cleared, so the loop
        // below respawns all three for the new row.
        if (_iCurrJobIndex != iJobIndex)
        {
            for (int i = 0; i < aGoHero.Length; i++)
            {
                if (aGoHero[i] != null)
                {
                    Destroy(aGoHero[i]);

                    aBA[i] = null;
                    aGoHero[i] = null;
                }
            }

            _iCurrJobIndex = iJobIndex;
            _strAtlasName = null;
        }

        // A fresh P3Character is built on each call, and its atlas name and tail number are cached
        // for OnGUI and UpdateFaceIcon.
        _character = new P3Character();
        _character.SetNewInfo(_iCurrJobIndex, false, false);
        _strAtlasName = _character.tiCharacter.resource_name;
        _iTailName = _character.tiCharacter.tail_name;




        for (int i = 0; i < aGoHero.Length; i++)
        {
            if (aGoHero[i] == null)
            {
                // Each empty slot gets a new character object under its panel, with updateColors
                // set on its BoneAnimation.
                aGoHero[i] = Util.AddCharacterObject(_character, aGoPanel[i].transform, true);
                aBA[i] = aGoHero[i].GetComponent<BoneAnimation>();
                aBA[i].updateColors = true;
            }
        }





        // Slot 0 keeps an empty suffix and gets no swap; slots 1 and 2 use '_01' and '_02'. Each
        // slot's textures are restored first so earlier swaps don't stack. Then each texture name
        // s whose s + suffix also exists in the atlas named _strAtlasName is swapped to that
        // variant, e.g. 'head' to 'head_01' in slot 1.
        TextureAtlas ta = null;
        string strName = string.Empty;
        for (int i = 0; i < aGoHero.Length; i++)
        {
            BoneAnimation ba2 = aBA[i];
            switch (i)
            {
                case 0:
                    break;
                case 1:
                    strName = "_01";
                    break;
                case 2:
                    strName = "_02";
                    break;
            }
            foreach (TextureAtlas ta2 in ba2.textureAtlases)
            {
                if (ta2 == null)
                    continue;

                if (ta2.name == _strAtlasName)
                {
                    ta = ta2;
                    break;
                }
            }
            ba2.RestoreTextures();

            if (ta != null)
            {
                if (i != 0)
                {
                    foreach (string s in ta.textureNames)
                    {
                        string sTexName = s + strName;
                        if (ta.textureNames.Contains(sTexName))
                            ba2.SwapTexture(ta.name, s, ta.name, sTexName);
                    }
                }


            }
        }


        // Refreshes the info widgets once the new hero's atlas name is known.
        UpdateFaceIcon();
    }

    void UpdateFaceIcon()
    {
        if (_character == null)
            return;

        // Slot i receives the index of the row that shares this atlas and has tail_name i. A
        // tail_name outside 0 to 2 on such a row would make the array write throw.
        int[] aHeroIndex = new int[3];

        int iIconTypeIndex = 0;

        int iHeroIndexMax = P3TableMgr.Instance.GetCount(eTableType.Character);
        P3TICharacter ti = null;
        for (int i = 1; i <= iHeroIndexMax; i++)
        {
            ti = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
            if (ti.resource_name == _strAtlasName)
                aHeroIndex[ti.tail_name] = ti.index;
        }

        // Missing variants fall back to the base row. For example, rows 12 (tail 0) and 13 (tail
        // 1) with no tail 2 give [12, 13, 12].
        if (aHeroIndex[1] == 0) aHeroIndex[1] = aHeroIndex[0];
        if (aHeroIndex[2] == 0) aHeroIndex[2] = aHeroIndex[0];
        
        for (int i = 0; i < aHeroIconMgrs.Length; i++)
        {
            if (aHeroIndex[i] == 0)
                iIconTypeIndex = aHeroIndex[0];
            else
                iIconTypeIndex = aHeroIndex[i];




            // The label lists the row index and name, then for each default skill: its type, skill
            // name, clip name as 'skill_' plus two digits (3 becomes 'skill_03') and range type.
            // When the skill lookup returns null, it shows 'null' or '0' instead.
            ti = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, iIconTypeIndex);
            P3TISkill tiSkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, ti.default_skill_type);
            P3TISkill tiSkill2 = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, ti.default_skill_type2);
            aLabelName[i].text = string.Format("{0} : {1}\n{2} : {3} : {4} : {5}\n{6} : {7} : {8} : {9}"
                , ti.index
                , ti.NSL_name()
                , ti.default_skill_type, (tiSkill != null ? tiSkill.NSL_name() : "null")
                    , tiSkill != null ? string.Format("skill_{0:D02}", ti.default_skill_ani) : "0"
                    , tiSkill != null ? ti.default_skill_range_type : 0
                , ti.default_skill_type2, (tiSkill2 != null ? tiSkill2.NSL_name() : "null")
                    , tiSkill2 != null ? string.Format("skill_{0:D02}", ti.default_skill2_ani) : "0"
                    , tiSkill2 != null ? ti.default_skill2_range_type : 0
                );


            // A separate P3Character per slot feeds the icon manager, built from that slot's own
            // variant row.
            P3Character character = new P3Character();
            character.SetNewInfo(aHeroIndex[i], false, false);
            aHeroIconMgrs[i].Init(character, false, null, null, false, false, true, true, false);





            // The propensity icon comes from the same row used for the label.
            aHeroPropensity[i].spriteName = P3String.GetHeroPropensityIconFileName(ti.propensity_type, true);
        }
    }
}
