/*
 * Shows a single Monster table row as a spawned prefab, with an IMGUI menu for stepping through
 * rows, choosing an animation clip and returning to the main scene. Update compares
 * iMonsterTypeIndex with _iCurrMonsterTypeIndex and calls UpdateMonster when they differ.
 * UpdateMonster respawns the prefab, writes the name and skill list to labelName, and loads the
 * face texture through UpdateFaceIcon. UpdateAni restarts the selected clip whenever it is not
 * playing.
 */
using UnityEngine;

using SmoothMoves;

public class TestMonsterSwapTextureMgr : MonoBehaviour
{
    public UILabel labelName;
    public UITexture textureFace;
    public GameObject goPanel;
    public GameObject goMonster;
    public BoneAnimation baMonster;
    /// <summary>
    /// This is the requested Monster table row; the GUI buttons only edit this value, and Update
    /// applies it.
    /// </summary>
    public int iMonsterTypeIndex = 1;


    /// <summary>
    /// Starts at 0, so the first UpdateMonster call from Start sees a change from the default of 1.
    /// </summary>
    private int _iCurrMonsterTypeIndex;
    private P3TIMonster _tiMonster;
    private string _strAtlasName;
    private int _iMaxMonsterTypeIndex;
    private int _iTailName;

    private string _strAniName = "idle_01";



    private bool _bShowGUIMenu;




    private float fDefaultScreenWidth = 480;
    private float fDefaultScreenHeight = 854;
    private Vector3 vGUIScale = new Vector3(480, 854, 1);

    void Start()
    {
        // The row count bounds the index wrapping in OnGUI.
        _iMaxMonsterTypeIndex = P3TableMgr.Instance.GetCount(eTableType.Monster);

        UpdateMonster();
        // The menu is enabled only after UpdateMonster has set _tiMonster, which OnGUI reads.
        _bShowGUIMenu = true;

        PanelBorderMgr.Instance.LoadingComplete();
    }

    void Update()
    {
        if (_iCurrMonsterTypeIndex != iMonsterTypeIndex)
            UpdateMonster();

        UpdateAni();
    }

    void OnDestroy()
    {
        // Drops the face texture reference when this component is destroyed.
        if (textureFace.mainTexture != null)
            textureFace.mainTexture = null;
    }

    void OnGUI()
    {
        if (_bShowGUIMenu == false)
            return;

        // The screen size divided by the 480x854 reference size becomes the GUI matrix scale, and
        // the original matrix is restored at the end.
        vGUIScale.x = Screen.width / fDefaultScreenWidth;
        vGUIScale.y = Screen.height / fDefaultScreenHeight;
        vGUIScale.z = 1f;
        Matrix4x4 matGUI_original = GUI.matrix;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, vGUIScale);




        // Hides the menu before asking PanelBorderMgr to change scene, so no further buttons are
        // drawn.
        if (GUI.Button(new Rect(205, 10, 100, 30), "Close"))
        {
            _bShowGUIMenu = false;
            PanelBorderMgr.Instance.ChangeScene("MainScene_New", false);
        }


        // This button shows the row, monster name and the spawned object's name; clicking it does
        // nothing.
        if (GUI.Button(new Rect(5, 50, 300, 30), string.Format("{0} : {1} : {2}", _iCurrMonsterTypeIndex, _tiMonster.NSL_name(), _strAtlasName, _iTailName)))
        {

        }


        if (GUI.Button(new Rect(5, 80, 100, 30), "MobIndex +1"))
        {
            iMonsterTypeIndex++;
            if (iMonsterTypeIndex >= _iMaxMonsterTypeIndex)
                iMonsterTypeIndex = 1;
        }
        if (GUI.Button(new Rect(105, 80, 100, 30), "MobIndex -1"))
        {
            iMonsterTypeIndex--;
            if (iMonsterTypeIndex <= 0)
                iMonsterTypeIndex = _iMaxMonsterTypeIndex;
        }

        // +10 and -10 wrap by the row count: with 120 rows, 115 + 10 gives 5 and 4 - 10 gives 114.
        if (GUI.Button(new Rect(5, 110, 100, 30), "MobIndex +10"))
        {
            iMonsterTypeIndex += 10;
            if (iMonsterTypeIndex > _iMaxMonsterTypeIndex)
                iMonsterTypeIndex -= _iMaxMonsterTypeIndex;

            if (iMonsterTypeIndex <= 0)
                iMonsterTypeIndex = 1;
        }
        if (GUI.Button(new Rect(105, 110, 100, 30), "MobIndex -10"))
        {
            iMonsterTypeIndex -= 10;
            if (iMonsterTypeIndex <= 0)
                iMonsterTypeIndex += _iMaxMonsterTypeIndex;

            if (iMonsterTypeIndex >= _iMaxMonsterTypeIndex)
                iMonsterTypeIndex = _iMaxMonsterTypeIndex;
        }
        if (GUI.Button(new Rect(205, 80, 100, 60), "random"))
        {
            iMonsterTypeIndex = Util.GetRandom(1, _iMaxMonsterTypeIndex);
        }





