/*
 * Builds per-character lookup tables and uses them to reskin a character's CharCostume. Each table
 * maps a hair, accessory, tail, costume or weapon choice to a list of bone-name and texture-name
 * pairs. Awake fills these tables and a hair tint palette. The atlas and pivot lists are
 * serialized and grow through init_CharAtlas and init_CharPivot; GetCharAtlas resolves an atlas
 * from them by char type, costume type and name. The Change methods take a GameObject's
 * CharCostume, hide or restore the affected parts where needed, clear its replace list, queue one
 * entry per pair with the atlas found, and end with one Chage call. A static Instance property
 * finds or creates the component that holds this shared state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using SmoothMoves;

/// <summary>
/// Being a MonoBehaviour, Unity serializes the two lists with it and calls Awake to build the
/// dictionaries. The dictionaries belong to each instance, while Instance exposes one of them
/// through a static field.
/// </summary>
public class CharGenerator : MonoBehaviour
{
    /// <summary>
    /// Atlas registry searched by char type in GetCharAtlasData, and appended to by init_CharAtlas.
    /// Unity serializes this list with the component, so entries registered before a save are
    /// present when the object loads.
    /// </summary>
    [SerializeField]
    public List<CharAtlasData> _charAtlasData = new List<CharAtlasData>();

    /// <summary>
    /// Pivot entries, one per BoneAnimationData passed to init_CharPivot. GetPivotData returns the
    /// first entry whose IsContainsCharType matches, so insertion order decides which entry wins
    /// when two match.
    /// </summary>
    [SerializeField]
    public List<CharPivotData> _charPivotData = new List<CharPivotData>();

    /// <summary>
    /// Hair table: char type, then the hair name, then bone/texture pairs. The hair name is the
    /// eHair member's ToString, so eHair.Bob gives "Bob". Unity does not serialize Dictionary
    /// fields, so this and the four tables below start empty on load until Awake fills them.
    /// Instance treats a nonzero Count here as proof that they are built.
    /// </summary>
    public Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>> _CharHairData = new Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>>();
    /// <summary>
    /// Accessory table keyed by eAccessory names. Only Kids, Boy and Women get entries, so indexing
    /// it with Men throws KeyNotFoundException.
    /// </summary>
    public Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>> _CharAccessoryData = new Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>>();    
    /// <summary>
    /// Tail table keyed by eAccessoryTail names, filled for Kids, Boy and Women only. Each tail
    /// maps to a single "Tale" bone entry.
    /// </summary>
    public Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>> _CharAccessoryTail = new Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>>();    
    /// <summary>
    /// Costume table keyed by eCostume names. Kids and Boy hold Cos1 to Cos10, Women also holds
    /// Maid and Vampire, and Men holds only Cos1. Any other costume name for Men is a missing key.
    /// </summary>
    public Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>> _CharCostumeData = new Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>>();
    /// <summary>
    /// Weapon table keyed by eParts names. All four char types hold Weapon1 to Weapon3, and Men
    /// also holds Weapon_Farmer.
    /// </summary>
    public Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>> _CharPartsData = new Dictionary<eCharacterType, Dictionary<string, List<TextureNameData>>>();
    
    /// <summary>
    /// Backing field of Instance. Because it is static, every caller of Instance shares whichever
    /// component it first finds or creates.
    /// </summary>
    private static CharGenerator instance = null;    
    /// <summary>
    /// Hair tint palette indexed directly by (int)eHairColor, so any colour passed in must have an
    /// int value below 22 or the index throws IndexOutOfRangeException. Slot 0 is never written and
    /// keeps default(Color), which is (0,0,0,0). Slots 1 to 21 are set in InitHairColorTable.
    /// </summary>
    private Color[] arrHairColor = new Color[(int)22];

    /// <summary>
    /// Lazily resolves the shared component: first the cached field, then a scene search, and a new
    /// GameObject only when both come up empty.
    /// </summary>
    public static CharGenerator Instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed object as null, so a destroyed cached
            // instance triggers a fresh search instead of being returned.
            if (instance == null)
            {
                // FindObjectOfType returns an active CharGenerator already loaded, if there is
                // one. That component's own Awake has already built its tables.
                instance = FindObjectOfType(typeof(CharGenerator)) as CharGenerator;               
                if (instance == null)
                {
                    // Reached only when no component exists in the loaded scenes.
                    GameObject k_obj = new GameObject("_CharGenerator");
                    // Outside the editor the new object is destroyed and no component is added, so
                    // there the getter returns null unless the scene search found one.
                    if (!Application.isEditor)
                    {
                        DestroyObject(k_obj);
                    }
                    else
                    {
                        // AddComponent runs Awake immediately on the new active object, so the
                        // tables are already built when the check below reads _CharHairData.Count.
                        instance = k_obj.AddComponent<CharGenerator>();
                    }
                    // Count > 0 short-circuits the ||, so LoadTable is skipped once Awake has
                    // filled the tables. Running it after Awake would make Dictionary.Add throw
                    // ArgumentException on char type keys that are already present. LoadTable only
                    // runs when the hair table is still empty.
                    if (instance != null && (instance._CharHairData.Count > 0 || instance.LoadTable() == true))
                    {
                        Debug.Log("Success Load CharGenerator Table");
                    }
                    else if (instance != null)
                    {
                        Debug.LogError("Failed Load CharGenerator Table");
                    }
                    // Keeps the created object across scene loads, so the static field goes on
                    // pointing at a live component.
                    DontDestroyOnLoad(k_obj);
                }
            }
            // Null when no component was found and the code is not running in the editor.
            return instance;
        }
    }

    /// <summary>
    /// Fills the Kids hair table with eight styles, Bob to Style8, and must run only once per
    /// instance because the Add below throws if Kids is already a key. Each list pairs the bone to
    /// reskin with its texture name. For example, Bob swaps Hair_back_C to back_c_01, Hair_front to
    /// front_01 and Hair_side to side_01.
    /// </summary>
    private void InitKidHairTable()
    {
        _CharHairData.Add(eCharacterType.Kids, new Dictionary<string, List<TextureNameData>>());

        // Fetches the inner dictionary just added, so the styles below land under the Kids key.
        Dictionary<string, List<TextureNameData>> kDic = _CharHairData[eCharacterType.Kids];

        // Each style gets a fresh list. Reusing one list object would make every style key share
        // and accumulate the same entries.
        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_01"));
        kList.Add(InsertTextureNameData("Hair_front", "front_01"));
        kList.Add(InsertTextureNameData("Hair_side", "side_01"));
        // Keyed by the enum member's name. ChangeHair and ChangeCostume look styles up with
        // Hair.ToString(), so the key text must match that exactly.
        kDic.Add(eHair.Bob.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_bottom_R", "bottom_r_02"));
        kList.Add(InsertTextureNameData("Hair_bottom_L", "bottom_l_02"));
        kList.Add(InsertTextureNameData("Hair_front", "front_02"));
        kList.Add(InsertTextureNameData("Hair", "hair_02"));
        // Style lists differ in length and in which bones they name, and a hair change gives
        // textures only to the bones listed. Braids, for example, touches four bones, including
        // both Hair_bottom ones.
        kDic.Add(eHair.Braids.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_03"));
        kList.Add(InsertTextureNameData("Hair_front", "front_03"));
        kList.Add(InsertTextureNameData("Hair", "hair_03"));
        kDic.Add(eHair.Long.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_04"));
        kList.Add(InsertTextureNameData("Hair", "hair_04"));
        kList.Add(InsertTextureNameData("Hair_top_C", "top_c_04"));
        kDic.Add(eHair.BraidedBun.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_05"));
        kList.Add(InsertTextureNameData("Hair", "hair_05"));
        kList.Add(InsertTextureNameData("Hair_top_L", "top_l_05"));
        kList.Add(InsertTextureNameData("Hair_top_R", "top_r_05"));
        kDic.Add(eHair.Mandu.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_06"));
        kList.Add(InsertTextureNameData("Hair_front", "front_06"));
        kList.Add(InsertTextureNameData("Hair_side", "side_06"));
        kDic.Add(eHair.LongPerm.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_07"));
        kList.Add(InsertTextureNameData("Hair", "hair_07"));
        kList.Add(InsertTextureNameData("Hair_top_L", "top_l_07"));
        kList.Add(InsertTextureNameData("Hair_top_R", "top_r_07"));
        kDic.Add(eHair.Style7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_08"));
        kList.Add(InsertTextureNameData("Hair_front", "front_08"));
        kDic.Add(eHair.Style8.ToString(), kList);
    }

    /// <summary>
    /// Boy hair table. It has the same eight style keys as Kids but points at the *_boy_* textures,
    /// and no style here uses the back, bottom or top bones.
    /// </summary>
    private void InitBoyHairTable()
    {
        _CharHairData.Add(eCharacterType.Boy, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharHairData[eCharacterType.Boy];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_01"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_01"));
        kList.Add(InsertTextureNameData("Hair_side", "side_boy_01"));
        kDic.Add(eHair.Bob.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_02"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_02"));
        kList.Add(InsertTextureNameData("Hair_side", "side_boy_02"));
        kDic.Add(eHair.Braids.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_03"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_03"));
        kList.Add(InsertTextureNameData("Hair_side", "side_boy_03"));
        kDic.Add(eHair.Long.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_04"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_04"));
        kDic.Add(eHair.BraidedBun.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_05"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_05"));
        kDic.Add(eHair.Mandu.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_06"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_06"));
        kDic.Add(eHair.LongPerm.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair", "hair_boy_07"));
        // Style7 for Boy swaps only the Hair bone.
        kDic.Add(eHair.Style7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_08"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_08"));
        kDic.Add(eHair.Style8.ToString(), kList);
    }

    /// <summary>
    /// Women hair table. The eight shared styles match the Kids table entry for entry, and a
    /// Vampire style that only Women have is added at the end.
    /// </summary>
    private void InitWomanHairTable()
    {
        _CharHairData.Add(eCharacterType.Women, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharHairData[eCharacterType.Women];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_01"));
        kList.Add(InsertTextureNameData("Hair_front", "front_01"));
        kList.Add(InsertTextureNameData("Hair_side", "side_01"));
        kDic.Add(eHair.Bob.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_bottom_R", "bottom_r_02"));
        kList.Add(InsertTextureNameData("Hair_bottom_L", "bottom_l_02"));
        kList.Add(InsertTextureNameData("Hair_front", "front_02"));
        kList.Add(InsertTextureNameData("Hair", "hair_02"));
        kDic.Add(eHair.Braids.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_03"));
        kList.Add(InsertTextureNameData("Hair_front", "front_03"));
        kList.Add(InsertTextureNameData("Hair", "hair_03"));
        kDic.Add(eHair.Long.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_04"));
        kList.Add(InsertTextureNameData("Hair", "hair_04"));
        kList.Add(InsertTextureNameData("Hair_top_C", "top_c_04"));
        kDic.Add(eHair.BraidedBun.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_05"));
        kList.Add(InsertTextureNameData("Hair", "hair_05"));
        kList.Add(InsertTextureNameData("Hair_top_L", "top_l_05"));
        kList.Add(InsertTextureNameData("Hair_top_R", "top_r_05"));
        kDic.Add(eHair.Mandu.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_06"));
        kList.Add(InsertTextureNameData("Hair_front", "front_06"));
        kList.Add(InsertTextureNameData("Hair_side", "side_06"));
        kDic.Add(eHair.LongPerm.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_07"));
        kList.Add(InsertTextureNameData("Hair", "hair_07"));
        kList.Add(InsertTextureNameData("Hair_top_L", "top_l_07"));
        kList.Add(InsertTextureNameData("Hair_top_R", "top_r_07"));
        kDic.Add(eHair.Style7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "back_c_08"));
        kList.Add(InsertTextureNameData("Hair_front", "front_08"));
        kDic.Add(eHair.Style8.ToString(), kList);

        // Vampire texture names are capitalised, unlike the other styles here, and are passed
        // through exactly as written, case included. ChangeCostume reads these from the W_Hair
        // atlas rather than from the tinted default hair atlas.
        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_back_C", "Back_c_Vampire"));
        kList.Add(InsertTextureNameData("Hair_front", "Front_Vampire"));
        kDic.Add(eHair.Vampire.ToString(), kList);
    }

    /// <summary>
    /// Men hair table. Bob to Mandu reuse the Boy textures, and LongPerm, Style7 and Style8 swap
    /// only the Hair bone. Farmer is a Men-only style whose textures ChangeCostume reads from the
    /// M_Hair atlas.
    /// </summary>
    private void InitMenHairTable()
    {
        _CharHairData.Add(eCharacterType.Men, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharHairData[eCharacterType.Men];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_01"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_01"));
        kList.Add(InsertTextureNameData("Hair_side", "side_boy_01"));
        kDic.Add(eHair.Bob.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_02"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_02"));
        kList.Add(InsertTextureNameData("Hair_side", "side_boy_02"));
        kDic.Add(eHair.Braids.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_03"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_03"));
        kList.Add(InsertTextureNameData("Hair_side", "side_boy_03"));
        kDic.Add(eHair.Long.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_04"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_04"));
        kDic.Add(eHair.BraidedBun.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair_front", "front_boy_05"));
        kList.Add(InsertTextureNameData("Hair", "hair_boy_05"));
        kDic.Add(eHair.Mandu.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair", "hair_boy_06"));        
        kDic.Add(eHair.LongPerm.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair", "hair_boy_07"));
        kDic.Add(eHair.Style7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair", "hair_boy_08"));
        kDic.Add(eHair.Style8.ToString(), kList);

        // Farmer lists Hair before Hair_front, while the other styles here put Hair_front first.
        // Pairs are queued in list order.
        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Hair", "hair_Farmer"));
        kList.Add(InsertTextureNameData("Hair_front", "front_Farmer"));
        kDic.Add(eHair.Farmer.ToString(), kList);
    }

    /// <summary>
    /// Fills the tint palette that ChangeHair and ChangeCostume write into _EmisColor on a
    /// character's copied hair material. Each Color32 converts to Color by dividing its channels by
    /// 255, so (44,112,175,255) becomes about (0.173, 0.439, 0.686, 1.0).
    /// </summary>
    private void InitHairColorTable()
    {
        // Slots 1 and 5 end up equal. Color.white and Color32(255,255,255,255) both convert to
        // (1,1,1,1).
        arrHairColor[1] = Color.white;//white
        arrHairColor[2] = (Color)new Color32(44,112,175,255);
        arrHairColor[3] = (Color)new Color32(9,128,164,255); ;
        arrHairColor[4] = (Color)new Color32(245,207,147,255); ;
        arrHairColor[5] = (Color)new Color32(255,255,255,255);
        arrHairColor[6] = (Color)new Color32(139,79,39,255);
        arrHairColor[7] = (Color)new Color32(63,38,32,255);
        arrHairColor[8] = (Color)new Color32(39,46,101,255);
        arrHairColor[9] = (Color)new Color32(53,30,40,255);
        arrHairColor[10] = (Color)new Color32(41,137,71,255);
        arrHairColor[11] = (Color)new Color32(80,196,118,255);
        arrHairColor[12] = (Color)new Color32(206,206,206,255);
        arrHairColor[13] = (Color)new Color32(181,181,181,255);
        arrHairColor[14] = (Color)new Color32(255,110,41,255);
        arrHairColor[15] = (Color)new Color32(242,124,124,255);
        arrHairColor[16] = (Color)new Color32(183,117,177,255);
        arrHairColor[17] = (Color)new Color32(122, 51, 124, 255);
        arrHairColor[18] = (Color)new Color32(226, 57, 111, 255);
        arrHairColor[19] = (Color)new Color32(175, 22, 22, 255);
        arrHairColor[20] = (Color)new Color32(175, 110, 50, 255);
        arrHairColor[21] = (Color)new Color32(242, 171, 11, 255);
    }

    /// <summary>
    /// The body is empty. Skin textures are built by formula in ChangeSkin and ChangeCostume rather
    /// than read from a table.
    /// </summary>
    private void InitSkinTable()
    {
    }

    /// <summary>
    /// Kids accessory table, Acc1 to Acc14. Acc1 and Acc2 swap only Face_acc. The Head_acc entries
    /// swap Head_acc, and Acc3 to Acc5, Acc12 and Acc13 also swap Head_acc_back. ChangeEquip treats
    /// Acc1 as no accessory and never queues its entry.
    /// </summary>
    private void InitKidAccessory()
    {
        _CharAccessoryData.Add(eCharacterType.Kids, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharAccessoryData[eCharacterType.Kids];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Face_acc", "Face_acc_01"));
        kDic.Add(eAccessory.Acc1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Face_acc", "Face_acc_02"));
        kDic.Add(eAccessory.Acc2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_01"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_01"));
        kDic.Add(eAccessory.Acc3.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_02"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_02"));
        kDic.Add(eAccessory.Acc4.ToString(), kList);        

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_03"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_03"));
        kDic.Add(eAccessory.Acc5.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_04"));
        kDic.Add(eAccessory.Acc6.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_05"));
        kDic.Add(eAccessory.Acc7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_06"));
        kDic.Add(eAccessory.Acc8.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_07"));
        kDic.Add(eAccessory.Acc9.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_08"));
        kDic.Add(eAccessory.Acc10.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_09"));
        kDic.Add(eAccessory.Acc11.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_10"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_10"));
        kDic.Add(eAccessory.Acc12.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_11"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_11"));
        kDic.Add(eAccessory.Acc13.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_12"));
        kDic.Add(eAccessory.Acc14.ToString(), kList);
    }

    /// <summary>
    /// Boy accessory table, with the same fourteen entries as Kids.
    /// </summary>
    private void InitBoyAccessory()
    {
        _CharAccessoryData.Add(eCharacterType.Boy, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharAccessoryData[eCharacterType.Boy];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Face_acc", "Face_acc_01"));
        kDic.Add(eAccessory.Acc1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Face_acc", "Face_acc_02"));
        kDic.Add(eAccessory.Acc2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_01"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_01"));
        kDic.Add(eAccessory.Acc3.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_02"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_02"));
        kDic.Add(eAccessory.Acc4.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_03"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_03"));
        kDic.Add(eAccessory.Acc5.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_04"));
        kDic.Add(eAccessory.Acc6.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_05"));
        kDic.Add(eAccessory.Acc7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_06"));
        kDic.Add(eAccessory.Acc8.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_07"));
        kDic.Add(eAccessory.Acc9.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_08"));
        kDic.Add(eAccessory.Acc10.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_09"));
        kDic.Add(eAccessory.Acc11.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_10"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_10"));
        kDic.Add(eAccessory.Acc12.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_11"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_11"));
        kDic.Add(eAccessory.Acc13.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_12"));
        kDic.Add(eAccessory.Acc14.ToString(), kList);
    }

    /// <summary>
    /// Women accessory table: the Kids entries plus a Vampire key. Men gets no accessory table at
    /// all.
    /// </summary>
    private void InitWomanAccessory()
    {
        _CharAccessoryData.Add(eCharacterType.Women, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharAccessoryData[eCharacterType.Women];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Face_acc", "Face_acc_01"));
        kDic.Add(eAccessory.Acc1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Face_acc", "Face_acc_02"));
        kDic.Add(eAccessory.Acc2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_01"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_01"));
        kDic.Add(eAccessory.Acc3.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_02"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_02"));
        kDic.Add(eAccessory.Acc4.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_03"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_03"));
        kDic.Add(eAccessory.Acc5.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_04"));
        kDic.Add(eAccessory.Acc6.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_05"));
        kDic.Add(eAccessory.Acc7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_06"));
        kDic.Add(eAccessory.Acc8.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_07"));
        kDic.Add(eAccessory.Acc9.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_08"));
        kDic.Add(eAccessory.Acc10.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_09"));
        kDic.Add(eAccessory.Acc11.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_10"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_10"));
        kDic.Add(eAccessory.Acc12.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_11"));
        kList.Add(InsertTextureNameData("Head_acc_back", "Head_acc_back_11"));
        kDic.Add(eAccessory.Acc13.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_12"));
        kDic.Add(eAccessory.Acc14.ToString(), kList);

        // Women-only key. Choosing eAccessory.Vampire for any other char type is a missing key at
        // lookup.
        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_Vampire"));
        kDic.Add(eAccessory.Vampire.ToString(), kList);
    }

    /// <summary>
    /// Kids costume table, Cos1 to Cos10. Each list names the clothing bones that costume covers,
    /// between five and nine of them.
    /// </summary>
    private void InitKidCostume()
    {
        _CharCostumeData.Add(eCharacterType.Kids, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharCostumeData[eCharacterType.Kids];

        // Cos1's body texture is lower-case body_cos_01, while Cos2 onward use Body_cos_NN. Names
        // are passed through exactly as written, case included.
        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "body_cos_01"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_01"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_01"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_01"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_01"));
        kDic.Add(eCostume.Cos1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_02"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_02"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_02"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_02"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_02"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_02"));
        kDic.Add(eCostume.Cos2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_03"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_03"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_03"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_03"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_03"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_03"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_03"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_03"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_03"));
        kDic.Add(eCostume.Cos3.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_04"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_04"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_04"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_04"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_04"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_04"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_04"));
        kDic.Add(eCostume.Cos4.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_05"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_05"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_05"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_05"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_05"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_05"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_05"));
        kDic.Add(eCostume.Cos5.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_06"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_06"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_06"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_06"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_06"));
        kDic.Add(eCostume.Cos6.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_07"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_07"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_07"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_07"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_07"));
        kDic.Add(eCostume.Cos7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_08"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_08"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_08"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_08"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_08"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_08"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_08"));
        kDic.Add(eCostume.Cos8.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_09"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_09"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_09"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_09"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_09"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_09"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_09"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_09"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_09"));
        kDic.Add(eCostume.Cos9.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_10"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_10"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_10"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_10"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_10"));
        kDic.Add(eCostume.Cos10.ToString(), kList);
    }

    /// <summary>
    /// Boy costume table, Cos1 to Cos10, all pointing at *_boy_cos_* textures. Cos3 to Cos9 cover
    /// all nine clothing bones.
    /// </summary>
    private void InitBoyCostume()
    {
        _CharCostumeData.Add(eCharacterType.Boy, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharCostumeData[eCharacterType.Boy];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_01"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_01"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_01"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_01"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_01"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_01"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_01"));
        kDic.Add(eCostume.Cos1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_02"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_02"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_02"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_02"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_02"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_02"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_02"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_02"));
        kDic.Add(eCostume.Cos2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_03"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_03"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_03"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_03"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_03"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_03"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_03"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_03"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_03"));
        kDic.Add(eCostume.Cos3.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_04"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_04"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_04"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_04"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_04"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_04"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_04"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_04"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_04"));
        kDic.Add(eCostume.Cos4.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_05"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_05"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_05"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_05"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_05"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_05"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_05"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_05"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_05"));
        kDic.Add(eCostume.Cos5.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_06"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_06"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_06"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_06"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_06"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_06"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_06"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_06"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_06"));
        kDic.Add(eCostume.Cos6.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_07"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_07"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_07"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_07"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_07"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_07"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_07"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_07"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_07"));
        kDic.Add(eCostume.Cos7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_08"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_08"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_08"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_08"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_08"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_08"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_08"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_08"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_08"));
        kDic.Add(eCostume.Cos8.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_09"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_09"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_09"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_boy_cos_09"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_09"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_09"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_09"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_09"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_09"));
        kDic.Add(eCostume.Cos9.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_boy_cos_10"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_boy_cos_10"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_boy_cos_10"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_boy_cos_10"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_boy_cos_10"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_boy_cos_10"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_boy_cos_10"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_boy_cos_10"));
        kDic.Add(eCostume.Cos10.ToString(), kList);

    }

    /// <summary>
    /// Women costume table: Cos1 to Cos10 plus Maid and Vampire. Cos1, Cos4 and Cos9 are also the
    /// costumes for which HideCheckWomenBeast shows the Beast bone.
    /// </summary>
    private void InitWomanCostume()
    {
        _CharCostumeData.Add(eCharacterType.Women, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharCostumeData[eCharacterType.Women];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_01"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_01"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_01"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_01"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_01"));
        kDic.Add(eCostume.Cos1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_02"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_02"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_02"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_02"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_02"));
        kDic.Add(eCostume.Cos2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_03"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_03"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_03"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_03"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_03"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_03"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_03"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_03"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_03"));
        kDic.Add(eCostume.Cos3.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_04"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_04"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_04"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_04"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_04"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_04"));
        kDic.Add(eCostume.Cos4.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_05"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_05"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_05"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_05"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_05"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_05"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_05"));        
        kDic.Add(eCostume.Cos5.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_06"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_06"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_06"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_06"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_06"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_06"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_06"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_06"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_06"));
        kDic.Add(eCostume.Cos6.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_07"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_07"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_07"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_07"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_cos_07"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_07"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_07"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_07"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_cos_07"));
        kDic.Add(eCostume.Cos7.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_08"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_08"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_08"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_08"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_08"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_08"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_08"));
        kDic.Add(eCostume.Cos8.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_09"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_09"));        
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_09"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_09"));
        kDic.Add(eCostume.Cos9.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_10"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_10"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_10"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_10"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_10"));
        kDic.Add(eCostume.Cos10.ToString(), kList);

        // Maid carries its own Head_acc and Tale entries. ChangeEquip skips its accessory and tail
        // step for Maid, so these entries are not overwritten by the chosen accessory or tail.
        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_cos_maid"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_cos_maid"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_cos_maid"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_cos_maid"));        
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_cos_maid"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_cos_maid"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_cos_maid"));
        // In ChangeEquip this bone name contains "acc", which switches the atlas to the accessory
        // atlas. The Tale entry after it is then read from that same accessory atlas.
        kList.Add(InsertTextureNameData("Head_acc", "Head_acc_maid"));
        kList.Add(InsertTextureNameData("Tale", "Tale_maid"));
        kDic.Add(eCostume.Maid.ToString(), kList);

        // Vampire also swaps a "muffler" bone that no other costume list names.
        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_Vampire"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_Vampire"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_Vampire"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_Vampire"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_Vampire"));
        kList.Add(InsertTextureNameData("muffler", "Muffler_Vampire"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_Vampire"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_Vampire"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_Vampire"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_Vampire"));
        kDic.Add(eCostume.Vampire.ToString(), kList);

    }

    /// <summary>
    /// Men costume table holds only Cos1, the Farmer outfit, which includes Cap and Capback bones.
    /// ChangeEquip sends Cos1 down its bare-body branch, and that branch still queues this whole
    /// list from the costume atlas.
    /// </summary>
    private void InitMenCostume()
    {
        _CharCostumeData.Add(eCharacterType.Men, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharCostumeData[eCharacterType.Men];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Body_cos", "Body_Farmer"));
        kList.Add(InsertTextureNameData("Cap", "Cap_Farmer"));
        kList.Add(InsertTextureNameData("Capback", "Capback_Farmer"));
        kList.Add(InsertTextureNameData("L_arm_cos", "L_arm_Farmer"));
        kList.Add(InsertTextureNameData("L_calf_cos", "L_calf_Farmer"));
        kList.Add(InsertTextureNameData("L_hand_cos", "L_hand_Farmer"));
        kList.Add(InsertTextureNameData("L_leg_cos", "L_leg_Farmer"));
        kList.Add(InsertTextureNameData("R_arm_cos", "R_arm_Farmer"));
        kList.Add(InsertTextureNameData("R_calf_cos", "R_calf_Farmer"));
        kList.Add(InsertTextureNameData("R_hand_cos", "R_hand_Farmer"));
        kList.Add(InsertTextureNameData("R_leg_cos", "R_leg_Farmer"));
        kDic.Add(eCostume.Cos1.ToString(), kList);

    }

    /// <summary>
    /// Kids weapon table: three entries, each swapping the single Weapon bone.
    /// </summary>
    private void InitKidParts()
    {
        _CharPartsData.Add(eCharacterType.Kids, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharPartsData[eCharacterType.Kids];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_01"));
        kDic.Add(eParts.Weapon1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_02"));
        kDic.Add(eParts.Weapon2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_03"));
        kDic.Add(eParts.Weapon3.ToString(), kList);
    }

    /// <summary>
    /// Men weapon table: the same three weapons plus Weapon_Farmer.
    /// </summary>
    private void InitMenParts()
    {
        _CharPartsData.Add(eCharacterType.Men, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharPartsData[eCharacterType.Men];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_01"));
        kDic.Add(eParts.Weapon1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_02"));
        kDic.Add(eParts.Weapon2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_03"));
        kDic.Add(eParts.Weapon3.ToString(), kList);

        // Weapon_Farmer is keyed for Men only. Selecting it for another char type is a missing key
        // in ChangeParts and ChangeEquip.
        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "Weapon_L_Farmer"));
        kDic.Add(eParts.Weapon_Farmer.ToString(), kList);
    }

    /// <summary>
    /// Boy weapon table, with the same entries as Kids.
    /// </summary>
    private void InitBoyParts()
    {
        _CharPartsData.Add(eCharacterType.Boy, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharPartsData[eCharacterType.Boy];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_01"));
        kDic.Add(eParts.Weapon1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_02"));
        kDic.Add(eParts.Weapon2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_03"));
        kDic.Add(eParts.Weapon3.ToString(), kList);
    }

    /// <summary>
    /// Women weapon table, with the same entries as Kids.
    /// </summary>
    private void InitWomanParts()
    {
        _CharPartsData.Add(eCharacterType.Women, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharPartsData[eCharacterType.Women];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_01"));
        kDic.Add(eParts.Weapon1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_02"));
        kDic.Add(eParts.Weapon2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Weapon", "weapon_03"));
        kDic.Add(eParts.Weapon3.ToString(), kList);
    }

    /// <summary>
    /// Kids tail table, Tail1 to Tail3, each swapping the Tale bone. ChangeEquip treats Tail1 as no
    /// tail and never queues its entry.
    /// </summary>
    private void InitKidAccessoryTail()
    {
        _CharAccessoryTail.Add(eCharacterType.Kids, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharAccessoryTail[eCharacterType.Kids];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_01"));
        kDic.Add(eAccessoryTail.Tail1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_02"));
        kDic.Add(eAccessoryTail.Tail2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_03"));
        kDic.Add(eAccessoryTail.Tail3.ToString(), kList);
    }

    /// <summary>
    /// Boy tail table, with the same entries as Kids.
    /// </summary>
    private void InitBoyAccessoryTail()
    {
        _CharAccessoryTail.Add(eCharacterType.Boy, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharAccessoryTail[eCharacterType.Boy];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_01"));
        kDic.Add(eAccessoryTail.Tail1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_02"));
        kDic.Add(eAccessoryTail.Tail2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_03"));
        kDic.Add(eAccessoryTail.Tail3.ToString(), kList);
    }

    /// <summary>
    /// Women tail table, with the same entries as Kids. Men has no tail table, so a tail other than
    /// Tail1 for Men is a missing key in ChangeEquip.
    /// </summary>
    private void InitWomanAccessoryTail()
    {
        _CharAccessoryTail.Add(eCharacterType.Women, new Dictionary<string, List<TextureNameData>>());

        Dictionary<string, List<TextureNameData>> kDic = _CharAccessoryTail[eCharacterType.Women];

        List<TextureNameData> kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_01"));
        kDic.Add(eAccessoryTail.Tail1.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_02"));
        kDic.Add(eAccessoryTail.Tail2.ToString(), kList);

        kList = new List<TextureNameData>();
        kList.Add(InsertTextureNameData("Tale", "Tale_03"));
        kDic.Add(eAccessoryTail.Tail3.ToString(), kList);
    }

    /// <summary>
    /// Reads a bone's pivot from the stored pivot list rather than from animation data. It finds
    /// the char type's CharPivotData and asks it for the bone. Returns Vector2.zero when no entry
    /// matches the char type. What a matched entry returns for an unknown bone is up to
    /// CharPivotData.
    /// </summary>
    public Vector2 GetBonePivotCashTable(string CharType, string BoneName)
    {
        CharPivotData kCharPivotData = GetPivotData(CharType);
        if (kCharPivotData == null)
        {
            return Vector2.zero;
        }
        return kCharPivotData.GetPivotData(BoneName);
    }

    /// <summary>
    /// Linear search, first match wins. Returns null when the list is empty or nothing matches, and
    /// the cost grows with the number of entries.
    /// </summary>
    public CharPivotData GetPivotData(string CharType)
    {
        foreach (CharPivotData kCharPivotData in _charPivotData)
        {
            if (kCharPivotData.IsContainsCharType(CharType) == true)
            {
                return kCharPivotData;
            }
        }
        return null;
    }

    /// <summary>
    /// Three-level lookup. The char type selects a CharAtlasData, the costume type selects an
    /// AtlasData, and the atlas name selects an Atlas whose _TextureAtlas is returned. The costume
    /// type is an eCostumeType name such as "Costume", "Hair", "Skin" or "Parts". A miss at any
    /// level returns null, and ChangeEquip skips queueing on that null.
    /// </summary>
    public TextureAtlas	GetCharAtlas(string CharType, string Costumetype, string CostumeName)
    {
        CharAtlasData		kCharAtlasData	= null;
        AtlasData			kAtlasData		= null;
        Atlas				kAtlas			= null;        
        kCharAtlasData = GetCharAtlasData(CharType);
        if (kCharAtlasData == null)
        {
            return null;
        }
        kAtlasData = kCharAtlasData.GetAtlasData(Costumetype);
        if (kAtlasData == null)
        {
            return null;
        }
        kAtlas = kAtlasData.GetAtlas(CostumeName);
        if (kAtlas == null)
        {
            return null;
        }
        return kAtlas._TextureAtlas;
    }

    /// <summary>
    /// Linear search by IsContainsCharType: first match wins, null if none. init_CharAtlas uses
    /// that null to decide whether to create a new entry.
    /// </summary>
    public CharAtlasData GetCharAtlasData(string CharType)
    {
        foreach (CharAtlasData kCharAtlasData in _charAtlasData)
        {
            if (kCharAtlasData.IsContainsCharType(CharType) == true)
            {
                return kCharAtlasData;
            }
        }
        return null;
    }

    /// <summary>
    /// Resolves the bone's index by name, then fetches a keyframe with 0 as the first and third
    /// arguments and returns its pivotOffset. Returns Vector2.zero when no keyframe comes back.
    /// </summary>
    private Vector2 GetBonePivot(BoneAnimationData boneAniData, string BoneName)
    {
        int boneDataIndex = boneAniData.GetBoneDataIndexFromName(BoneName, true);
        KeyframeSM keyframe = boneAniData.GetKeyframe(0, boneDataIndex, 0);
        if (keyframe != null)
        {
            return keyframe.pivotOffset;
        }
        return Vector2.zero;                
    }
    

    /// <summary>
    /// Stores the pivot of every bone of one animation in a new CharPivotData named after the
    /// animation asset, then appends it. It always appends, so a second call for the same animation
    /// adds a second entry. If both entries match a char type, GetPivotData returns the earlier
    /// one.
    /// </summary>
    public void init_CharPivot(BoneAnimationData boneAniData)
    {
        // Logs the animation's name on every call.
        Debug.Log(boneAniData.name);
        CharPivotData kCharPivotData = new CharPivotData(boneAniData.name);
        // One GetBonePivot call per bone in boneDataList, so the entry holds a pivot for each
        // listed bone, inserted in list order.
        foreach (BoneData boneData in boneAniData.boneDataList)
        {
            Vector2 pivot = GetBonePivot(boneAniData, boneData.boneName);
            kCharPivotData.InsertPivotData(boneData.boneName, pivot);
        }
        _charPivotData.Add(kCharPivotData);
    }

    /// <summary>
    /// Registers an atlas under a char type, costume type and name, creating each missing level on
    /// the way. If an Atlas with that name already exists, nothing changes and the atlas passed in
    /// is dropped, so the first registration for a name wins.
    /// </summary>
    public void init_CharAtlas(string charType, string costumeType, string CostumeName, TextureAtlas atlas)
    {
        CharAtlasData			kCharAtlasData = null;
        AtlasData				kAtlasData = null;
        Atlas					kAtlas = null;
        // Records whether the CharAtlasData was created in this call, so it is appended to
        // _charAtlasData exactly once, after its children are filled.
        bool					Newadd		= false;
        kCharAtlasData	= GetCharAtlasData(charType);						// CharacterType 에 대한 AtlasData 를 얻어온다. (Kid,Boy등)
        if (kCharAtlasData == null)
        {
            kCharAtlasData = new CharAtlasData(charType);					// CharacterType 없으면 새로 생성한다.
            Newadd = true;
        }
        kAtlasData = kCharAtlasData.GetAtlasData(costumeType);				// CostumeType 에 대한 어레이를 얻어온다. (Costume, Hair, Skin) 
        if (kAtlasData == null)
        {
            kAtlasData = new AtlasData(costumeType);						// 없으면 새로 생성한다.
            kCharAtlasData._AtlasData.Add(kAtlasData);
        }
        kAtlas			= kAtlasData.GetAtlas(CostumeName);					// 의상의 이름었으면. 실제 아틀라스 데이타이다.
        if (kAtlas == null)
        {
            kAtlas = new Atlas(CostumeName, atlas);
            kAtlasData._Atlas.Add(kAtlas);
        }
        // An entry that already existed is already in the list and was changed in place. Appending
        // only new ones keeps duplicates out of the list that GetCharAtlasData searches.
        if (Newadd == true)
        {
            _charAtlasData.Add(kCharAtlasData);
        }
    }

    /// <summary>
    /// Pairs a bone name with the texture to put on it. The Change methods pass the bone name to
    /// CharCostume, and ChangeEquip tests it for "acc".
    /// </summary>
    private TextureNameData InsertTextureNameData(string BoneName, string TextureName)
    {
        TextureNameData kTextureNameData = new TextureNameData(BoneName, TextureName);
        return kTextureNameData;
    }

    /// <summary>
    /// Builds every table and the hair palette when Unity creates the component. The Init methods
    /// use Dictionary.Add, so they may run only once per instance. A second run throws
    /// ArgumentException on the first duplicate char type key.
    /// </summary>
    void Awake()
    {
        InitHairTable();
        InitHairColorTable();
        InitAccessory();
        InitCostume();
        InitParts();
        InitAccessoryTail();
    }

    /// <summary>
    /// The order only sets insertion order in _CharHairData. Each Init adds its own char type key.
    /// </summary>
    void InitHairTable()
    {
        InitKidHairTable();
        InitBoyHairTable();
        InitMenHairTable();
        InitWomanHairTable();
    }

    /// <summary>
    /// Builds accessory tables for Kids, Boy and Women; no Men table is built.
    /// </summary>
    void InitAccessory()
    {
        InitKidAccessory();
        InitBoyAccessory();
        InitWomanAccessory();
    }

    /// <summary>
    /// Builds the four costume tables; Men ends up with a single Cos1 entry.
    /// </summary>
    void InitCostume()
    {
        InitKidCostume();
        InitBoyCostume();
        InitWomanCostume();
        InitMenCostume();
    }

    /// <summary>
    /// Builds the weapon tables for all four char types.
    /// </summary>
    void InitParts()
    {
        InitKidParts();
        InitBoyParts();
        InitMenParts();
        InitWomanParts();
    }

    /// <summary>
    /// Builds tail tables for Kids, Boy and Women; no Men table is built.
    /// </summary>
    void InitAccessoryTail()
    {        
        InitKidAccessoryTail();
        InitBoyAccessoryTail();
        InitWomanAccessoryTail();
    }

	
	/// <summary>
	/// Start and Update are empty, so there is no per-frame work. Everything happens in Awake and
	/// in the public methods.
	/// </summary>
	void Start () {
	    
	}
	
	
	void Update () {
	    
	}

    /// <summary>
    /// Finds the object named "Player" and passes it to ChagneCostume. GameObject.Find returns null
    /// when no active object has that name, and the GetComponent call in ChagneCostume then throws
    /// NullReferenceException.
    /// </summary>
    public void Test()
    {
        GameObject k_obj = GameObject.Find("Player");
        ChagneCostume(k_obj);        
    }

    /// <summary>
    /// 여캐 수인 숨김 처리.
    /// 의상에 따라 반응한다.
    /// </summary>
    public void HideCheckWomenBeast(CharCostume costume, eCostume Costume)
    {
        // Only Women characters are affected; other char types keep their Beast bone state
        // unchanged.
        if (costume.CharType == eCharacterType.Women)
        {
            // Cos1, Cos4 and Cos9 show the Beast bone, because HideBone receives false. Every
            // other costume hides it, so a Women character in Maid gets HideBone("Beast", true).
            switch (Costume)
            {
                case eCostume.Cos1:
                case eCostume.Cos4:
                case eCostume.Cos9:
                    costume.Bone.HideBone("Beast", false);
                    break;
                default:
                    costume.Bone.HideBone("Beast", true);
                    break;
            }
        }
    }

    #region TEST

    /// <summary>
    /// Dresses the player in the fixed Cos4 costume from the atlas named char type string +
    /// "_Costume". Only the Kids, Boy and Women tables hold Cos4, so for Men the costume lookup
    /// throws KeyNotFoundException.
    /// </summary>
    public void ChagneCostume(GameObject Player)
    {
        CharCostume	kCharCostume	= Player.GetComponent<CharCostume>();

        // The implicit bool test on a Unity object is false when GetComponent found nothing, so a
        // player without CharCostume is left unchanged.
        if (kCharCostume)
        {
            // Hides the current costume and empties the pending list before queueing, so entries
            // from an earlier change are not handed to this Chage call.
            kCharCostume.HideCostume();
            kCharCostume.ClearReplaceList();

            // The atlas name is built from the char type string. If that string is "Kids", the
            // name is "Kids_Costume".
            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetCharTypeString() + "_Costume");            
            eCostume eCos = eCostume.Cos4;
            Debug.Log(eCos);
            // This local shadows the field of the same name and narrows it to this char type's
            // inner table.
            Dictionary<string, List<TextureNameData>> _CharCostumeData = this._CharCostumeData[kCharCostume.CharType];            

            foreach (TextureNameData kTextureNameData in _CharCostumeData[eCos.ToString()])
            {
                // Once a bone name containing "acc" is seen, kAtlas stays the accessory atlas for
                // the rest of the list. String.Contains is case-sensitive, so "Head_acc" matches
                // but a bone named with "Acc" would not.
                if (kTextureNameData._BoneName.Contains("acc"))
                {
                    kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetCharTypeString() + "_Accessory");                    
                }
                kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
            }
            // Chage is called once, after every entry is queued.
            kCharCostume.Chage();
        }
    }

    /// <summary>
    /// Applies a random accessory from the char type string + "_Accessory" atlas. Men has no
    /// accessory table and throws KeyNotFoundException at the table lookup.
    /// </summary>
    public void ChangeAccessory(GameObject Player)
    {
        CharCostume kCharCostume = Player.GetComponent<CharCostume>();
        
        if (kCharCostume)
        {
            kCharCostume.HideAccessory();
            kCharCostume.ClearReplaceList();

            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetCharTypeString() + "_Accessory");            
            // Integer Random.Range excludes its upper bound, so the value is 1 to 15. The cast to
            // eAccessory has no range check. A value with no named member still casts, but its
            // ToString is the number, which is not a table key, so the lookup throws.
            eAccessory eCos = (eAccessory)UnityEngine.Random.Range(1, 16);
            Debug.Log(eCos);
            Dictionary<string, List<TextureNameData>> _CharAccessoryData = this._CharAccessoryData[kCharCostume.CharType];

            // Unlike the costume loop, this one never switches atlas. Every entry uses the
            // accessory atlas fetched above.
            foreach (TextureNameData kTextureNameData in _CharAccessoryData[eCos.ToString()])
            {                                
                kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
            }
            kCharCostume.Chage();
        }
    }

    /// <summary>
    /// Recolours the eyes. It draws 1 to 9 as an eEyeColor and queues six eye frames from the char
    /// type string + "_Skin" atlas, without hiding anything first.
    /// </summary>
    public void ChangeEye(GameObject Player)
    {
        CharCostume	kCharCostume	= Player.GetComponent<CharCostume>();
        if ( kCharCostume )
        {
            // Skin여도 부위별로 이펙트를 넣고 싶으므로. 눈, 입을 따로 구분한다. (정확한 폴더명을 입력한다)
            kCharCostume.ClearReplaceList();

            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Skin.ToString(), kCharCostume.GetCharTypeString() + "_Skin");            
            eEyeColor	EyeColor = (eEyeColor)UnityEngine.Random.Range(1, 10);
            // Each call names the bone, the atlas, the texture to look for and its replacement. If
            // EyeColor.ToString() returned "Blue", eye_01_01 would be paired with eye_01_01_Blue.
            kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_01", string.Format("eye_01_01_{0}", EyeColor.ToString()) );
            kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_02", string.Format("eye_01_02_{0}", EyeColor.ToString()));            
            kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_04", string.Format("eye_01_04_{0}", EyeColor.ToString()));
            kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_06", string.Format("eye_01_06_{0}", EyeColor.ToString()));
            kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_07", string.Format("eye_01_07_{0}", EyeColor.ToString()));
            kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_12", string.Format("eye_01_12_{0}", EyeColor.ToString()));
            kCharCostume.Chage();
        }
    }

    /// <summary>
    /// Draws a skin number and swaps the face, body and eight limb textures to the matching
    /// numbered textures in the char type string + "_Skin" atlas. Boy characters also get eye and
    /// mouth swaps in the same batch.
    /// </summary>
    public void ChangeSkin(GameObject Player)
    {
        CharCostume	kCharCostume	= Player.GetComponent<CharCostume>();
        if ( kCharCostume )
        {
            kCharCostume.ClearReplaceList();

            
            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Skin.ToString(), kCharCostume.GetCharTypeString() + "_Skin");
            

            // Integer Random.Range excludes the upper bound, so SkinColor is 1 to 5.
            int	 SkinColor = UnityEngine.Random.Range(1,6);
            // Texture names are the part name plus the number. SkinColor 3 gives face_3, body_3,
            // R_arm_3 and so on.
            kCharCostume.AddTextureSearchReplaceItem( "Face", kAtlas, string.Format("face_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "Body", kAtlas, string.Format("body_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "R_arm", kAtlas, string.Format("R_arm_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "R_calf", kAtlas, string.Format("R_calf_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "R_hand", kAtlas, string.Format("R_hand_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "R_leg", kAtlas, string.Format("R_leg_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "L_arm", kAtlas, string.Format("L_arm_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "L_calf", kAtlas, string.Format("L_calf_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "L_leg", kAtlas, string.Format("L_leg_{0}", SkinColor) );
            kCharCostume.AddTextureSearchReplaceItem( "L_hand", kAtlas, string.Format("L_hand_{0}", SkinColor) );

            // Boy characters map the shared eye and mouth frame names to *_boy_* textures. The eye
            // colour is drawn separately from the skin number, from 1 to 9.
            if ( kCharCostume.CharType == eCharacterType.Boy )
            {
                eEyeColor EyeColor = (eEyeColor)UnityEngine.Random.Range(1, 10);
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_01", string.Format("eye_boy_01_01_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_02", string.Format("eye_boy_01_02_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_04", string.Format("eye_boy_01_04_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_06", string.Format("eye_boy_01_06_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_07", string.Format("eye_boy_01_07_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_12", string.Format("eye_boy_01_12_{0}", EyeColor.ToString()));

                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_01", "mouth_boy_01_01");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_02", "mouth_boy_01_02");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_03", "mouth_boy_01_03");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_04", "mouth_boy_01_04");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_05", "mouth_boy_01_05");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_06", "mouth_boy_01_06");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_07", "mouth_boy_01_07");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_08", "mouth_boy_01_08");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_09", "mouth_boy_01_09");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_10", "mouth_boy_01_10");				
            }
            kCharCostume.Chage();			
        }        
    }

    /// <summary>
    /// Restores the parts textures, then applies a random weapon drawn from 1 to 4. A drawn value
    /// with no entry in this char type's parts table throws KeyNotFoundException at the foreach.
    /// </summary>
    public void ChangeParts(GameObject Player)
    {
        CharCostume	kCharCostume	= Player.GetComponent<CharCostume>();

        if (kCharCostume)
        {
            kCharCostume.RestorePartsTexture();
            kCharCostume.ClearReplaceList();

            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Parts.ToString(), kCharCostume.GetCharTypeString() + "_Parts");
            eParts eCos = (eParts)UnityEngine.Random.Range(1, 5);
            Debug.Log(eCos);
            Dictionary<string, List<TextureNameData>> _CharPartsData = this._CharPartsData[kCharCostume.CharType];

            foreach (TextureNameData kTextureNameData in _CharPartsData[eCos.ToString()])
            {
                kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
            }
            kCharCostume.Chage();
        }
    }

    /// <summary>
    /// 각 캐릭터별로 다른 헤어 아틀라스를 반환한다.
    /// </summary>
    public string GetHairAtlasName(eCharacterType eCharType)
    {
        // Kids and Boy share "G_hair", and Women and Men each have their own atlas. Any other
        // value falls through to the null below.
        switch( eCharType )
        {
            case eCharacterType.Kids:
            case eCharacterType.Boy:
                return "G_hair";                
            case eCharacterType.Women:
                return "Women_Hair";                
            case eCharacterType.Men:
                return "Men_Hair";                            
        }
        return null;
    }

    /// <summary>
    /// 텍스쳐 이름으로.. 색상까지 표시해준다.
    /// </summary>
    public string GetMakeTextureColorName(string TextureName, eHairColor HairColor)
    {
        // empty and White add no suffix, so front_01 stays front_01; any other colour appends "_"
        // and its name. Both callers in this class pass White, so they get the name unchanged and
        // take their colour from _EmisColor instead.
        if ( HairColor == eHairColor.empty || HairColor == eHairColor.White )
        {
            return TextureName;
        }
        
        string	kTextureName = TextureName + "_" + HairColor.ToString();        
        return kTextureName;
    }

    /// <summary>
    /// Picks a random style and colour and passes them to ChangeHair.
    /// </summary>
    public void ChangeRandomHair(GameObject Player) 
    {
        // Integer Random.Range excludes the upper bound, so nHair is 1 to 10. A value with no
        // entry for this char type fails ChangeHair's ContainsKey check, and no hair entries are
        // queued.
        int nHair = UnityEngine.Random.Range(1, 11);
        // 22 equals arrHairColor's length. With an exclusive maximum the index runs from 1 to 21,
        // so it stays inside the array and skips the unset slot 0.
        int nhairColor = UnityEngine.Random.Range(1, (int)22);
        ChangeHair(Player, (eHair)nHair, (eHairColor)nhairColor);
    }    

    /// <summary>
    /// Same steps as the random ChangeParts, but with the caller's weapon. The weapon must be a key
    /// in this char type's parts table, or the lookup in the foreach throws KeyNotFoundException.
    /// </summary>
    public void ChangeParts(GameObject Player, eParts Parts)
    {
        CharCostume kCharCostume = Player.GetComponent<CharCostume>();

        if (kCharCostume)
        {
            kCharCostume.RestorePartsTexture();
            kCharCostume.ClearReplaceList();

            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Parts.ToString(), kCharCostume.GetCharTypeString() + "_Parts");
            Debug.Log(Parts);
            Dictionary<string, List<TextureNameData>> _CharPartsData = this._CharPartsData[kCharCostume.CharType];

            foreach (TextureNameData kTextureNameData in _CharPartsData[Parts.ToString()])
            {
                kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
            }
            kCharCostume.Chage();
        }
    }


    /// <summary>
    /// Applies a hair style and colour. Bone and texture names come from the hair table with no
    /// colour suffix, and the textures are read from the character's DefaultHairAtlas copy, whose
    /// material is tinted with arrHairColor[(int)HairColor].
    /// </summary>
    public void ChangeHair(GameObject Player, eHair Hair, eHairColor HairColor)
    {
        CharCostume	kCharCostume	= Player.GetComponent<CharCostume>();        
        if ( kCharCostume )
        {
            kCharCostume.HideHairs();
            kCharCostume.ClearReplaceList();
            
            Debug.Log(Hair);

            // The atlas name is chosen per char type by GetHairAtlasName; for Women that is
            // Women_Hair.
            TextureAtlas kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Hair.ToString(), GetHairAtlasName(kCharCostume.CharType));
            // The copy is made once per CharCostume and kept on it. Later calls reuse it, so each
            // new tint overwrites the previous one on the same material.
            if (kCharCostume.DefaultHairAtlas == null)
            {
                kCharCostume.DefaultHairAtlas = Instantiate(kAtlas) as TextureAtlas;
                // Instantiate leaves the clone pointing at the source material. A new Material
                // copy lets SetColor tint this character only, leaving the shared atlas material
                // and other characters unchanged.
                kCharCostume.DefaultHairAtlas.material = new Material(kAtlas.material);
            }
            if (kCharCostume.DefaultHairAtlas != null)
            {
                // HairColor indexes the palette directly. A colour whose int value is 2 sets the
                // colour converted from Color32(44,112,175,255), while a value of 0 would pick the
                // never-written slot 0.
                kCharCostume.DefaultHairAtlas.material.SetColor("_EmisColor", arrHairColor[(int)HairColor]);
            }
            Dictionary<string, List<TextureNameData>> _CharHairData = this._CharHairData[kCharCostume.CharType];
            // ContainsKey guard: a style missing from this char type's table, such as Farmer for
            // Kids, queues no hair entries, and Chage still runs.
            if (_CharHairData.ContainsKey(Hair.ToString()))
            {
                foreach (TextureNameData kTextureNameData in _CharHairData[Hair.ToString()])
                {
                    // WhiteColor 인 DefaultAtlas 를 복사한거에다가 Texture 만 바꿔치기한다.
                    kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kCharCostume.DefaultHairAtlas, GetMakeTextureColorName(kTextureNameData._TextureName, eHairColor.White));
                    // Logs each bone and texture pair as it is queued.
                    Debug.Log(kTextureNameData._BoneName + "____ " + kTextureNameData._TextureName);
                }
            }
            kCharCostume.Chage();
        }
    }

    #endregion    

    #region ToolChange

    /// <summary>
    /// Applies costume, accessory, tail and weapon in one batch. It clears the list and hides the
    /// tail, weapon and accessory, then queues the costume entries. Next come the accessory and
    /// tail unless the costume is Maid, then the weapon, and Chage runs once at the end. Atlas
    /// names come from the CharCostume's GetCostumeAtlasName and GetAccessoryAtlasName.
    /// </summary>
    public void ChangeEquip(GameObject Player, eCostume Costume, eAccessory Accessory, eParts Parts, eAccessoryTail Tail)
    {
        CharCostume kCharCostume = Player.GetComponent<CharCostume>();
        if (kCharCostume)
        {
            kCharCostume.ClearReplaceList();
            kCharCostume.HideTail();
            kCharCostume.HideWeapon();
            kCharCostume.HideAccessory();
            // Shared by every step below, and each step assigns it before use.
            TextureAtlas kAtlas = null;
            // Cos1 is the plain body rather than clothing. It takes the branch that restores those
            // textures.
            if (Costume != eCostume.Cos1 )
            {
                kCharCostume.HideCostume();
                HideCheckWomenBeast(kCharCostume, Costume);
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetCostumeAtlasName() );
                Dictionary<string, List<TextureNameData>> _CharCostumeData = this._CharCostumeData[kCharCostume.CharType];
                // A costume missing from this char type's table, such as Maid for Kids, throws
                // KeyNotFoundException here.
                foreach (TextureNameData kTextureNameData in _CharCostumeData[Costume.ToString()])
                {
                    // Switches to the accessory atlas at the first bone containing "acc" and keeps
                    // it for the rest of the list. In the Maid list that covers Head_acc and the
                    // Tale entry after it.
                    if (kTextureNameData._BoneName.Contains("acc"))
                    {
                        kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetAccessoryAtlasName() );
                    }
                    // A null atlas, whether costume or accessory, skips the entry instead of
                    // queueing it.
                    if (kAtlas != null)
                    {
                        kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
                    }                    
                }
            }
            else
            {
                // CostumeType.Cos1 은 옷이 아니라. 원래 몸이다.
                kCharCostume.HideCostume();
                HideCheckWomenBeast(kCharCostume, Costume);
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetCostumeAtlasName());
                if (kAtlas != null)
                {
                    Dictionary<string, List<TextureNameData>> _CharCostumeData = this._CharCostumeData[kCharCostume.CharType];
                    // The whole Cos1 list is read from the costume atlas without the "acc" atlas
                    // switch used in the branch above.
                    foreach (TextureNameData kTextureNameData in _CharCostumeData[eCostume.Cos1.ToString()])
                    {
                        kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
                    }
                }                
            }

            // For Maid the accessory and tail steps are skipped, so the Head_acc and Tale entries
            // queued from the Maid costume stand. Both were hidden above, so other costumes show
            // no accessory or tail unless one is chosen here.
            if (Costume != eCostume.Maid)
            {
                // Acc1 means no accessory. Men has no accessory table, so any other value throws
                // KeyNotFoundException for Men at the lookup below.
                if (Accessory != eAccessory.Acc1)
                {
                    kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetAccessoryAtlasName() );
                    if (kAtlas != null)
                    {
                        Dictionary<string, List<TextureNameData>> _CharAccessoryData = this._CharAccessoryData[kCharCostume.CharType];
                        foreach (TextureNameData kTextureNameData in _CharAccessoryData[Accessory.ToString()])
                        {
                            kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
                        }
                    }
                }
                // Tail1 means no tail. Men has no tail table, so any other value throws for Men in
                // the same way.
                if (Tail != eAccessoryTail.Tail1)
                {
                    kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Costume.ToString(), kCharCostume.GetAccessoryAtlasName() );
                    if (kAtlas != null)
                    {
                        Dictionary<string, List<TextureNameData>> _CharAccessoryTail = this._CharAccessoryTail[kCharCostume.CharType];
                        foreach (TextureNameData kTextureNameData in _CharAccessoryTail[Tail.ToString()])
                        {
                            kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
                        }
                    }
                }                
            }            

            // Parts
            if (Parts != eParts.weapon_empty)
            {
                // The parts textures are restored before the new weapon's entries are queued.
                kCharCostume.RestorePartsTexture();
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Parts.ToString(), kCharCostume.GetCharTypeString() + "_Parts");
                if (kAtlas != null)
                {
                    Dictionary<string, List<TextureNameData>> _CharPartsData = this._CharPartsData[kCharCostume.CharType];
                    foreach (TextureNameData kTextureNameData in _CharPartsData[Parts.ToString()])
                    {
                        kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
                    }
                }
                // Kids also swap the L_weapon_hand bone to a skin-numbered texture, using the skin
                // stored by ChangeCostume.
                if (kCharCostume.CharType == eCharacterType.Kids)
                {
                    kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Skin.ToString(), kCharCostume.GetCharTypeString() + "_Skin");
                    if (kAtlas != null)
                    {
                        // The suffix is the skin's int value, so a skin whose value is 2 gives
                        // L_weapon_hand_2.
                        kCharCostume.AddTextureSearchReplaceItem("L_weapon_hand", kAtlas, string.Format("L_weapon_hand_{0}", (int)kCharCostume._eSkin));
                    }
                }
            }
            else if (kCharCostume.CharType != eCharacterType.Men)			// Men에 소품이 사라지는 버그가 있다.
            {
                // With no weapon, the weapon-hand bone is hidden for every char type except Men.
                kCharCostume.Bone.HideBone("L_weapon_hand", true);
            }

            // One Chage call for everything queued since ClearReplaceList at the start of the
            // method.
            kCharCostume.Chage();
        }
    }

    /// <summary>
    /// Applies the character's look in one batch: hair style and colour, skin, and eye colour, plus
    /// mouths for Boy. It ends with a single Chage call.
    /// </summary>
    public void ChangeCostume(GameObject Player, eSkin Skin, eHair Hair, eHairColor HairColor, eEyeColor EyeColor)
    {
        CharCostume	kCharCostume	= Player.GetComponent<CharCostume>();        
        if ( kCharCostume )
        {
            kCharCostume.HideHairs();
            kCharCostume.ClearReplaceList();

            // Storing the skin on the CharCostume lets a later ChangeEquip build the Kids
            // weapon-hand texture from the same value.
            kCharCostume._eSkin = Skin;

            // Vampire Hair에 대한 처리.
            TextureAtlas kAtlas = null;
            // Vampire hair reads its textures untinted from the W_Hair atlas, and Farmer from
            // M_Hair. Every other style uses the tinted DefaultHairAtlas copy.
            if (Hair == eHair.Vampire)
            {
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Hair.ToString(), "W_Hair");
            }
            else if (Hair == eHair.Farmer)
            {
                // 농부라면 M_Hair 로 적용한다.
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Hair.ToString(), "M_Hair");
            }
            else
            {
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Hair.ToString(), GetHairAtlasName(kCharCostume.CharType) );
                // Same clone-once rule as ChangeHair. The copy is stored on the CharCostume, so
                // both methods tint the same material.
                if (kCharCostume.DefaultHairAtlas == null)
                {
                    kCharCostume.DefaultHairAtlas = Instantiate( kAtlas) as TextureAtlas;
                    kCharCostume.DefaultHairAtlas.material = new Material(kAtlas.material);
                }
                if (kCharCostume.DefaultHairAtlas != null)
                {
                    // The palette is indexed by the colour's int value, exactly as in ChangeHair.
                    kCharCostume.DefaultHairAtlas.material.SetColor("_EmisColor", arrHairColor[(int)HairColor]);
                }               
            }           

            // Hair
            if (Hair == eHair.Vampire || Hair == eHair.Farmer)
            {
                // Vampire exists only in the Women table and Farmer only in the Men table. For any
                // other char type ContainsKey fails and no hair is queued.
                Dictionary<string, List<TextureNameData>> _CharHairData = this._CharHairData[kCharCostume.CharType];
                if (_CharHairData.ContainsKey(Hair.ToString()))
                {
                    foreach (TextureNameData kTextureNameData in _CharHairData[Hair.ToString()])
                    {
                        kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kAtlas, kTextureNameData._TextureName);
                    }
                }
            }
            else
            {
                // Tinted path. Bone names come from the table and textures from DefaultHairAtlas,
                // with names left unsuffixed because White is passed.
                Dictionary<string, List<TextureNameData>> _CharHairData = this._CharHairData[kCharCostume.CharType];
                if (_CharHairData.ContainsKey(Hair.ToString()))
                {
                    foreach (TextureNameData kTextureNameData in _CharHairData[Hair.ToString()])
                    {
                        // WhiteColor 인 DefaultAtlas 를 복사한거에다가 Texture 만 바꿔치기한다.
                        kCharCostume.AddTextureSearchReplaceItem(kTextureNameData._BoneName, kCharCostume.DefaultHairAtlas, GetMakeTextureColorName(kTextureNameData._TextureName, eHairColor.White));
                    }
                }
            }


            // Skin
            if (kCharCostume._eSkin == eSkin.Color1)
            {
                // Color1 restores the original skin textures instead of queueing numbered ones.
                kCharCostume.RestoreSkinTexture();
            }
            else
            {
                // Other skins use the skin's int value as the suffix; a skin whose value is 4
                // gives face_4 through L_hand_4.
                kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Skin.ToString(), kCharCostume.GetCharTypeString() + "_Skin");                
                kCharCostume.AddTextureSearchReplaceItem("Face", kAtlas, string.Format("face_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("Body", kAtlas, string.Format("body_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("R_arm", kAtlas, string.Format("R_arm_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("R_calf", kAtlas, string.Format("R_calf_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("R_hand", kAtlas, string.Format("R_hand_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("R_leg", kAtlas, string.Format("R_leg_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("L_arm", kAtlas, string.Format("L_arm_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("L_calf", kAtlas, string.Format("L_calf_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("L_leg", kAtlas, string.Format("L_leg_{0}", (int)kCharCostume._eSkin));
                kCharCostume.AddTextureSearchReplaceItem("L_hand", kAtlas, string.Format("L_hand_{0}", (int)kCharCostume._eSkin));                
            }            

            // Eye, Mouth
            kAtlas = GetCharAtlas(kCharCostume.GetCharTypeString(), eCostumeType.Skin.ToString(), kCharCostume.GetCharTypeString() + "_Skin");
            // When the skin is Color1, kAtlas still holds a hair atlas at this point, so the
            // reassignment just above is what gives the eye and mouth entries the skin atlas. Boy
            // eye frames map to eye_boy_* names, and other char types map to eye_01_* plus the
            // colour name.
            if ( kCharCostume.CharType == eCharacterType.Boy )
            {
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_01", string.Format("eye_boy_01_01_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_02", string.Format("eye_boy_01_02_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_04", string.Format("eye_boy_01_04_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_06", string.Format("eye_boy_01_06_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_07", string.Format("eye_boy_01_07_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_12", string.Format("eye_boy_01_12_{0}", EyeColor.ToString()));
            }
            else
            {
                // Non-Boy types keep the eye_01_* frame names and append the colour; if
                // EyeColor.ToString() returned "Blue", eye_01_12 would pair with eye_01_12_Blue.
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_01", string.Format("eye_01_01_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_02", string.Format("eye_01_02_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_04", string.Format("eye_01_04_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_06", string.Format("eye_01_06_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_07", string.Format("eye_01_07_{0}", EyeColor.ToString()));
                kCharCostume.AddTextureSearchReplaceItem_Eye("Eye", kAtlas, "eye_01_12", string.Format("eye_01_12_{0}", EyeColor.ToString()));
            }

            // Only Boy gets mouth swaps here; other char types' mouths are left as they are.
            if ( kCharCostume.CharType == eCharacterType.Boy )
            {                
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_01", "mouth_boy_01_01");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_02", "mouth_boy_01_02");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_03", "mouth_boy_01_03");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_04", "mouth_boy_01_04");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_05", "mouth_boy_01_05");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_06", "mouth_boy_01_06");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_07", "mouth_boy_01_07");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_08", "mouth_boy_01_08");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_09", "mouth_boy_01_09");
                kCharCostume.AddTextureSearchReplaceItem_Eye("Mouth", kAtlas, "mouth_01_10", "mouth_boy_01_10");
            }

            // One Chage call covers hair, skin, eyes and mouth together.
            kCharCostume.Chage();
        }
    }

    #endregion

    /// <summary>
    /// Builds the part tables. Instance calls it only when the hair table is empty, and it uses the
    /// same Add-based Init methods as Awake, so it cannot run after them on one instance without
    /// throwing.
    /// </summary>
    private bool LoadTable()
    {
        InitHairTable();
        InitAccessory();
        InitCostume();
        InitParts();
        InitAccessoryTail();

        // Returns true whenever the Init calls complete. A duplicate key surfaces as an exception
        // rather than as false.
        return true;
    }

}
