/*
 * Loads animation trigger data into nested dictionaries on a lazily created singleton, then
 * replays it when bone animations fire trigger events. Three comma-separated text assets are
 * parsed: attack position offsets, frame-keyed function timing states, and callee entries keyed by
 * character, animation, bone and frame. They come from Resources in the editor and from the
 * trigger asset bundle otherwise. The static ProcessTrigger looks up the entries for an event's
 * character, animation, bone and frame and acts on each one: it spawns effects, invokes
 * TriggerFunctionList methods by reflection, sets a skill background color, or plays a sound after
 * miss, resist and immunity filtering. Editor-side methods add or delete entries and write the
 * dictionaries back in the column layouts the loaders read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Reflection;
using UnityEngine;
using SmoothMoves;

#region < Class CalleeType > 생성된 콜백정보의 Type
// 생성된 콜백정보의 Type
public enum CalleeType
{
    /// <summary>
    /// Member names are the exact tokens in the fifth column of the trigger data file. They are
    /// read with Enum.Parse and written back with ToString, so renaming or reordering a member
    /// changes how existing files load.
    /// </summary>
    Effect = 0,
    Func,
    Skill_bg_color,
    Sound,
}
#endregion

#region < Class AnimTriggerMgr > 새로운 콜백함수 class
// 새로운 콜백함수 class
public class AnimTriggerMgr
{
    #region < char: AnimTriggerMgr Member Variable > 자신의 변수들 목록.

    // 플레이어캐릭터와 몬스터혼용시. 몬스터의 파일 경로가 다르므로.
    private const string filePath = "Assets/Resources/AnimTriggerData/AnimTriggerData.txt";
    /// <summary>
    /// SaveData_Auto writes to this path, and SaveData writes to filePath. Both are relative paths,
    /// so StreamWriter resolves them against the process working directory.
    /// </summary>
    private const string filePathNew = "Assets/Resources/AnimTriggerData/AnimTriggerData_new.txt";
    /// <summary>
    /// SaveAttackPosData writes here, and strfilePathPosition exposes it. The loaders read the same
    /// data as the asset named "AttackPostion", spelled exactly as the file name.
    /// </summary>
    private const string filePathPosition = "Assets/Resources/AnimTriggerData/AttackPostion.txt";
    /// <summary>
    /// SaveNewTriggerData writes here. LoadNewTriggerData and its bundle variant read it back as
    /// the "NewTriggerFunction" asset.
    /// </summary>
    private const string filePathTrigger = "Assets/Resources/AnimTriggerData/NewTriggerFunction.txt";
    /// <summary>
    /// The Instance getter fills this on first access, and Release nulls it. The next access then
    /// builds an object with empty dictionaries and _bDataLoaded false, so LoadData will run again.
    /// </summary>
    private static AnimTriggerMgr instance = null;

    /// <summary>
    /// SetLastAttackerInfo writes these. Because they are static, they survive Release and are
    /// shared by every AnimTriggerMgr object.
    /// </summary>
    private static bool bLastAttackIsSkill = false;
    private static bool bIsUseWeaponTypeForHitEffect = false;
    private static int iLastAttackerWeaponTypeForHitEffect = 0;
    private static int iLastAttackerElementTypeForHitEffect = 0;
    private static int iLastSkillIndex = 0;
    private static P3TISkill tiLastSkill = null;
    private static Transform transLastTransformForGlobalSkill = null;

    /// <summary>
    /// bThreadLoadStart is static and is never reset here, so LoadDataUseThread runs at most once
    /// per process even across Release. bThreadLoadComplete is set by the worker thread only after
    /// all three parsers return.
    /// </summary>
    public static bool bThreadLoadStart = false;
    public static bool bThreadLoadComplete = false;

    private static int iiii = 0;

    /// <summary>
    /// ProcessTrigger reuses this shared scratch list. GetCalleeInfo clears and refills it on every
    /// event, so its contents are valid only until the next ProcessTrigger call.
    /// </summary>
    private static List<CalleeInfo> triggerInfos = new List<CalleeInfo>();

    /// <summary>
    /// When these roots and the editor target are null, ProcessTrigger falls back to the global
    /// effect roots held by NewBattleManager.
    /// </summary>
    private GameObject _goTargetForEditor;
    private GameObject _goGlobalEffRoot_Hero;
    private GameObject _goGlobalEffRoot_Mob;
    private GameObject _goGlobalEffRoot_Center;
    /// <summary>
    /// ProcessTrigger uses this element when the animated object has no NewBattleBase on its
    /// grandparent. It also compares this element with sound entries when there is no battle unit.
    /// </summary>
    private eElement _eOwnerElement = eElement._None;
    /// <summary>
    /// ProcessTrigger reads _IsHeroEnemy only when no battle unit is found. True treats the
    /// animated object as the enemy side, and false treats it as the player side.
    /// </summary>
    public bool _IsHeroEnemy = false;
    public bool _IsPVPEnemy = false;
    /// <summary>
    /// These are editor preview hooks. ProcessTrigger reassigns skillfadeforeditor on each
    /// background-color event without a battle unit, and it compares skillaniname_foreditor with
    /// the entry's animation name before fading.
    /// </summary>
    public NewBattleActionManager actionMgrForEditor;
    public SkillFadeForEditor skillfadeforeditor;
    public string skillaniname_foreditor;

    // 분리된 char타입에 따른 처리되야 하는 변수값들.
    public int _CharTypeForEditor = -1;
    protected float AttackPosOffset = 0.0f;
    protected float SpecialAttackPosOffset_Move;
    protected float SpecialAttackPosOffset_Move_Near;
    protected float SpecialAttackPosOffset_Stand;
    protected float SpecialAttackPosOffset_MoveDropKick;
    protected float SpecialAttackPosOffset_MoveDropObject;

    /// <summary>
    /// Holds the color from the latest Skill_bg_color entry handled without a battle unit.
    /// </summary>
    private Color skillbgcolor = Color.black;
    /// <summary>
    /// Set at the start of LoadData, so repeated scene entries skip reloading until Release
    /// replaces the instance.
    /// </summary>
    private bool _bDataLoaded = false;

    // repare 시 읽은 데이타를 스레드로 처리하기 위한 버퍼링
    private ByteReader _brAttackPosData;
    /// <summary>
    /// LoadDataUseThread fills these readers on the calling thread, and Thread_LoadData_impl
    /// consumes them on the worker thread.
    /// </summary>
    private ByteReader _brNewTriggerData;
    private ByteReader _brAnimTriggerData;

    // 텍스트 파일로 부터 로드한 트리거정보(char-animData-animName-boneName-ArrayOfCalleeInfo).
    SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>>> _triggerInfos =
        new SortedDictionary<string, SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>>>();

    // 텍스트 파일로 부터 로드한 닻걸이 위치값(char->aniName).
    Dictionary<string, Dictionary<string, float>> _attackPosInfos =
        new Dictionary<string, Dictionary<string, float>>();

	//new function frame
	public List<string> TriggerEffectlist = new List<string>();

	//New AnimationState
	Dictionary<string, Dictionary<string, Dictionary<int, SaveAnimationState>>> _AnimationStateInfos =
		new Dictionary<string, Dictionary<string, Dictionary<int, SaveAnimationState>>>();
	#endregion

	#region < char: AnimTriggerMgr Member Property/Method > 자신의 Property와 Method 목록.
    /// <summary>
    /// Exposes the attack position save path so callers outside this class can locate the written
    /// file.
    /// </summary>
    public string strfilePathPosition
    {
        get
        {
            return filePathPosition;
        }
    }


    /// <summary>
    /// Creates the manager on first use without loading anything. Call Init or LoadData before
    /// relying on the dictionaries.
    /// </summary>
    public static AnimTriggerMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new AnimTriggerMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// Only forwards to LoadData. Once data has loaded, later calls do nothing.
    /// </summary>
    public void Init()
    {
        bool bIsEditor = Application.isPlaying;
        LoadData();
    }

    /// <summary>
    /// Drops the singleton. The static triggerInfos list, the last-attacker fields and the thread
    /// flags are left as they are.
    /// </summary>
    public static void Release()
    {
        instance = null;
    }

    public GameObject goTargetForEditor
    {
        get { return _goTargetForEditor; }
        set { _goTargetForEditor = value; }
    }

    public Color SkillBgColorForEditor
    {
        get { return skillbgcolor; }
        set { skillbgcolor = value; }
    }

    public eElement eOwnerElement
    {
        get { return _eOwnerElement; }
        set { _eOwnerElement = value; }
    }

    public GameObject goGlobalEffRoot_Hero
    {
        get { return _goGlobalEffRoot_Hero; }
        set { _goGlobalEffRoot_Hero = value; }
    }

    public GameObject goGlobalEffRoot_Mob
    {
        get { return _goGlobalEffRoot_Mob; }
        set { _goGlobalEffRoot_Mob = value; }
    }

    public GameObject goGlobalEffRoot_Center
    {
        get { return _goGlobalEffRoot_Center; }
        set { _goGlobalEffRoot_Center = value; }
    }

    /// <summary>
    /// Empties only the callee tree. Attack offsets and animation states stay, and _bDataLoaded
    /// stays true, so LoadData will not refill the tree afterwards.
    /// </summary>
    public void ClearTriggerInfo()
    {
        _triggerInfos.Clear();
    }

    // 마지막으로 타격을 준 캐릭터의 정보를 static으로 세팅. 이는 타격이펙트 처리에 사용된다.
    public static void SetLastAttackerInfo(int iWeaponType, int iElementType, bool isSkillAttack = false)
    {
        // Passes skill index 0 and no transform, so the skill row lookup is skipped and
        // tiLastSkill becomes null.
        SetLastAttackerInfo(iWeaponType, iElementType, isSkillAttack, 0, null);
    }

    /// <summary>
    /// Records the last hit's weapon type, element, skill flag and transform. The skill row is
    /// fetched from the table only when isSkillAttack is true and iSkillIndex is above 0. For
    /// example, (3, 2, true, 15, t) loads skill row 15, while (3, 2, true, 0, t) sets tiLastSkill
    /// to null.
    /// </summary>
    public static void SetLastAttackerInfo(int iWeaponType, int iElementType, bool isSkillAttack, int iSkillIndex, Transform transForGlobalSkill)
    {
        iLastAttackerWeaponTypeForHitEffect = iWeaponType;
        iLastAttackerElementTypeForHitEffect = iElementType;
        bLastAttackIsSkill = isSkillAttack;
        iLastSkillIndex = iSkillIndex;
        if (bLastAttackIsSkill && iLastSkillIndex > 0)
        {
            tiLastSkill = (P3TISkill)P3TableMgr.Instance.GetData(eTableType.Skill, iSkillIndex);
        }
        else
        {
            tiLastSkill = null;
        }
        transLastTransformForGlobalSkill = transForGlobalSkill;
    }

    /// <summary>
    /// The bundle variant needs P3BundleMgr's trigger bundle to be loaded already. If the asset is
    /// missing, it logs and returns, leaving every offset absent, so GetAttPosOffset returns 0.
    /// </summary>
    private void LoadAttackPosDataForAssetBundle()
    {
        TextAsset attackPosData = (TextAsset)P3BundleMgr.Instance.m_TriggerBundle.Load("AttackPostion", typeof(TextAsset));
        if (attackPosData == null)
        {
            Debug.Log("LoadAttackPosData is null");
            return;
        }

        ByteReader reader = new ByteReader(attackPosData.bytes);
        LoadAttackPosData_impl(reader);
    }


    /// <summary>
    /// The Resources variant returns silently when the asset is missing. After parsing, the asset
    /// is unloaded because the offsets are kept in _attackPosInfos.
    /// </summary>
    private void LoadAttackPosData()
    {
        TextAsset attackPosData = Resources.Load("AnimTriggerData/AttackPostion") as TextAsset;
        if (attackPosData == null)
        {
            return;
        }

        ByteReader reader = new ByteReader(attackPosData.bytes);
        LoadAttackPosData_impl(reader);


        // 이건 테이블 데이타가 아니라 에딧워 데이타이니 언로드 시켜도 상관 없다.
        if (attackPosData != null)
        {
            // Unloading frees the text asset. Nothing later in this class reads the asset again.
            Resources.UnloadAsset(attackPosData);
            attackPosData = null;
        }
    }

    /// <summary>
    /// Each line is parsed as character, animation, offset. For example, "Knight,attack_01,-35.5"
    /// stores -35.5 under _attackPosInfos["Knight"]["attack_01"]. A later line with the same pair
    /// overwrites the earlier value. A line with fewer than three fields throws, which stops the
    /// rest of the file from loading.
    /// </summary>
    private void LoadAttackPosData_impl(ByteReader reader)
    {
        while (reader.canRead)
        {
            string line = reader.ReadLine();
            string[] datas = line.Split(',');

            string charName = datas[0];
            string aniName = datas[1];
            // float.Parse uses the current culture, so the decimal separator in the file must
            // match the culture in effect when the file is loaded.
            float fattackPos = float.Parse(datas[2]);

            AddAttackPosInfo(charName, aniName, fattackPos);
        }
    }

    /// <summary>
    /// Ingame에서 사용하는 함수
    /// </summary>
    public void LoadData()
    {
        // 어차피 게임시작 한번만 수행하는 코드이지만 지금은 Scene을 넘나들 때마다 수행되게 되어 있어 앞뒤로 막는다.
        if (_bDataLoaded)
        {
            return;
        }

        // The flag is set before any parsing. If a parser throws, the data still counts as loaded
        // and later calls do not retry.
        _bDataLoaded = true;
        // The editor reads from Resources and unloads each asset after parsing. Builds read from
        // the trigger asset bundle instead. The parsing code is the same on both paths.
        if (Application.isEditor)
        {
            LoadAttackPosData();
            LoadNewTriggerData();
            LoadAnimTriggerData();
        }
        else
        {
            LoadAttackPosDataForAssetBundle();
            LoadNewTriggerDataForAssetBundle();
            LoadAnimTriggerDataForAssetBundle();
        }
    }

    /// <summary>
    /// The three assets are loaded here on the calling thread, and only the text parsing is moved
    /// to a worker. If any asset is missing, the method returns after setting bThreadLoadStart, so
    /// it never retries and bThreadLoadComplete stays false.
    /// </summary>
    private void LoadDataUseThread()
    {
        if (bThreadLoadStart == true)
            return;

        bThreadLoadStart = true;

        // 미리 파일은 읽어 버리고, 이것때문에 Resources를 스레드에서 하는 것을 피하자. Resources가 아니면 조금더 효과적이니 그걸로 전환하자.
        TextAsset attackPosData = Resources.Load("AnimTriggerData/AttackPostion") as TextAsset;
        // Each missing asset ends the method before the thread starts, so either all three readers
        // are prepared or no parsing happens.
        if (attackPosData == null)
        {
            Debug.LogError("@@@ Thread_LoadData. AttackPostion is null");
            return;
        }
        _brAttackPosData = new ByteReader(attackPosData.bytes);

        TextAsset newTriggerData = Resources.Load("AnimTriggerData/NewTriggerFunction") as TextAsset;
        if (newTriggerData == null)
        {
            Debug.LogError("@@@ Thread_LoadData. NewTriggerFunction is null");
            return;
        }
        _brNewTriggerData = new ByteReader(newTriggerData.bytes);

        TextAsset animTriggerData = Resources.Load("AnimTriggerData/AnimTriggerData") as TextAsset;
        if (animTriggerData == null)
        {
            Debug.LogError("@@@ Thread_LoadData. AttackPostion is null");
            return;
        }
        _brAnimTriggerData = new ByteReader(animTriggerData.bytes);

        // The worker writes into the same dictionaries the lookup methods read. Callers should
        // wait for bThreadLoadComplete before querying.
        System.Threading.Thread threadLoad = new System.Threading.Thread(Thread_LoadData_impl);
        threadLoad.Start();
    }

    /// <summary>
    /// Parses in a fixed order: offsets, then function states, then callee entries. An exception in
    /// one step skips the later steps and leaves bThreadLoadComplete false.
    /// </summary>
    private void Thread_LoadData_impl()
    {
        LoadAttackPosData_impl(_brAttackPosData);
        Debug.Log("AnimTriggerMgr.Thread_LoadData_impl.LoadAttackPosData_impl. complete");

        LoadNewTriggerData_impl(_brNewTriggerData);
        Debug.Log("AnimTriggerMgr.Thread_LoadData_impl.LoadNewTriggerData_impl. complete");

        LoadAnimTriggerData_impl(_brAnimTriggerData);
        Debug.Log("AnimTriggerMgr.Thread_LoadData_impl.LoadAnimTriggerData_impl. complete");

        bThreadLoadComplete = true;
    }
    /// <summary>
    /// Bundle counterpart of LoadAnimTriggerData. A missing asset is logged and leaves the callee
    /// tree empty.
    /// </summary>
    private void LoadAnimTriggerDataForAssetBundle()
    {
        TextAsset animTriggerdata = (TextAsset)P3BundleMgr.Instance.m_TriggerBundle.Load("AnimTriggerData", typeof(TextAsset));
        if (animTriggerdata == null)
        {
            Debug.Log("LoadAnimTriggerData is null");
            return;
        }

        ByteReader reader = new ByteReader(animTriggerdata.bytes);
        LoadAnimTriggerData_impl(reader);
    }


    /// <summary>
    /// Reads the callee data from Resources and unloads the asset after parsing. A missing asset
    /// returns silently.
    /// </summary>
    private void LoadAnimTriggerData()
    {
        TextAsset animTriggerData = Resources.Load("AnimTriggerData/AnimTriggerData") as TextAsset;
        if (animTriggerData == null)
        {
            return;
        }

        ByteReader reader = new ByteReader(animTriggerData.bytes);
        LoadAnimTriggerData_impl(reader);

        // 이건 테이블 데이타가 아니라 에딧워 데이타이니 언로드 시켜도 상관 없다.
        if (animTriggerData != null)
        {
            Resources.UnloadAsset(animTriggerData);
            animTriggerData = null;
        }
    }


    /// <summary>
    /// Columns 0 to 4 are character, animation, bone, frame and the CalleeType name. The columns
    /// from 5 on depend on the type. Every parsed line goes through AddCalleeInfo, so duplicates in
    /// the file are dropped according to its matching rules.
    /// </summary>
    private void LoadAnimTriggerData_impl(ByteReader reader)
    {
        while (reader.canRead)
        {
            string line = reader.ReadLine();
            string[] datas = line.Split(',');

            string charName = datas[0];
            string aniName = datas[1];
            string boneName = datas[2];
            int frame = int.Parse(datas[3]);

            // Enum.Parse is case-sensitive and throws on an unknown name, which aborts the rest of
            // the file.
            CalleeType eType = (CalleeType)System.Enum.Parse(typeof(CalleeType), datas[4]);
            System.Object val = null;
            // Stores the last column used by the effect's render-type branch, so the optional
            // element column can be found right after it.
            int iEndIndex = 0;
            switch (eType)
            {
                case CalleeType.Effect:
                    {
                        EffectInfo info = new EffectInfo();
                        info._effctName = datas[5];
                        info._eRnderType = (EffectRenderType)System.Enum.Parse(typeof(EffectRenderType), datas[6]);
                        // For Bone effects, column 7 holds the bone name, 8 to 10 the offset, 11
                        // to 13 three flags, and 14 the start time.
                        if (info._eRnderType == EffectRenderType.Bone)
                        {
                            info._value = new EffectRenderBoneInfo(
                                datas[7], // Bone Name.
                                new Vector3(float.Parse(datas[8]), float.Parse(datas[9]), float.Parse(datas[10])), // Start Pos.
                                bool.Parse(datas[11]), // IsKeepAlive.
                                bool.Parse(datas[12]), // IsEffectIcon.
                                bool.Parse(datas[13])); // IsHaveDirection.
                            info._starTime = float.Parse(datas[14]);
                            iEndIndex = 14;
                        }
                        else if (info._eRnderType == EffectRenderType.Position)
                        {
                            // For Position effects, columns 7 to 9 hold the offset, 10 to 12 three
                            // flags, and 13 the start time.
                            info._value = new EffectRenderPositionInfo(
                                new Vector3(float.Parse(datas[7]), float.Parse(datas[8]), float.Parse(datas[9])),
                                bool.Parse(datas[10]), // IsKeepAlive.
                                bool.Parse(datas[11]), // IsOffScreenRenders.
                                bool.Parse(datas[12])); // IsHaveDirection.
                            info._starTime = float.Parse(datas[13]);
                            iEndIndex = 13;
                        }
                        else if (info._eRnderType == EffectRenderType.AllyScreen ||
                            info._eRnderType == EffectRenderType.CenterScreen ||
                            info._eRnderType == EffectRenderType.EnemyScreen)
                        {
                            // The three screen types reuse the Position payload class and its
                            // column layout.
                            info._value = new EffectRenderPositionInfo(
                                new Vector3(float.Parse(datas[7]), float.Parse(datas[8]), float.Parse(datas[9])),
                                bool.Parse(datas[10]), // IsKeepAlive.
                                bool.Parse(datas[11]), // IsOffScreenRenders.
                                bool.Parse(datas[12])); // IsHaveDirection.
                            info._starTime = float.Parse(datas[13]);
                            iEndIndex = 13;
                        }
                        else if (info._eRnderType == EffectRenderType.TargetBody ||
                            info._eRnderType == EffectRenderType.TargetRoot ||
                            info._eRnderType == EffectRenderType.TargetWeapon)
                        {
                            // The three target types use the same column positions as Position,
                            // but store an EffectRenderTargetInfo.
                            info._value = new EffectRenderTargetInfo(
                                new Vector3(float.Parse(datas[7]), float.Parse(datas[8]), float.Parse(datas[9])),
                                bool.Parse(datas[10]), // IsKeepAlive.
                                bool.Parse(datas[11]), // IsOffScreenRenders.
                                bool.Parse(datas[12])); // IsHaveDirection.
                            info._starTime = float.Parse(datas[13]);
                            iEndIndex = 13;
                        }
                        else if (info._eRnderType == EffectRenderType.Projectile)
                        {
                            // 이팩트 위치정보. 이팩트 움직이는 시간.
                            info._value = new EffectProjectileInfo(
                                new Vector3(float.Parse(datas[7]), float.Parse(datas[8]), float.Parse(datas[9])), 
                                float.Parse(datas[10]));
                            // For Projectile effects, column 10 is the move time, so the start
                            // time moves up to column 11.
                            info._starTime = float.Parse(datas[11]);
                            iEndIndex = 11;
                        }
                        // Example: a Bone line has iEndIndex 14, which becomes 15. With 16
                        // columns, datas[15] is parsed as the element. With 15 columns, the
                        // element is _None. A render type not handled above leaves iEndIndex at 0,
                        // so neither assignment runs and _value stays null.
                        if (iEndIndex > 0)
                        {
                            iEndIndex += 1;
                            if (datas.Length > iEndIndex)
                            {
                                info._element = (eElement)System.Enum.Parse(typeof(eElement), datas[iEndIndex]);
                            }
                            else
                            {
                                info._element = eElement._None;
                            }
                        }
                        val = info;
                    }
                    break;
                case CalleeType.Func:
                    {
                        // A Func entry uses only column 5, the method name that ProcessTrigger
                        // later resolves by reflection.
                        val = new FunctionInfo { _funcName = datas[5] };
                    }
                    break;
                case CalleeType.Skill_bg_color:
                    {
                        // Column 5 names the skill animation this color belongs to, and columns 6
                        // to 9 are RGBA floats.
                        SkillBgColorInfo info = new SkillBgColorInfo();
                        info._aniName = datas[5];
                        float r = float.Parse(datas[6]);
                        float g = float.Parse(datas[7]);
                        float b = float.Parse(datas[8]);
                        float a = float.Parse(datas[9]);
                        info.color = new Color(r, g, b, a);
                        val = info;
                    }
                    break;
                case CalleeType.Sound:
                    {
                        // A Sound entry needs all of columns 5 to 7: name, sound type and element.
                        // Unlike effects, the element column is not optional here.
                        val = new SoundInfo { _soundName = datas[5], _soundType = (eP3SoundType)System.Enum.Parse(typeof(eP3SoundType), datas[6]) , _element = (eElement)System.Enum.Parse(typeof(eElement), datas[7]) };
                    }
                    break;
            }

            // val stays null only when Enum.Parse accepted a numeric string that matches no case
            // above.
            AddCalleeInfo(charName, aniName, boneName, frame, eType, val);
        }
    }

	/// <summary>
	/// Writes one line per stored offset. For each monster row whose hero_index resolves to a
	/// character with this resource name, it also writes an extra line keyed "MonsterNNN" with the
	/// offset negated. For example, Knight's attack_01 offset of 40 with monster 7 mapped to Knight
	/// adds "Monster007,attack_01,-40".
	/// </summary>
	public void SaveAttackPosData()
	{
		string data = string.Empty;

		foreach (KeyValuePair<string, Dictionary<string, float>> charAttPosInfo in _attackPosInfos)
		{
			foreach (KeyValuePair<string, float> attPosInfo in charAttPosInfo.Value)
			{
				data += charAttPosInfo.Key.ToString();
				data += ",";
				data += attPosInfo.Key.ToString();
				data += ",";
				data += attPosInfo.Value.ToString();
				data += "\n";

				// 미니언 95마리의 바보같은 저장값이니
				// 몬스터가 전부 아이디별로 이름이 붙어있다는 가정하에 자동 생성.
				int iMonsterTableIndexTotal = P3TableMgr.Instance.GetCount(eTableType.Monster);
				// The whole monster table is scanned once for every stored offset. Indices run
				// from 1 up to the table count, and missing rows are skipped by the null check.
				for (int i = 1; i <= iMonsterTableIndexTotal; i++)
				{
					P3TIMonster tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, i);
					if (tiMonster == null)
					{
						continue;
					}
					if (tiMonster.hero_index == 0)
					{
						continue;
					}

					P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, tiMonster.hero_index);
					if (tiCharacter == null)
					{
						continue;
					}
					if (!charAttPosInfo.Key.ToString().Equals(tiCharacter.resource_name))
					{
						continue;
					}

					// D03 pads to at least three digits, so index 7 becomes "Monster007", while
					// 1234 stays "Monster1234".
					string strMonsterIndex = string.Format("Monster{0:D03}", i);
					data += strMonsterIndex.ToString();
					data += ",";
					data += attPosInfo.Key.ToString();
					data += ",";
					// The monster copy gets the opposite sign, so a character offset of 40 is
					// saved as -40 under the monster key.
					data += (-attPosInfo.Value).ToString();
					data += "\n";
				}
			}
		}

		// StreamWriter replaces any existing file with the full text built above.
		StreamWriter writer = new StreamWriter(filePathPosition);
		writer.Write(data);
		writer.Close();
	}

	/// <summary>
	/// Returns -1 when any key level is missing, which cannot be told apart from a stored parameter
	/// of -1.
	/// </summary>
	public int GetNewFuntionIntParm(string charname, string aniName, int frame)
	{
		if (_AnimationStateInfos.ContainsKey(charname) && _AnimationStateInfos[charname].ContainsKey(aniName) && _AnimationStateInfos[charname][aniName].ContainsKey(frame))
		{
			SaveAnimationState saveAnimationState = _AnimationStateInfos[charname][aniName][frame];
			return saveAnimationState.intParameter;
		}
		return -1;
	}

	public float GetNewFuntionTime(string charname, string aniName, int frame)
	{
		if (_AnimationStateInfos.ContainsKey(charname) && _AnimationStateInfos[charname].ContainsKey(aniName) && _AnimationStateInfos[charname][aniName].ContainsKey(frame))
		{
			SaveAnimationState saveAnimationState = _AnimationStateInfos[charname][aniName][frame];
			return saveAnimationState.time;
		}
		return -1;
	}

	/// <summary>
	/// Returns the stored object itself, or null when missing, so changes made through it alter
	/// what SaveNewTriggerData writes.
	/// </summary>
	public SaveAnimationState GetAnimationState(string charname, string aniName, int frame)
	{
		if (_AnimationStateInfos.ContainsKey(charname) && _AnimationStateInfos[charname].ContainsKey(aniName) && _AnimationStateInfos[charname][aniName].ContainsKey(frame))
		{
			return _AnimationStateInfos[charname][aniName][frame];
		}
		return null;	
	}

	/// <summary>
	/// Keeps one state per character, animation and frame. A second call for the same frame updates
	/// the existing state through SetAnimationState, so when a file is loaded the last line for a
	/// frame wins.
	/// </summary>
	public void AddNewFuntionTimeData(string charName, string aniName, int frame, string functionName, int intParameter, float time)
	{
		if (!_AnimationStateInfos.ContainsKey(charName))
		{
			_AnimationStateInfos.Add(charName, new Dictionary<string, Dictionary<int, SaveAnimationState>>());
		}

		if (!_AnimationStateInfos[charName].ContainsKey(aniName))
		{
			_AnimationStateInfos[charName].Add(aniName, new Dictionary<int, SaveAnimationState>());
		}

		// A new frame gets a fresh state. An existing one is updated in place, so callers holding
		// it from GetAnimationState see the change.
		if (!_AnimationStateInfos[charName][aniName].ContainsKey(frame))
		{
			_AnimationStateInfos[charName][aniName].Add(frame, new SaveAnimationState(functionName, intParameter, time));
		}
		else
		{
			_AnimationStateInfos[charName][aniName][frame].SetAnimationState(functionName, intParameter, time);
		}

	}

	/// <summary>
	/// Bundle counterpart of LoadNewTriggerData. A missing asset is logged and leaves
	/// _AnimationStateInfos empty.
	/// </summary>
	private void LoadNewTriggerDataForAssetBundle()
	{
		TextAsset newtriggerdata = (TextAsset)P3BundleMgr.Instance.m_TriggerBundle.Load("NewTriggerFunction", typeof(TextAsset));
		if (newtriggerdata == null)
		{
			Debug.Log("LoadNewTriggerData is null");
			return;
		}

		ByteReader reader = new ByteReader(newtriggerdata.bytes);
		LoadNewTriggerData_impl(reader);
	}

    /// <summary>
    /// Reads the function timing data from Resources and unloads the asset after parsing.
    /// </summary>
    private void LoadNewTriggerData()
    {
        TextAsset newtriggerdata = Resources.Load("AnimTriggerData/NewTriggerFunction") as TextAsset;
        if (newtriggerdata == null)
        {
            return;
        }

        ByteReader reader = new ByteReader(newtriggerdata.bytes);
        LoadNewTriggerData_impl(reader);

        // 이건 테이블 데이타가 아니라 에딧워 데이타이니 언로드 시켜도 상관 없다.
        if (newtriggerdata != null)
        {
            Resources.UnloadAsset(newtriggerdata);
            newtriggerdata = null;
        }
    }

    /// <summary>
    /// Each line is parsed as character, animation, frame, function name, integer parameter, time.
    /// For example, "Knight,skill_02,12,Shake,3,0.5" stores a state with parameter 3 and time 0.5
    /// at frame 12.
    /// </summary>
    private void LoadNewTriggerData_impl(ByteReader reader)
    {
        while (reader.canRead)
        {
            string line = reader.ReadLine();
            string[] datas = line.Split(',');

            string charName = datas[0];
            string aniName = datas[1];
            int frame = int.Parse(datas[2]);
            string functionName = datas[3];
            int intParameter = int.Parse(datas[4]);
            float time = float.Parse(datas[5]);

            AddNewFuntionTimeData(charName, aniName, frame, functionName, intParameter, time);
        }
    }

    /// <summary>
    /// Writes the exact inverse of LoadNewTriggerData_impl's layout. The order of the lines follows
    /// Dictionary enumeration, which is not guaranteed to match the order of the loaded file.
    /// </summary>
    public void SaveNewTriggerData()
    {
        string data = string.Empty;


        foreach (KeyValuePair<string, Dictionary<string, Dictionary<int, SaveAnimationState>>> charSaveState in _AnimationStateInfos)
        {
            foreach (KeyValuePair<string, Dictionary<int, SaveAnimationState>> animationSaveState in charSaveState.Value)
            {
                foreach (KeyValuePair<int, SaveAnimationState> aniSaveStateInfo in animationSaveState.Value)
                {
                    SaveAnimationState saveState = aniSaveStateInfo.Value;

                    data += charSaveState.Key.ToString();
                    data += ",";
                    data += animationSaveState.Key.ToString();
                    data += ",";
                    data += aniSaveStateInfo.Key.ToString();
                    data += ",";
                    data += saveState.functionName;
                    data += ",";
                    data += saveState.intParameter.ToString();
                    data += ",";
                    data += saveState.time.ToString();

                    data += "\n";
                }

            }
        }

        // Overwrites the file at filePathTrigger with the rebuilt text.
        StreamWriter writer = new StreamWriter(filePathTrigger);
        writer.Write(data);
        writer.Close();

    }

    /// <summary>
    /// Builds the trigger file in three passes. Pass 0 writes every key not containing "Monster".
    /// Pass 1 writes monster keys that are "Monster000" or whose table row has hero_index 0. The
    /// final loop writes every monster with a hero_index again, copying the mapped character's
    /// entries under "MonsterNNN".
    /// </summary>
    public void SaveData()
    {
        string data = string.Empty;
        bool bIsMonster = false;
        int iMonsterIndex = 0;

		//플레이어 캐릭터 저장. 몬스터 제외.
		for (int saveType = 0; saveType < 2; ++saveType)
		{
			foreach (KeyValuePair<string, SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>>> charAnimInfo in _triggerInfos)
			{
				// Contains is used rather than a prefix test, so any key holding "Monster"
				// anywhere is deferred to pass 1.
				bIsMonster = charAnimInfo.Key.Contains("Monster");

				if (saveType == 0 && bIsMonster)
				{
					//1단계에선 몬스터 제외.
					if (bIsMonster) continue;
				}
				else if (saveType == 1)
				{
					//2단계에선 minion만.
					if (!bIsMonster)
					{
						continue;
					}

					// "Monster000" skips the table lookup and is always written in pass 1.
					if (!charAnimInfo.Key.Equals("Monster000"))
					{
						// Removes every "Monster" substring before parsing. A non-numeric
						// remainder logs an error and leaves that key out of the file.
						if (!int.TryParse(charAnimInfo.Key.Replace("Monster", String.Empty), out iMonsterIndex))
						{
							
							Debug.LogError("@@@ AnimTriggerMgr.SaveData. iMonsterIndex!!!, iType:1, Key:" + charAnimInfo.Key);
							continue;
						}

						P3TIMonster tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
						if (tiMonster == null)
						{Debug.LogError("@@@ AnimTriggerMgr.SaveData. tiMonster!!!, iType:1, Key:" + charAnimInfo.Key);continue;}
							
						if (tiMonster.hero_index > 0)
						{
							continue;
						}
					}
				}

				SaveData_Character(ref data, charAnimInfo.Key, charAnimInfo.Value);

				Debug.Log(string.Format("AnimTriggerMgr.SaveData : {0}", charAnimInfo.Key));
			}
		}
		//몬스터는 따로 저장한다.

		int iMonsterTableIndexTotal = P3TableMgr.Instance.GetCount(eTableType.Monster);
		// Example: monster 12 with hero_index 5, whose character resource is "Archer", writes all
		// of Archer's entries under "Monster012". Monsters whose character has no loaded entries
		// are logged and skipped.
		for (int iMonsterTableIndex = 1; iMonsterTableIndex <= iMonsterTableIndexTotal; ++iMonsterTableIndex)
		{
			P3TIMonster tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterTableIndex);
			if (tiMonster == null)
			{
				continue;
			}

			//플레이어 캐릭터는 패스.
			if (tiMonster.hero_index == 0)
			{
				continue;
			}

			P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, tiMonster.hero_index);
			if (tiCharacter == null)
			{
				Debug.LogError("@@@ AnimTriggerMgr.SaveData. tiCharacter!!!, iType:2, iMonsterTableIndex:" + iMonsterTableIndex);
				continue;
			}

			// The lookup uses the character's resource_name. This must equal the key that
			// LoadAnimTriggerData_impl stored from column 0.
			if (!_triggerInfos.ContainsKey(tiCharacter.resource_name))
			{
				Debug.LogError("@@@ AnimTriggerMgr.SaveData. tiCharacter!!!, iType:2, tiCharacter.resource_name:" + tiCharacter.resource_name);
				continue;
			}
			string strMonsterIndex = string.Format("Monster{0:D03}", iMonsterTableIndex);
			SaveData_Character(ref data, strMonsterIndex, _triggerInfos[tiCharacter.resource_name]);

			Debug.Log(string.Format("AnimTriggerMgr.SaveData : {0} - {1}", strMonsterIndex, tiCharacter.resource_name));
		}

		// The single write happens only after all three passes, so the file holds characters
		// first, then standalone monsters, then mapped monsters.
		StreamWriter writer = new StreamWriter(filePath);
        writer.Write(data);
        writer.Close();
    }

	/// <summary>
	/// Appends lines for one character under strCharacterKeyName, which can differ from the
	/// dictionary key it came from. The "W_Cannon" check only logs. The fields are written in the
	/// order LoadAnimTriggerData_impl reads them, so a saved file reloads into the same entries.
	/// </summary>
	private void SaveData_Character(ref string data, string strCharacterKeyName, SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> characterValue)
	{
		if (strCharacterKeyName.Equals("W_Cannon"))
			Debug.Log("test");
		foreach (KeyValuePair<string, SortedDictionary<string, List<CalleeInfo>>> animInfo in characterValue)
		{
			foreach (KeyValuePair<string, List<CalleeInfo>> animation in animInfo.Value)
			{
				foreach (CalleeInfo calleeInfo in animation.Value)
				{
					data += strCharacterKeyName.ToString();
					data += ",";
					data += animInfo.Key.ToString();
					data += ",";
					data += animation.Key.ToString();
					data += ",";
					data += calleeInfo._frame.ToString();
					data += ",";
					data += calleeInfo._eType.ToString();
					data += ",";

					// Every effect line ends with start time and element. This keeps the element
					// column at iEndIndex + 1 when the file is reloaded.
					if (calleeInfo._eType == CalleeType.Effect)
					{
						EffectInfo info = (EffectInfo)calleeInfo._val;
						data += info._effctName;
						data += ",";
						data += info._eRnderType.ToString();
						data += ",";

						if (info._eRnderType == EffectRenderType.Bone)
						{
							EffectRenderBoneInfo bone = (EffectRenderBoneInfo)info._value;
							data += bone._boneName;
							data += ",";
							data += bone._pos.x.ToString() +
								"," + bone._pos.y.ToString() + "," + bone._pos.z.ToString();
							data += "," + bone.IsKeepAlive.ToString() +
								"," + bone.IsEffectIcon.ToString() +
								"," + bone.IsHaveDirection.ToString();
							data += ",";
						}
						else if (info._eRnderType == EffectRenderType.Position)
						{
							EffectRenderPositionInfo position = (EffectRenderPositionInfo)info._value;
							data += position._pos.x.ToString() +
								"," + position._pos.y.ToString() + "," + position._pos.z.ToString() +
								"," + position.IsKeepAlive.ToString() +
								"," + position.IsEffectIcon.ToString() +
								"," + position.IsHaveDirection.ToString();
							data += ",";
						}
						else if (info._eRnderType == EffectRenderType.TargetBody ||
								info._eRnderType == EffectRenderType.TargetRoot ||
								info._eRnderType == EffectRenderType.TargetWeapon)
						{
							EffectRenderTargetInfo target = (EffectRenderTargetInfo)info._value;
							data += target._pos.x.ToString() +
								"," + target._pos.y.ToString() + "," + target._pos.z.ToString() +
								"," + target.IsKeepAlive.ToString() +
								"," + target.IsEffectIcon.ToString() +
								"," + target.IsHaveDirection.ToString();
							data += ",";
						}
						else if (info._eRnderType == EffectRenderType.EnemyScreen ||
								info._eRnderType == EffectRenderType.AllyScreen ||
								info._eRnderType == EffectRenderType.CenterScreen)
						{
							EffectRenderPositionInfo target = (EffectRenderPositionInfo)info._value;
							data += target._pos.x.ToString() +
								"," + target._pos.y.ToString() + "," + target._pos.z.ToString() +
								"," + target.IsKeepAlive.ToString() +
								"," + target.IsEffectIcon.ToString() +
								"," + target.IsHaveDirection.ToString();
							data += ",";
						}
						else if (info._eRnderType == EffectRenderType.Projectile)
						{
							EffectProjectileInfo Projectile = (EffectProjectileInfo)info._value;
							data += Projectile._pos.x.ToString() +
								"," + Projectile._pos.y.ToString() + "," + Projectile._pos.z.ToString();
							data += ",";
							data += Projectile._Movetime.ToString();
							data += ",";
						}

						// A render type outside the branches above writes only name, type, start
						// time and element. The loader cannot give such a line a payload.
						data += info._starTime.ToString();
						data += ",";
						data += info._element.ToString();
						data += "\n";
					}
					else if (calleeInfo._eType == CalleeType.Func)
					{
						FunctionInfo info = (FunctionInfo)calleeInfo._val;
						data += info._funcName;
						data += "\n";
					}
					else if (calleeInfo._eType == CalleeType.Skill_bg_color)
					{
						SkillBgColorInfo info = (SkillBgColorInfo)calleeInfo._val;
						data += info._aniName;
						data += ",";
						data += info.color.r.ToString();
						data += ",";
						data += info.color.g.ToString();
						data += ",";
						data += info.color.b.ToString();
						data += ",";
						data += info.color.a.ToString();
						data += "\n";
					}
					else if (calleeInfo._eType == CalleeType.Sound)
					{
						// The element is always written for sounds because the loader reads column
						// 7 without a length check.
						SoundInfo info = (SoundInfo)calleeInfo._val;
						data += info._soundName;
						data += ",";
						data += info._soundType.ToString();
						data += ",";
						data += info._element.ToString();
						data += "\n";
						Debug.Log("SAVE SOUND DATA : " + info._soundName + "," + info._soundType.ToString());
					}
				}
			}
		}
	}

	/// <summary>
	/// Linear scan with string.Equals, which is ordinal and case-sensitive.
	/// </summary>
	public bool IsHaveTriggerEffect(string effectname)
	{
		foreach (string strEffect in TriggerEffectlist)
		{
			if (strEffect.Equals(effectname))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Appends each effect name found in the callee tree that is not already listed. The list is
	/// never cleared here, so repeated calls only add new names.
	/// </summary>
	public void MakeTriggerEffectlist()
	{
		foreach (KeyValuePair<string, SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>>> charAnimInfo in _triggerInfos)
		{
			foreach (KeyValuePair<string, SortedDictionary<string, List<CalleeInfo>>> animInfo in charAnimInfo.Value)
			{
				foreach (KeyValuePair<string, List<CalleeInfo>> animation in animInfo.Value)
				{
					foreach (CalleeInfo calleeInfo in animation.Value)
					{
						if (calleeInfo._eType == CalleeType.Effect)
						{
							EffectInfo info = (EffectInfo)calleeInfo._val;
							if (!IsHaveTriggerEffect(info._effctName))
							{
								TriggerEffectlist.Add(info._effctName);
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Writes a shorter layout to filePathNew. Bone and Position omit their flags, target types
	/// write two flags, screen types write only the offset, and no element column is written. This
	/// file does not follow the layout SaveData produces.
	/// </summary>
	public void SaveData_Auto()
	{
		string data = string.Empty;

		foreach (KeyValuePair<string, SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>>> charAnimInfo in _triggerInfos)
		{
			foreach (KeyValuePair<string, SortedDictionary<string, List<CalleeInfo>>> animInfo in charAnimInfo.Value)
			{
				foreach (KeyValuePair<string, List<CalleeInfo>> animation in animInfo.Value)
				{
					foreach (CalleeInfo calleeInfo in animation.Value)
					{
						data += charAnimInfo.Key.ToString();
						data += ",";
						data += animInfo.Key.ToString();
						data += ",";
						data += animation.Key.ToString();
						data += ",";
						data += calleeInfo._frame.ToString();
						data += ",";
						data += calleeInfo._eType.ToString();
						data += ",";

						if (calleeInfo._eType == CalleeType.Effect)
						{
							EffectInfo info = (EffectInfo)calleeInfo._val;
							data += info._effctName;
							data += ",";
							data += info._eRnderType.ToString();
							data += ",";

							if (info._eRnderType == EffectRenderType.Bone)
							{
								EffectRenderBoneInfo bone = (EffectRenderBoneInfo)info._value;
								data += bone._boneName;
								data += ",";
								data += bone._pos.x.ToString() +
									"," + bone._pos.y.ToString() + "," + bone._pos.z.ToString();
								data += ",";
							}
							else if (info._eRnderType == EffectRenderType.Position)
							{
								EffectRenderPositionInfo position = (EffectRenderPositionInfo)info._value;
								data += position._pos.x.ToString() +
									"," + position._pos.y.ToString() + "," + position._pos.z.ToString();
								data += ",";
							}
							else if (info._eRnderType == EffectRenderType.TargetBody ||
									info._eRnderType == EffectRenderType.TargetRoot ||
									info._eRnderType == EffectRenderType.TargetWeapon)
							{
								EffectRenderTargetInfo target = (EffectRenderTargetInfo)info._value;
								data += target._pos.x.ToString() +
									"," + target._pos.y.ToString() + "," + target._pos.z.ToString() +
									"," + target.IsKeepAlive.ToString() + "," + target.IsEffectIcon.ToString();
								data += ",";
							}
							else if (info._eRnderType == EffectRenderType.EnemyScreen ||
									info._eRnderType == EffectRenderType.AllyScreen ||
									info._eRnderType == EffectRenderType.CenterScreen)
							{
								EffectRenderPositionInfo target = (EffectRenderPositionInfo)info._value;
								data += target._pos.x.ToString() +
									"," + target._pos.y.ToString() + "," + target._pos.z.ToString();
							}
							else if (info._eRnderType == EffectRenderType.Projectile)
							{
								EffectProjectileInfo Projectile = (EffectProjectileInfo)info._value;
								data += Projectile._pos.x.ToString() +
									"," + Projectile._pos.y.ToString() + "," + Projectile._pos.z.ToString();
								data += ",";
								data += Projectile._Movetime.ToString();
								data += ",";
							}

							data += info._starTime.ToString();
							data += "\n";

						}
						else if (calleeInfo._eType == CalleeType.Func)
						{
							FunctionInfo info = (FunctionInfo)calleeInfo._val;
							data += info._funcName;
							data += "\n";
						}
						else if (calleeInfo._eType == CalleeType.Skill_bg_color)
						{
							SkillBgColorInfo info = (SkillBgColorInfo)calleeInfo._val;
							data += info._aniName;
							data += ",";
							data += info.color.r.ToString();
							data += ",";
							data += info.color.g.ToString();
							data += ",";
							data += info.color.b.ToString();
							data += ",";
							data += info.color.a.ToString();
							data += "\n";
						}
						else if (calleeInfo._eType == CalleeType.Sound)
						{
							SoundInfo info = (SoundInfo)calleeInfo._val;
							data += info._soundName;
							data += ",";
							data += info._soundType.ToString();
							data += ",";
							data += info._element.ToString();
							data += "\n";
						}
					}
				}
			}
		}
		StreamWriter writer = new StreamWriter(filePathNew);
		writer.Write(data);
		writer.Close();
	}

	/// <summary>
	/// Separates "no offset stored" from a stored 0, which GetAttPosOffset cannot do.
	/// </summary>
	public bool IsHaveAttackPosData(string charName, string aniName)
	{
		bool bRet = false;
		if (_attackPosInfos.ContainsKey(charName) && _attackPosInfos[charName].ContainsKey(aniName))
		{
			bRet = true;
		}

		return bRet;
	}

    /// <summary>
    /// Inserts or overwrites, so the last value for a character and animation wins.
    /// </summary>
    public void AddAttackPosInfo(string charName, string aniName, float fattackPos)
    {
        if (!_attackPosInfos.ContainsKey(charName))
        {
            _attackPosInfos.Add(charName, new Dictionary<string, float>());
        }

        Dictionary<string, float> animInfo = _attackPosInfos[charName];
        if (!animInfo.ContainsKey(aniName))
        {
            animInfo.Add(aniName, fattackPos);
        }
        else
        {
            animInfo[aniName] = fattackPos;
        }
    }

    // 정보추가메소드. animName, boneName은 이름 검색을 간편하게 하기 위한 정보 중복임.
    public void AddCalleeInfo(string animDataName, string animName, string boneName, int frame, CalleeType eType, System.Object val)
    {
        // Creates any missing character, animation or bone level before adding. An entry is
        // skipped when one already exists at the same frame that matches: for Func, the same name;
        // for Skill_bg_color, the same animation name; for Sound, the same name and element; for
        // Effect, the same name, render type, start time and element, plus the same bone for Bone
        // effects.
        if (!_triggerInfos.ContainsKey(animDataName))
        {
            _triggerInfos.Add(animDataName, 
                new SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>>());
        }

        SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = 
            _triggerInfos[animDataName];
        if (!animInfo.ContainsKey(animName))
        {
            animInfo.Add(animName, new SortedDictionary<string, List<CalleeInfo>>());
        }

        SortedDictionary<string, List<CalleeInfo>> animation = animInfo[animName];
        if (!animation.ContainsKey(boneName))
        {
            animation.Add(boneName, new List<CalleeInfo>());
        }

        List<CalleeInfo> calleInfos = animation[boneName];
		// true means a matching entry already exists and nothing is appended. Non-Bone effects
		// never set it, so identical non-Bone effects are appended again.
		bool bIsAdd = false;

		for (int i = 0; i < calleInfos.Count; ++i)
		{
            CalleeInfo existCalleInfo = calleInfos[i];

			if (existCalleInfo._eType == eType && existCalleInfo._frame == frame && eType == CalleeType.Func)
			{
				FunctionInfo existInfo = (FunctionInfo)existCalleInfo._val;
				FunctionInfo addInfo = (FunctionInfo)val;
				if (existInfo._funcName == addInfo._funcName)
				{
					bIsAdd = true;
					break;
				}
			}

			if (existCalleInfo._eType == eType && existCalleInfo._frame == frame && eType == CalleeType.Skill_bg_color)
			{
				SkillBgColorInfo existInfo = (SkillBgColorInfo)existCalleInfo._val;
				SkillBgColorInfo addInfo = (SkillBgColorInfo)val;
				if (existInfo._aniName == addInfo._aniName)
				{
					bIsAdd = true;
					break;
				}
			}

			if (existCalleInfo._eType == eType && existCalleInfo._frame == frame && eType == CalleeType.Sound)
			{
				SoundInfo existInfo = (SoundInfo)existCalleInfo._val;
				SoundInfo addInfo = (SoundInfo)val;
				if (existInfo._soundName == addInfo._soundName && existInfo._element == addInfo._element)
				{
					bIsAdd = true;
					break;
				}
			}

			

			if ( existCalleInfo._eType == eType && existCalleInfo._frame == frame && eType == CalleeType.Effect )
			{
				EffectInfo existInfo = (EffectInfo)existCalleInfo._val;
				EffectInfo addInfo = (EffectInfo)val;
					
				// 우선 이펙트 이름, 타입, 시작시간, 속성이 같아야.
				if ( existInfo._effctName == addInfo._effctName &&
					existInfo._eRnderType == addInfo._eRnderType &&
					existInfo._starTime == addInfo._starTime &&
					existInfo._element == addInfo._element )
				{
					// 이펙트 세팅 타입에 따라 비교.
					if ( existInfo._eRnderType == EffectRenderType.Bone )
					{
						EffectRenderBoneInfo existBone = (EffectRenderBoneInfo)existInfo._value;
						EffectRenderBoneInfo addBone = (EffectRenderBoneInfo)addInfo._value;
						if( existBone._boneName == addBone._boneName)
						{
							bIsAdd = true;
							break;
						}
					}
  				}
  			}
 		}

		// 이팩트는 중복여부에 따라서 문제가 생길수 있으니 일단 패스한다.
		if (!bIsAdd)
        {
            // New entries go to the end of the list, and ProcessTrigger handles them in that order
            // within a frame.
            calleInfos.Add(new CalleeInfo(frame, eType, val));
        }
    }

	// 지정한 애니메이션 데이타에 해당하는 콜백정보가 있는지 알려줌. 
	public bool IsHaveCalleeInfo_SkillAnimComplete( string animDataName, string animName, string boneName, int frame )
	{
        // True only when a Func entry at this frame is named exactly "SkillAnimComplete". Any
        // missing key level returns false.
        if( !_triggerInfos.ContainsKey( animDataName ) )
			return false;
        
		SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[ animDataName ];
  		if( !animInfo.ContainsKey( animName ) )
			return false;

		SortedDictionary<string, List<CalleeInfo>> animation = animInfo[ animName ];
		if( !animation.ContainsKey( boneName ) )
			return false;

		List<CalleeInfo> calleInfos = animation[ boneName ];
		for( int i = 0; i < calleInfos.Count; ++i )
		{
			if( frame == calleInfos[i]._frame && 
				calleInfos[i]._eType == CalleeType.Func )
			{
                FunctionInfo funcInfo = (FunctionInfo)calleInfos[i]._val;
				if( funcInfo._funcName.Equals( "SkillAnimComplete" ) )
					return true;
			}
		}

		return false;
	}

	// 지정한 애니메이션 데이타에 해당하는 콜백정보가 있는지 알려줌. 
	public bool IsHaveCalleeInfo_SendHitEventByAttack( string animDataName, string animName, string boneName, int frame )
	{
        // Same walk as the SkillAnimComplete check, matching a Func named exactly
        // "SendHitEventByAttack".
        if( !_triggerInfos.ContainsKey( animDataName ) )
			return false;
        
		SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[ animDataName ];
  		if( !animInfo.ContainsKey( animName ) )
			return false;

		SortedDictionary<string, List<CalleeInfo>> animation = animInfo[ animName ];
		if( !animation.ContainsKey( boneName ) )
			return false;

		List<CalleeInfo> calleInfos = animation[ boneName ];
		for( int i = 0; i < calleInfos.Count; ++i )
		{
			if( frame == calleInfos[i]._frame && 
				calleInfos[i]._eType == CalleeType.Func )
			{
                FunctionInfo funcInfo = (FunctionInfo)calleInfos[i]._val;
				if( funcInfo._funcName.Equals( "SendHitEventByAttack" ) )
					return true;
			}
		}

		return false;
	}

    // 지정한 애니메이션 데이타에 해당하는 콜백정보가 있는지 알려줌. 
    public bool IsHaveCalleeInfo( string animDataName, string animName, string boneName, int frame )
    {
        // True for an entry of any type at the frame, regardless of its payload.
        if( !_triggerInfos.ContainsKey( animDataName ) )
			return false;

		SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[ animDataName ];
		if( !animInfo.ContainsKey( animName ) )
			return false;

		SortedDictionary<string, List<CalleeInfo>> animation = animInfo[ animName ];
		if( !animation.ContainsKey( boneName ) )
			return false;

		List<CalleeInfo> calleInfos = animation[ boneName ];
		for( int i = 0; i < calleInfos.Count; ++i )
		{
			if( frame == calleInfos[i]._frame )
				return true;
		}

		return false;
	}

    // 정보삭제메소드. animName, boneName은 이름 검색을 간편하게 하기 위한 정보 중복임.
    public void DelCalleeInfo(string animDataName, string animName, string boneName, int frame)
    {
        // Removes every entry at the frame, of any type. Emptied bone lists and animation levels
        // stay in the tree.
        if (!_triggerInfos.ContainsKey(animDataName))
            return;

        SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[animDataName];
        if (!animInfo.ContainsKey(animName))
            return;

        SortedDictionary<string, List<CalleeInfo>> animation = animInfo[animName];
        if (!animation.ContainsKey(boneName))
            return;

        List<CalleeInfo> calleInfos = animation[boneName];
        // Matches are gathered first and removed afterwards, so removing does not shift the
        // indices of the scan.
        List<CalleeInfo> delInfos = new List<CalleeInfo>();
        for (int i = 0; i < calleInfos.Count; ++i)
        {
            if (frame == calleInfos[i]._frame)
            {
                delInfos.Add(calleInfos[i]);
            }
        }

        foreach (CalleeInfo calleInfo in delInfos)
        {
            calleInfos.Remove(calleInfo);
        }

        delInfos.Clear();
    }

    // 정보삭제메소드. animName, boneName은 이름 검색을 간편하게 하기 위한 정보 중복임.
	public void DelCalleeInfo(string animDataName, string animName, string boneName, int frame, CalleeType eType, object val)
	{
		// Removes at most one entry whose frame and type match val. Effects must also match on
		// name, render type, start time and element, then on bone or offset depending on the
		// render type. Projectile effects never match.
		if (!_triggerInfos.ContainsKey(animDataName))
			return;

		SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[animDataName];
		if (!animInfo.ContainsKey(animName))
			return;

		SortedDictionary<string, List<CalleeInfo>> animation = animInfo[animName];
		if (!animation.ContainsKey(boneName))
			return;

		List<CalleeInfo> calleInfos = animation[boneName];
		// Each removal is followed immediately by break. The foreach therefore never advances
		// after the list changes, which would throw.
		foreach (CalleeInfo calleInfo in calleInfos)
		{
			if (frame == calleInfo._frame && eType == calleInfo._eType)
			{
				if (calleInfo._eType == CalleeType.Effect)
				{
					EffectInfo existInfo = (EffectInfo)calleInfo._val;
					EffectInfo addInfo = (EffectInfo)val;
					if (existInfo._effctName == addInfo._effctName &&
						existInfo._eRnderType == addInfo._eRnderType &&
						// 일단 시작 시간과, 속성도 비교 체크하자.
						existInfo._starTime == addInfo._starTime &&
						existInfo._element == addInfo._element)
					{
						// 이펙트 세팅 타입에 따라 비교.
						if (existInfo._eRnderType == EffectRenderType.Bone)
						{
							EffectRenderBoneInfo existBone = (EffectRenderBoneInfo)existInfo._value;
							EffectRenderBoneInfo addBone = (EffectRenderBoneInfo)addInfo._value;
							if (existBone._boneName == addBone._boneName)
							{
								calleInfos.Remove(calleInfo);
								break;
							}
						}
						else if (existInfo._eRnderType == EffectRenderType.Position)
						{
							EffectRenderPositionInfo existPos = (EffectRenderPositionInfo)existInfo._value;
							EffectRenderPositionInfo addPos = (EffectRenderPositionInfo)addInfo._value;
							// Unity's Vector3 equality is approximate, so offsets within a very
							// small distance of each other count as equal.
							if (existPos._pos == addPos._pos)
							{
								calleInfos.Remove(calleInfo);
								break;
							}
						}
						else if (existInfo._eRnderType == EffectRenderType.TargetBody ||
								existInfo._eRnderType == EffectRenderType.TargetRoot ||
								existInfo._eRnderType == EffectRenderType.TargetWeapon)
						{
							EffectRenderTargetInfo existTarget = (EffectRenderTargetInfo)existInfo._value;
							EffectRenderTargetInfo addTarget = (EffectRenderTargetInfo)addInfo._value;
							if (existTarget._pos == addTarget._pos)
							{
								calleInfos.Remove(calleInfo);
								break;
							}
						}
						else if (existInfo._eRnderType == EffectRenderType.EnemyScreen ||
								existInfo._eRnderType == EffectRenderType.AllyScreen ||
								existInfo._eRnderType == EffectRenderType.CenterScreen)
						{
							EffectRenderPositionInfo existTarget = (EffectRenderPositionInfo)existInfo._value;
							EffectRenderPositionInfo addTarget = (EffectRenderPositionInfo)addInfo._value;
							if (existTarget._pos == addTarget._pos)
							{
								calleInfos.Remove(calleInfo);
								break;
							}
						}
						else if (existInfo._eRnderType == EffectRenderType.Projectile)
						{
						}
					}
				}
				else if (calleInfo._eType == CalleeType.Func)
				{
                    FunctionInfo existInfo = (FunctionInfo)calleInfo._val;
                    FunctionInfo addInfo = (FunctionInfo)val;
                    if (existInfo._funcName == addInfo._funcName)
                    {
                        calleInfos.Remove(calleInfo);
                        break;
                    }
				}
                else if (calleInfo._eType == CalleeType.Skill_bg_color)
                {
                    SkillBgColorInfo existInfo = (SkillBgColorInfo)calleInfo._val;
                    SkillBgColorInfo addInfo = (SkillBgColorInfo)val;
                    if (existInfo._aniName == addInfo._aniName)
                    {
                        calleInfos.Remove(calleInfo);
                        break;
                    }
                }
				else if( calleInfo._eType == CalleeType.Sound )
				{
					SoundInfo existInfo = (SoundInfo)calleInfo._val;
					SoundInfo addInfo = (SoundInfo)val;
					if( existInfo._soundName == addInfo._soundName && existInfo._element == addInfo._element )
					{
						calleInfos.Remove(calleInfo);
						break;
					}
				}
            }
        }
    }

    /// <summary>
    /// Returns 0 when no offset is stored. Use IsHaveAttackPosData to tell that apart from a stored
    /// 0.
    /// </summary>
    public float GetAttPosOffset(string animDataName, string animName)
    {
        if (_attackPosInfos.ContainsKey(animDataName) &&
            _attackPosInfos[animDataName].ContainsKey(animName))
        {
            return _attackPosInfos[animDataName][animName];
        }

        return 0f;
    }

    /// <summary>
    /// When the character has either skill name as an animation key, the sound type of every Sound
    /// entry under that character is passed to PreLoadBattleSound.
    /// </summary>
    public void MakePreLoadSound(string animDataName, string skillname1, string skillname2)
    {
        if (_triggerInfos.ContainsKey(animDataName))
        {
            SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[animDataName];
            foreach (SortedDictionary<string, List<CalleeInfo>> animation in animInfo.Values)
            {
                if (animInfo.ContainsKey(skillname1) || animInfo.ContainsKey(skillname2))
                {
                    foreach (List<CalleeInfo> calleInfos in animation.Values)
                    {
                        for (int i = 0; i < calleInfos.Count; ++i)
                        {
							if( calleInfos[i]._eType == CalleeType.Sound )
							{
                                SoundInfo soundinfo = (SoundInfo)calleInfos[i]._val;
								P3SoundPlayer.Instance.PreLoadBattleSound(soundinfo._soundType);
							}
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Under the same condition as MakePreLoadSound, each Effect entry adds a pooled instance
    /// loaded from "fx_new/" plus the effect name and deactivates it. Every entry adds an instance,
    /// so the same effect named twice is pooled twice.
    /// </summary>
    public void MakeEffectMemoryPool(string animDataName, string skillname1, string skillname2)
    {
        if (_triggerInfos.ContainsKey(animDataName))
        {
            SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[animDataName];
            foreach (SortedDictionary<string, List<CalleeInfo>> animation in animInfo.Values)
            {
                if (animInfo.ContainsKey(skillname1) || animInfo.ContainsKey(skillname2))
                {
                    foreach (List<CalleeInfo> calleInfos in animation.Values)
                    {
                        for (int i = 0; i < calleInfos.Count; ++i)
                        {
                            if (calleInfos[i]._eType == CalleeType.Effect)
                            {
                                EffectInfo effectInfo = (EffectInfo)calleInfos[i]._val;

                                GameObject go = MemoryPool.instance.AddObject("fx_new/" + effectInfo._effctName, MemoryPool.instance.transform);
                                // The pooled object is registered by file name without folder or
                                // extension plus "(Clone)". For example, "skill/fire_hit"
                                // registers "fire_hit(Clone)".
                                string filename = Path.GetFileNameWithoutExtension(effectInfo._effctName);
                                string goname = filename + "(Clone)";

                                MemoryPool.instance.AddObjectPartyEffectName(goname);
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Clears infos first, so callers get an empty list when any key level is missing. The list is
	/// filled with the stored entries themselves, in list order.
	/// </summary>
	public void GetCalleeInfo(ref List<CalleeInfo> infos, string animDataName, string animName, string boneName, int frame)
	{
		infos.Clear();

		if (!_triggerInfos.ContainsKey(animDataName))
			return;

		SortedDictionary<string, SortedDictionary<string, List<CalleeInfo>>> animInfo = _triggerInfos[animDataName];
		if (!animInfo.ContainsKey(animName))
			return;

		SortedDictionary<string, List<CalleeInfo>> animation = animInfo[animName];
		if (!animation.ContainsKey(boneName))
			return;

		List<CalleeInfo> calleInfos = animation[boneName];
		foreach (CalleeInfo calleInfo in calleInfos)
		{
			if (frame == calleInfo._frame)
			{
				infos.Add(calleInfo);
			}
		}
	}

    // 새로운 이팩트 출력처리.

    public static void AddEffectBySkillType(eSkillEffectType skillEffectType, EffectInfo effectInfo, GameObject goBone, Transform transform, Vector3 pos, Vector3 vecEffectTypeIconPos)
    {
        string strEffectName = string.Empty;
        Debug.Log(strEffectName);
    }

    /// <summary>
    /// True whenever the skill type has a mapped name for this callee type. ProcessTrigger always
    /// passes CalleeType.Sound.
    /// </summary>
    private static bool IsThisSkillEffectForImmun( eSkillEffectType skill_type, CalleeType callee_type)
    {
        bool bRet = false;

        string strEffectName = GetStrEffectNameBySkillType( skill_type, callee_type );
        if (strEffectName != string.Empty)
        {
            bRet = true;
        }
        return bRet;
    }

    /// <summary>
    /// Substring test of the mapped name against effect_name. For example, with STURN and Sound the
    /// mapped name is "stun_fx", so "stun_fx_big" matches but "stun" does not.
    /// </summary>
    private static bool IsThisSkillEffect(string effect_name, eSkillEffectType skill_type, CalleeType callee_type)
    {
        bool bRet = false;

        string strEffectName = GetStrEffectNameBySkillType(skill_type, callee_type);
        if( strEffectName != string.Empty && effect_name.IndexOf(strEffectName) >= 0 )
        {
            bRet = true;
        }

        return bRet;
    }

    /// <summary>
    /// Unmapped skill types and callee types other than Effect or Sound return string.Empty. Both
    /// callers treat that as no match.
    /// </summary>
    private static string GetStrEffectNameBySkillType( eSkillEffectType skill_type, CalleeType callee_type)
    {
        string strRet = string.Empty;

        if( callee_type == CalleeType.Effect )
        {
            switch( skill_type )
            {
                case eSkillEffectType.ATT_DOWN:
                    strRet = "att_dn_01";
                    break;
                case eSkillEffectType.ATT_SPEED_DOWN:
                    strRet = "att_spd_dn";
                    break;
                case eSkillEffectType.BLIND:
                    strRet = "blind_01";
                    break;
                case eSkillEffectType.SLEEP:
                    strRet = "sleep_01";
                    break;
                case eSkillEffectType.STURN:
                    strRet = "stun";
                    break;
                case eSkillEffectType.SILENCE:
                    strRet = "silence";
                    break;
                case eSkillEffectType.DEF_DOWN:
                    strRet = "def_dn_01";
                    break;
                case eSkillEffectType.COOLTIME_SLOW:
                    strRet = "att_clock_dn";
                    break;
                case eSkillEffectType.DAMAGE:
                    strRet = "att_poison"; 
                    break;
				case eSkillEffectType.FREEZE:
					strRet = "frozen_01";
					break;
            }
        }
        else if( callee_type == CalleeType.Sound )
        {
            switch( skill_type )
            {
                case eSkillEffectType.ATT_DOWN:
                    strRet = "att_dn_fx";
                    break;
                case eSkillEffectType.ATT_SPEED_DOWN:
                    strRet = "att_spd_dn_fx";
                    break;
                case eSkillEffectType.BLIND:
                    strRet = "blind_02";
                    break;
                case eSkillEffectType.SLEEP:
                    strRet = "sleep_02";
                    break;
                case eSkillEffectType.STURN:
                    strRet = "stun_fx";
                    break;
                case eSkillEffectType.SILENCE:
                    strRet = "silence_01";
                    break;
                case eSkillEffectType.DEF_DOWN:
                    strRet = "def_dn_fx";
                    break;
                case eSkillEffectType.COOLTIME_SLOW:
                    strRet = "att_clock_r";
                    break;
                case eSkillEffectType.DAMAGE:
                    strRet = "att_poison_fx"; 
                    break;
				case eSkillEffectType.FREEZE:
					strRet = "frozen_02";
					break;
            }
        }

        return strRet;
    }

    // 사용자 입력에 따른 콜백정보 처리.
    public static void ProcessTrigger(UserTriggerEvent triggerEvent)
    {
		// The character key is the BoneAnimation object's name with "(Clone)" removed, so an
		// instantiated "Knight(Clone)" looks up "Knight". The animation, bone and frame come
		// straight from the event.
		Instance.GetCalleeInfo(ref triggerInfos,
			triggerEvent.boneAnimation.name.Replace("(Clone)", string.Empty), // _charName
			triggerEvent.animationName, // _animName
			triggerEvent.boneName, // _boneName
			triggerEvent.frame ); // _frame

        GameObject goOwner = triggerEvent.boneAnimation.gameObject;
        // The battle unit is looked for two levels up. A BoneAnimation with fewer than two
        // ancestors throws here.
        GameObject goParent = triggerEvent.boneAnimation.transform.parent.parent.gameObject;
        NewBattleBase target = goParent.GetComponent<NewBattleBase>();
        P3IdleEffect p3Idle = goOwner.GetComponent<P3IdleEffect>();
        eElement eOwnerElement = eElement._None;
        // The owner element comes from the battle unit's decrypted element when there is one,
        // otherwise from the manager's eOwnerElement. If it is still _None, the P3IdleEffect
        // element is used.
        if (target != null)
        {
            eOwnerElement = (eElement)Util.Decrypt(target.ElementType);
		}
		else
		{
			eOwnerElement = Instance.eOwnerElement;
		}

        // The idle component can only fill in the element when the earlier sources produced _None.
        if (eOwnerElement == eElement._None)
        {
            if (p3Idle != null)
            {
                eOwnerElement = (eElement)p3Idle.element;
            }
        }


        // 몹은 아이들, 스탠드에 파티클이 나오지 않게 한다.
        if (triggerEvent.animationName.Equals("idle_01") || triggerEvent.animationName.Equals("battle_idle_01"))
        {
            // For the two idle animations, a disabled idle effect ends the whole call, so sounds
            // and functions at that frame are skipped too. Without a P3IdleEffect, processing
            // continues.
            if( p3Idle != null && p3Idle.EnableIdleEffect == false)
            {
                return;
            }
        }


        // These flags choose between the hero and enemy effect roots below. bIsSelfEnemy is also
        // passed to the effect manager.
        bool bIsSelfPlayer = false;
        bool bIsSelfEnemy = false;
        if (target != null)
        {
            bIsSelfPlayer = target.IsPlayer();
            bIsSelfEnemy = target.IsEnemy();
        }
        else
        {
            // 프리뷰에서는 자기팀만 하고 있을 것이다. 그래서 타겟이 우리팀 인지 적인지만 보고 처리한다.
            // 타겟이 우리랑 같은팀인지 적팀인지만 판단하는데 사용된다.
            if (Instance._IsHeroEnemy)
            {
                bIsSelfPlayer = false;
                bIsSelfEnemy = true;
            }
            else
            {
                bIsSelfPlayer = true;
                bIsSelfEnemy = false;
            }
        }

        CalleeInfo calleInfo = null;
		// Entries are handled in list order. A return inside the loop abandons any remaining
		// entries for this frame.
		for (int i = 0; i < triggerInfos.Count; ++i)
        {
            calleInfo = triggerInfos[i];
            if (calleInfo._eType == CalleeType.Effect)
            {
		        // Only the Bone and Position branches change this. Screen-root effects always pass
		        // false.
		        bool bIsKeepEffectAlive = false;
				// The global ignore flag skips only effect entries. Functions and sounds at the
				// same frame still run.
				if (P3GlobalDatas.IsIngoreEffectTrigger)
				{
					continue;
				}

                //죽어있느 상태면 패스한다.
                if ( target != null && target.IsDeadState() ) 
                {
                    continue;
                }

                EffectInfo effectInfo = (EffectInfo)calleInfo._val;
                // Without an owner object the whole call returns, not just this entry.
                if (null == goOwner)
                    return;

                Transform transform = null;
                Vector3 vecOriginPos = new Vector3(0.0f, 0.0f, 0.0f);

                if (effectInfo._eRnderType == EffectRenderType.Bone)
                {
                    EffectRenderBoneInfo boneInfo = (EffectRenderBoneInfo)effectInfo._value;
                    // A "Body" bone on a battle unit uses its body bone. Other names are looked up
                    // on the BoneAnimation. Both cases force z to -0.05, replacing the stored z.
                    if (boneInfo._boneName.Equals("Body") && target != null)
                    {
                        transform = target.goBodyBone.transform;
						vecOriginPos = new Vector3(boneInfo._pos.x, boneInfo._pos.y, -0.05f);
					}
                    else
                    {
                        transform = triggerEvent.boneAnimation.GetBoneTransform(boneInfo._boneName);
						vecOriginPos = new Vector3(boneInfo._pos.x, boneInfo._pos.y, -0.05f);
					}

                    bIsKeepEffectAlive = boneInfo.IsKeepAlive;
                }
                else if (effectInfo._eRnderType == EffectRenderType.Position)
                {
                    // The stored offset is used unchanged, relative to the animated object's
                    // transform.
                    EffectRenderPositionInfo posInfo = (EffectRenderPositionInfo)effectInfo._value;
                    transform = goOwner.transform;
                    vecOriginPos = posInfo._pos;
                    bIsKeepEffectAlive = posInfo.IsKeepAlive;
                }
                else if (effectInfo._eRnderType == EffectRenderType.AllyScreen)
                {
                    EffectRenderPositionInfo posInfo = (EffectRenderPositionInfo)effectInfo._value;
                    // AllyScreen uses the root of the owner's own side: the hero root for the
                    // player side, otherwise the mob root. Manager roots take priority over
                    // NewBattleManager's. The continue skips the generic dispatch at the end of
                    // the loop.
                    if (bIsSelfPlayer)
                    {
                        if (instance.goGlobalEffRoot_Hero != null)
						{
							transform = instance.goGlobalEffRoot_Hero.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                        else
                        {
							transform = NewBattleManager.Instance.GlobalEffectRoot_Hero.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                    }
                    else
                    {
                        if (instance.goGlobalEffRoot_Mob != null)
                        {
                            transform = instance.goGlobalEffRoot_Mob.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                        else
                        {
                            transform = NewBattleManager.Instance.GlobalEffectRoot_Enemy.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                    }
                    continue;
                }
                else if (effectInfo._eRnderType == EffectRenderType.CenterScreen)
                {
                    EffectRenderPositionInfo posInfo = (EffectRenderPositionInfo)effectInfo._value;
                    // CenterScreen ignores team. It uses the manager root when set, otherwise
                    // NewBattleManager's center root.
                    if (instance.goGlobalEffRoot_Center != null)
                    {
                        transform = instance.goGlobalEffRoot_Center.transform;
						P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
					}
                    else
                    {
                        transform = NewBattleManager.Instance.GlobalEffectRoot_Center.transform;
						P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
					}
                    continue;
                }
                else if (effectInfo._eRnderType == EffectRenderType.EnemyScreen)
                {
                    // EnemyScreen mirrors AllyScreen. A player-side owner draws on the mob root,
                    // and an enemy-side owner draws on the hero root.
                    EffectRenderPositionInfo posInfo = (EffectRenderPositionInfo)effectInfo._value;
                    if (bIsSelfPlayer)
                    {
                        if (instance.goGlobalEffRoot_Mob != null)
                        {
                            transform = instance.goGlobalEffRoot_Mob.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                        else
                        {
                            transform = NewBattleManager.Instance.GlobalEffectRoot_Enemy.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                    }
                    else
                    {
                        if (instance.goGlobalEffRoot_Hero != null)
                        {
                            transform = instance.goGlobalEffRoot_Hero.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                        else
                        {
							transform = NewBattleManager.Instance.GlobalEffectRoot_Hero.transform;
							P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, posInfo._pos, transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
						}
                    }
                    continue;
                }
                else if (effectInfo._eRnderType == EffectRenderType.TargetBody ||
                    effectInfo._eRnderType == EffectRenderType.TargetRoot ||
                    effectInfo._eRnderType == EffectRenderType.TargetWeapon)
                {
                    // Target render types are placed on other units rather than the owner. Every
                    // path through this branch ends with continue.
                    EffectRenderTargetInfo targetInfo = (EffectRenderTargetInfo)effectInfo._value;
                    GameObject goOwner2 = triggerEvent.boneAnimation.gameObject;

                    // 프리뷰용 타겟으로 연출하기 위해.
                    if (instance.goTargetForEditor != null)
                    {
						// 에디터 환경이라면 에디팅을 위해 각 캐릭터 칸으로 넘어온다. 그때는 글로벌 스킬을 써도 목표만 하나도 출력해 볼수 있도록
						BoneAnimation boneAnim = instance.goTargetForEditor.GetComponentInChildren<BoneAnimation>();
                        // In preview the effect is placed on the first BoneAnimation under the
                        // preview target, regardless of skill targeting.
                        transform = boneAnim.gameObject.transform;
						P3EffectManager.Instance.AddEffect(effectInfo._effctName, effectInfo._starTime, transform, targetInfo._pos, transform.localScale.x, effectInfo._eRnderType, targetInfo.IsKeepAlive, effectInfo._element, eOwnerElement);
					}
                    else
                    {
                        // Without a battle unit or a preview target, there is no one to target, so
                        // the entry is dropped.
                        if (target == null)
                            continue;

                        NewBattleBase targetTo = null;
						// Global skills that are not normal attacks fan out over live lists.
						// Otherwise a single resolved target is used.
						if (target.IsUsedSkillGlobalForEffect() && target.IsNormalAttack == false)
						{
							int iTargetType = 0;
							// CounterParty skills always take the type 1 path, whatever
							// SkillTargetType holds.
							if (target.readySkillType == (int)eSkillEffectType.CounterParty)
							{
								iTargetType = 1;
							}
							else
							{
								iTargetType = target.SkillTargetType;
							}

							// Type 2 places the effect on every live unit of the caster's own
							// side, without miss, resist or immunity checks.
							if (iTargetType == 2)	// 타겟 타입이 아군 전원 ( 0 : 상대방, 1 : 나 아 : 전원)
							{
								{
									if (target.IsPlayer())
									{
										for (int i2 = 0; i2 < NewBattleManager.Instance.m_CharsLiveList.Count; ++i2)
										{
											targetTo = NewBattleManager.Instance.m_CharsLiveList[i2];

											P3EffectManager.Instance.AddEffect(
												effectInfo._effctName, effectInfo._starTime, targetTo.transform, targetInfo._pos, targetTo.transform.localScale.x,
												effectInfo._eRnderType, (eSkillEffectType)target.readySkillType, targetInfo.IsKeepAlive,
												targetInfo.IsEffectIcon, effectInfo._element, eOwnerElement, bIsSelfEnemy, targetTo);
										}
									}
									else
									{
										for (int i2 = 0; i2 < NewBattleManager.Instance.m_EnemyLiveList.Count; ++i2)
										{
											targetTo = NewBattleManager.Instance.m_EnemyLiveList[i2];

											P3EffectManager.Instance.AddEffect(
												effectInfo._effctName, effectInfo._starTime, targetTo.transform, targetInfo._pos, targetTo.transform.localScale.x,
												effectInfo._eRnderType, (eSkillEffectType)target.readySkillType, targetInfo.IsKeepAlive,
												targetInfo.IsEffectIcon, effectInfo._element, eOwnerElement, bIsSelfEnemy, targetTo);
										}
									}
								}
							}
							else if (iTargetType == 1)//타겟 타입이 나 ( 0 : 상대방, 1 : 나 아 : 전원)
							{
								// On the type 1 path, a player caster's effect goes to each live
								// enemy and a non-player caster's to each live character. A skill
								// miss drops the entry. Target types other than 1 and 2 produce
								// nothing here.
								if (target.IsPlayer())
								{
									// Miss 회피 주도면 이펙트 출력을 하지 않는다.
									if (NewSkillManager.Instance.IsSkillMissState(target))
									{
										continue;
									}

									// For each target, a resisted skill shows only hit effects. An
									// immune target skips non-benefit skills whose type has a
									// mapped name.
									for (int i2 = 0; i2 < NewBattleManager.Instance.m_EnemyLiveList.Count; ++i2)
									{
										targetTo = NewBattleManager.Instance.m_EnemyLiveList[i2];

										//저항된 스킬인데 hit이펙트가 아니면 출력하지 않는다 
										if ((targetTo.IsNormalSkillResist || targetTo.IsChanceSkillResist) && IsHitEffect(effectInfo._effctName) == false)
										{
											continue;
										}

										//면역 상태일때는 이로운 스킬일때는 출력하고 이로운스킬이 아닌스킬은 출력하지 않는다.
										if (targetTo.IshaveBuff(eSkillEffectType.IMMUNE) && !NewSkillManager.Instance.IsBenefitSkill((eSkillEffectType)target.readySkillType) &&
											IsThisSkillEffectForImmun((eSkillEffectType)target.readySkillType, CalleeType.Sound))
										{
											continue;
										}

										P3EffectManager.Instance.AddEffect(
											effectInfo._effctName, effectInfo._starTime, targetTo.transform, targetInfo._pos, targetTo.transform.localScale.x,
											effectInfo._eRnderType, (eSkillEffectType)target.readySkillType, targetInfo.IsKeepAlive,
											targetInfo.IsEffectIcon, effectInfo._element, eOwnerElement, bIsSelfEnemy, targetTo);
									}
								}
								else
								{
									// Miss 회피 주도면 이펙트 출력을 하지 않는다.
									if (NewSkillManager.Instance.IsSkillMissState(target))
									{
										continue;
									}

									// The "taunt_say" effect has its offset replaced with (200, 0,
									// 0) before being placed on each character.
									if (effectInfo._effctName.Equals("taunt_say"))
									{
										targetInfo._pos = new Vector3(200.0f, 0f, 0f);
									}
									for (int i2 = 0; i2 < NewBattleManager.Instance.m_CharsLiveList.Count; ++i2)
									{
										targetTo = NewBattleManager.Instance.m_CharsLiveList[i2];

										//저항된 스킬인데 hit이펙트가 아니면 출력하지 않는다 
										if ((targetTo.IsNormalSkillResist || targetTo.IsChanceSkillResist) && IsHitEffect(effectInfo._effctName) == false)
										{
											continue;
										}

										//면역 상태일때는 이로운 스킬일때는 출력하고 이로운스킬이 아닌스킬은 출력하지 않는다.
										if (targetTo.IshaveBuff(eSkillEffectType.IMMUNE) && !NewSkillManager.Instance.IsBenefitSkill((eSkillEffectType)target.readySkillType) &&
											IsThisSkillEffectForImmun((eSkillEffectType)target.readySkillType, CalleeType.Sound))
										{
											continue;
										}

										P3EffectManager.Instance.AddEffect(
											effectInfo._effctName, effectInfo._starTime, targetTo.transform, targetInfo._pos, targetTo.transform.localScale.x,
											effectInfo._eRnderType, (eSkillEffectType)target.readySkillType, targetInfo.IsKeepAlive,
											targetInfo.IsEffectIcon, effectInfo._element, eOwnerElement, bIsSelfEnemy, targetTo);
									}
								}
							}
						}
						else
						{
							// On the single-target path, normal attacks take the target for the
							// current attack count, and skills take the skill target.
							int iAttackCount = 0;
							NewBattleBase targetAttack = null;
							if (target != null)
							{
								// NowTurnAttackCount also selects which missed flag is checked
								// further down.
								if (target.IsNormalAttack)
								{
									iAttackCount = target.NowTurnAttackCount;
									targetAttack = target.GetTarget(iAttackCount);
								}
								else
								{
									targetAttack = target.GetSkillTarget();
								}

								//스킬이나 일반공격시 Miss나 회피시 발생하지 않아야 할 이펙트를 출력하지 않는다.
								bool bIsMissState = false;
								bool bIsOnlyIgnoreDamage = false;
								// Normal attacks use the attack miss check and skills use the
								// skill miss check. Only hit-effect filtering and the later
								// skill-effect check read the result.
								if (target.IsNormalAttack)
								{
									if (NewSkillManager.Instance.IsAttackMissState(target))
									{
										bIsMissState = true;
										bIsOnlyIgnoreDamage = false;
									}
								}
								else
								{
									if (NewSkillManager.Instance.IsSkillMissState(target))
									{
										bIsMissState = true;
										bIsOnlyIgnoreDamage = false;
									}
								}

								//Target이 데미지 무시타입이면
								if (targetAttack != null && NewSkillManager.Instance.IsOnlyIgnoreDamage(targetAttack))
								{
									// An ignore-damage target counts as a miss, but
									// bIsOnlyIgnoreDamage stays true so skill-type effects are
									// still shown.
									bIsMissState = true;
									bIsOnlyIgnoreDamage = true;
								}

								// Hit effects are dropped on any miss. When iAttackCount is below
								// 2, IsMissedTarget decides; otherwise IsMissedTarget2 does.
								// Skills keep iAttackCount at 0, so they always use
								// IsMissedTarget.
								if (IsHitEffect(effectInfo._effctName))
								{
									if (bIsMissState)
									{
										continue;
									}

									if (iAttackCount < 2)
									{
										if (target.IsMissedTarget)
										{
											continue;
										}
									}
									else
									{
										if (target.IsMissedTarget2)
										{
											continue;
										}
									}
								}

								//저항된 스킬인데 hit이펙트가 아니면 출력하지 않는다 
								if (targetAttack != null && (targetAttack.IsNormalSkillResist || targetAttack.IsChanceSkillResist) && (IsHitEffect(effectInfo._effctName) == false))
								{
									continue;
								}

								//면역 상태일때는 이로운 스킬일때는 출력하고 이로운스킬이 아닌스킬은 출력하지 않는다.
								if (targetAttack != null && targetAttack.IshaveBuff(eSkillEffectType.IMMUNE) && !NewSkillManager.Instance.IsBenefitSkill((eSkillEffectType)target.readySkillType) &&
									IsThisSkillEffectForImmun((eSkillEffectType)target.readySkillType, CalleeType.Sound))
								{
									continue;
								}

								// For skills, a real miss also drops effects whose names contain
								// the mapped name for the skill's effect type. Ignore-damage
								// misses keep them.
								if (target.iUsedSkillIndex != 0)
								{
									if (bIsMissState && !bIsOnlyIgnoreDamage &&
										IsThisSkillEffect(effectInfo._effctName, target.GetSkillEffectType(), CalleeType.Sound))
									{
										continue;
									}
								}
							}
							// When no target resolves, nothing is drawn, but the loop still moves
							// to the next entry.
							if (null != targetAttack)
							{
								P3EffectManager.Instance.AddEffect(
									effectInfo._effctName, effectInfo._starTime, targetAttack.transform, targetInfo._pos, targetAttack.transform.localScale.x,
									effectInfo._eRnderType, (eSkillEffectType)target.readySkillType, targetInfo.IsKeepAlive,
									targetInfo.IsEffectIcon, effectInfo._element, eOwnerElement, bIsSelfEnemy, targetAttack);
							}
						}
                    }
                    continue;
                }
                else if (effectInfo._eRnderType == EffectRenderType.Projectile)
                {
                    // Projectiles start from the stored offset on the owner's transform and
                    // continue to the generic dispatch below.
                    EffectProjectileInfo Projectioninfo = (EffectProjectileInfo)effectInfo._value;
					vecOriginPos = Projectioninfo._pos;
					transform = goOwner.transform;
				}

				string strEffectName = effectInfo._effctName;
                
                
                // 사망처리.
                Vector3 before_pos = new Vector3(0, 280.0f, 0);
                // For the "death" animation, animation data whose name contains one of the six
                // element tags plays the stored effect. All other animation data play "death_01"
                // on the BoneAnimation's own transform instead.
                if (triggerEvent.animationName == "death")
                {
					if (triggerEvent.boneAnimation.animationData.name.Contains("6_light") ||
						triggerEvent.boneAnimation.animationData.name.Contains("5_dark") ||
						triggerEvent.boneAnimation.animationData.name.Contains("4_wind") ||
						triggerEvent.boneAnimation.animationData.name.Contains("3_earth") ||
						triggerEvent.boneAnimation.animationData.name.Contains("1_fire") ||
						triggerEvent.boneAnimation.animationData.name.Contains("2_water"))
					{

						P3EffectManager.Instance.AddEffect(strEffectName, effectInfo._starTime, transform, vecOriginPos, triggerEvent.boneAnimation.transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, false, false, null);
					}
					else
                    {
						
						P3EffectManager.Instance.AddEffect("death_01", effectInfo._starTime, triggerEvent.boneAnimation.transform, vecOriginPos, triggerEvent.boneAnimation.transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, false, false, null);
					}
				}
                else if (strEffectName == "slash01" || strEffectName == "slash11")
                    {
                    // "slash01" and "slash11" choose a mirrored variant when the character faces
                    // right.
                    bool bIsRightDirection = false;

                    // Facing right is detected when the Y Euler angle is exactly 0.
                    Vector3 vecRotation = Quaternion.ToEulerAngles(triggerEvent.boneAnimation.transform.localRotation);
                    if (vecRotation.y == 0)
                    {
                        bIsRightDirection = true;
                    }

                    //캐릭터 스크린자체 방향설정에 대한 이펙트유무검사.
                    if (triggerEvent.boneAnimation.transform.parent != null
                        && triggerEvent.boneAnimation.transform.parent.parent != null)
                    {
                        //screen->Ingame_top->npcparent의 방향설정과 char bonebase의 방향설정 검사.
                        Vector3 parentScale = triggerEvent.boneAnimation.transform.parent.parent.localScale;
                        // A negative X scale two levels up also counts as facing right, even if
                        // the rotation test failed.
                        if (parentScale.x < 0)
                        {
                            bIsRightDirection = true;
                        }
                    }


                    if (bIsRightDirection)
                    {
                        // For example, "slash01" becomes "slash01R" when facing right.
                        strEffectName += "R";
                    }

					P3EffectManager.Instance.AddEffect(strEffectName, effectInfo._starTime, transform, vecOriginPos, triggerEvent.boneAnimation.transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, null);
				}
				else
				{
					// Only this generic path passes the battle unit itself to the effect manager.
					P3EffectManager.Instance.AddEffect(strEffectName, effectInfo._starTime, transform, vecOriginPos, triggerEvent.boneAnimation.transform.localScale.x, effectInfo._eRnderType, effectInfo._element, eOwnerElement, bIsKeepEffectAlive, bIsSelfEnemy, target);
				}

			}
			else if (calleInfo._eType == CalleeType.Func)
            {
                if (P3GlobalDatas.IsIngoreFunctionTrigger)
                {
                    continue;
                }

                // A non-empty event tag sets the unit's hit action type. A tag that is not an
                // eHitActiontype name throws.
                if (triggerEvent.tag.Length > 0 && target != null)
				{
					target.HitActionType = (eHitActiontype)System.Enum.Parse(typeof(eHitActiontype), triggerEvent.tag);
				}

                FunctionInfo funcInfo = (FunctionInfo)calleInfo._val;

                // GetMethod looks the name up among the public methods of TriggerFunctionList's
                // runtime type. An unknown name returns null, and the next line then throws.
                System.Type t = TriggerFunctionList.Instance.GetType();
                MethodInfo m = t.GetMethod(funcInfo._funcName);
                ParameterInfo[] pi = m.GetParameters();                
                // A method with a single GameObject parameter receives the animated object. Any
                // other method is invoked without arguments, which throws if it declares
                // parameters.
                if (pi.Length == 1 && pi[0].ParameterType.Name == "GameObject")
                {
                    // func에 gameobject를 인자로 넘겨줄 경우.
                    object[] parameters = { triggerEvent.boneAnimation.gameObject};
                    m.Invoke(TriggerFunctionList.Instance, parameters);
                }
                else
                {
                    m.Invoke(TriggerFunctionList.Instance, null);
                }
            }
            else if (calleInfo._eType == CalleeType.Skill_bg_color)
            {
                // With a battle unit, the expected skill animation name is built from the unit's
                // table row. For example, default_skill_ani 3 gives "skill_03", and 0 or less
                // gives "skill_02". The color is applied only when that name equals the entry's
                // animation name.
                SkillBgColorInfo info = (SkillBgColorInfo)calleInfo._val;
                if (target)
                {
                    string tempstr = string.Empty;

                    // Skill index 1 reads the first default skill animation. Any other index,
                    // including 0, reads the second.
                    if (target.iUsedSkillIndex == 1)
                    {
                        if (target.IsTypeCharacter())
                        {
                            P3Character player = (P3Character)target._P3Base;
                            if (player.tiCharacter.default_skill_ani > 0)
                                tempstr = string.Format("skill_{0:D02}", player.tiCharacter.default_skill_ani);
                            else
                                tempstr = string.Format("skill_02");
                        }
                        else
                        {
                            P3Monster mob = (P3Monster)target._P3Base;
                            if (mob.tiMonster.default_skill_ani > 0)
                                tempstr = string.Format("skill_{0:D02}", mob.tiMonster.default_skill_ani);
                            else
                                tempstr = string.Format("skill_02");
                        }
                    }
                    else
                    {
                        if (target.IsTypeCharacter())
                        {
                            P3Character player = (P3Character)target._P3Base;
                            if (player.tiCharacter.default_skill2_ani > 0)
                                tempstr = string.Format("skill_{0:D02}", player.tiCharacter.default_skill2_ani);
                            else
                                tempstr = string.Format("skill_02");
                        }
                        else
                        {
                            P3Monster mob = (P3Monster)target._P3Base;
                            if (mob.tiMonster.default_skill2_ani > 0)
                                tempstr = string.Format("skill_{0:D02}", mob.tiMonster.default_skill2_ani);
                            else
                                tempstr = string.Format("skill_02");
                        }
                    }

                    // Entries for other skill animations on the same character are ignored here.
                    if (tempstr.Equals(info._aniName))
                    {
                        target.SkillBgColor = info.color;
                    }
                }
                else
                {
                    // Without a battle unit, the color is always recorded. The fade runs only when
                    // a SkillFadeForEditor exists and the preview skill name matches the entry.
                    instance.SkillBgColorForEditor = info.color;
                    Instance.skillfadeforeditor = UnityEngine.Object.FindObjectOfType<SkillFadeForEditor>();
                    if (Instance.skillfadeforeditor != null && Instance.skillaniname_foreditor == info._aniName)
                    {
                        instance.skillfadeforeditor.skillfade();
                    }
                }
            }
            else if (calleInfo._eType == CalleeType.Sound)
            {
                // Sounds go through the same miss filtering as target effects before the element
                // check.
                int iAttackCount = 0;
                NewBattleBase targetAttack = null;
                SoundInfo soundInfo = (SoundInfo)calleInfo._val;

                if (target)
                {
                    if (target.IsNormalAttack)
                    {
                        iAttackCount = target.NowTurnAttackCount;
                        targetAttack = target.GetTarget(iAttackCount);
                    }
                    else
                    {
                        targetAttack = target.GetSkillTarget();
                    }

                    bool bIsMissState = false;
                    bool bIsOnlyIgnoreDamage = false;
                    // A positive skill index takes the skill rules. Index 0 takes the normal
                    // attack rules, where either an attack miss or an ignore-damage target counts
                    // as a miss.
                    if (target.iUsedSkillIndex > 0)
                    {
                        //스킬시에 
                        //Miss나 회피시 발생하지 않아야 할 사운드를 출력하지 않는다.						
                        if (NewSkillManager.Instance.IsSkillMissState(target))
                        {
                            bIsMissState = true;
                        }
                        else
                        {
                            //$Usedskill타겟타입이 적 전체이고 파티클타입이 Basic, Projectile, P1,2,4일때만 수행
                            if (target.SkillTargetType == (int)NewSkillManager.SkillTargetType.Enemy)	// 상대
                            {
                                // Against enemies, projectile-scope skills treat IsIgnoreSound's
                                // result as a miss. Scope 0 counts an ignore-damage target as a
                                // miss.
                                if (target.SkillScopeType == (int)NewSkillManager.SkillScopeType.Projectile)
                                {
                                    if (NewSkillManager.Instance.IsIgnoreSound(target.IsPlayer()))//접두사가 ignore가 아니면 생성하지 않아야 하는 사운드
                                    {
                                        bIsMissState = true;
                                    }
                                }
                                else if (target.SkillScopeType == 0)
                                {
                                    //단일공격일이고 데미지를 입지 않는 케릭터의 경우
                                    if (targetAttack != null && NewSkillManager.Instance.IsOnlyIgnoreDamage(targetAttack))
                                    {
                                        bIsMissState = true;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        //스킬이나 일반공격시 Miss나 회피시 발생하지 않아야 할 이펙트를 출력하지 않는다.
                        if (NewSkillManager.Instance.IsAttackMissState(target) || (targetAttack != null && NewSkillManager.Instance.IsOnlyIgnoreDamage(targetAttack)))
                        {
                            bIsMissState = true;
                        }
                    }

                    // Hit sounds are filtered by name through IsHitEffect, like hit effects,
                    // including the missed-target checks by attack count.
                    if (IsHitEffect(soundInfo._soundName))
                    {
                        if (bIsMissState)
                        {
                            continue;
                        }

                        if (iAttackCount < 2)
                        {
                            if (target.IsMissedTarget)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            if (target.IsMissedTarget2)
                            {
                                continue;
                            }
                        }
                    }

                    // On a skill miss, sounds whose names contain the mapped name for the skill's
                    // effect type are dropped.
                    if ((target.iUsedSkillIndex != 0) && bIsMissState && IsThisSkillEffect(soundInfo._soundName, target.GetSkillEffectType(), CalleeType.Sound))
                    {
                        continue;
                    }
                }

                // A sound plays when its element is _None or equals the owner's element. For
                // example, a fire-only sound stays silent for a water unit.
                if (target)
                {
                    if ((eElement)Util.Decrypt(target.ElementType) == soundInfo._element || soundInfo._element == eElement._None)
                    {
                        P3SoundPlayer.Instance.PlaySound(soundInfo._soundType, null);
                    }
                }
                else
                {
                    if (eOwnerElement == soundInfo._element || soundInfo._element == eElement._None)
                    {
                        P3SoundPlayer.Instance.PlaySound(soundInfo._soundType, null);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Case-sensitive substring test, so "fx_hit_01" and also "white_glow" count as hit effects.
    /// </summary>
    public static bool IsHitEffect(string effect_name)
    {
        bool bRet = false;
        int index = effect_name.IndexOf("hit");
        if (index >= 0)
        {
            bRet = true;
        }

        return bRet;
    }

    /// <summary>
    /// Substring test for "attack" anywhere in the animation name.
    /// </summary>
    public static bool IsAttAnimation(string animation_name)
    {
        bool bRet = false;
        int index = animation_name.IndexOf("attack");
        if (index >= 0)
        {
            bRet = true;
        }

        return bRet;
    }

    public static bool IsDebufEffect(string effect_name)
    {
        bool bRet = false;

        return bRet;
    }

    #endregion
}
#endregion