        float fTopY = 150;
        int iIndex = 0;
        BoneAnimation ba = baMonster;
        if (ba != null)
        {
            // Clip buttons form one column, 30 units apart starting at y 150; the selected one
            // gets the '(***) ' prefix.
            foreach (AnimationClipSM_Lite a in ba.mAnimationClips)
            {
                string s = (_strAniName == a.animationName) ? "(***) " : string.Empty;

                if (GUI.Button(new Rect(5, fTopY + (iIndex) * 30, 160, 30), s + a.animationName))
                    _strAniName = a.animationName;

                iIndex++;
            }
        }



        GUI.matrix = matGUI_original;
    }

    void UpdateAni()
    {
        BoneAnimation ba = baMonster;
        if (ba != null)
        {
            // Only a clip whose index is above zero is played; otherwise the animation is stopped.
            if (ba.IsPlaying(_strAniName) == false)
            {
                if (ba.GetAnimationClipIndex(_strAniName) > 0)
                    ba.Play(_strAniName);
                else
                    ba.Stop();
            }
        }
    }


    void UpdateMonster()
    {
        // A row change destroys the old prefab and clears its references, so the block below
        // spawns a new one.
        if (_iCurrMonsterTypeIndex != iMonsterTypeIndex)
        {
            if (goMonster != null)
            {
                Destroy(goMonster);

                baMonster = null;
                goMonster = null;
            }

            _iCurrMonsterTypeIndex = iMonsterTypeIndex;
            _strAtlasName = null;
        }

        // The monster's table row is fetched on every call, and the label and face icon are built
        // from it.
        _tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, _iCurrMonsterTypeIndex);
        _strAtlasName = string.Empty;
        _iTailName = 0;

        if (goMonster == null)
        {
            // The prefab comes from Util.CreateMonsterPrefabs under goPanel at the origin with
            // unit scale, and its BoneAnimation is the one UpdateAni drives.
            goMonster = Util.CreateMonsterPrefabs(goPanel.transform, Vector3.zero, Vector3.one, _iCurrMonsterTypeIndex);
            baMonster = goMonster.GetComponent<BoneAnimation>();
            baMonster.updateColors = true;
        }

        // _strAtlasName here holds the spawned object's name, which the info button displays.
        _strAtlasName = goMonster.name;




        // The label text is the monster name followed by one line per nonzero skill index, tagged
        // S<skill>G<grade>. For example, skill1_index_grade2 = 40 adds 'S1G2:' plus the name of
        // Skill row 40.
        string s = _tiMonster.NSL_name();
        if (_tiMonster.skill1_index_grade1 > 0)
            s += string.Format("\nS1G1:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill1_index_grade1)).NSL_name());
        if (_tiMonster.skill1_index_grade2 > 0)
            s += string.Format("\nS1G2:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill1_index_grade2)).NSL_name());
        if (_tiMonster.skill1_index_grade3 > 0)
            s += string.Format("\nS1G3:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill1_index_grade3)).NSL_name());
        if (_tiMonster.skill1_index_grade4 > 0)
            s += string.Format("\nS1G4:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill1_index_grade4)).NSL_name());
        if (_tiMonster.skill1_index_grade5 > 0)
            s += string.Format("\nS1G5:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill1_index_grade5)).NSL_name());


        if (_tiMonster.skill2_index_grade1 > 0)
            s += string.Format("\nS2G1:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill2_index_grade1)).NSL_name());
        if (_tiMonster.skill2_index_grade2 > 0)
            s += string.Format("\nS2G2:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill2_index_grade2)).NSL_name());
        if (_tiMonster.skill2_index_grade3 > 0)
            s += string.Format("\nS2G3:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill2_index_grade3)).NSL_name());
        if (_tiMonster.skill2_index_grade4 > 0)
            s += string.Format("\nS2G4:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill2_index_grade4)).NSL_name());
        if (_tiMonster.skill2_index_grade5 > 0)
            s += string.Format("\nS2G5:{0}", ((P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, _tiMonster.skill2_index_grade5)).NSL_name());


        labelName.text = s;









        UpdateFaceIcon();
    }
    /// <summary>
    /// Clears the previous face texture, then assigns whatever Util.AddMobFaceIcon returns for the
    /// current row.
    /// </summary>
    void UpdateFaceIcon()
    {
        if (_tiMonster == null)
            return;

        if (textureFace.mainTexture != null)
            textureFace.mainTexture = null;

        textureFace.mainTexture = Util.AddMobFaceIcon(_iCurrMonsterTypeIndex);
    }
}
