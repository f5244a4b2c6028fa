/*
 * Swaps textures on the bones of a SmoothMoves BoneAnimation to dress a character, and hides or
 * restores those bones. Awake records, for each bone, the atlas and texture name that its
 * animation trigger frames start with; those records are the search side of later swaps and the
 * key set for the name-filtered hide methods. The Add methods append a bone name and a
 * TextureSearchReplace to two parallel lists, which InitCostume or Chage then apply in order and
 * unhide. Awake must run before any Add call that reads the recorded defaults, and
 * ClearReplaceList must empty both lists together to keep them paired.
 */
using UnityEngine;
using System.Collections.Generic;
using SmoothMoves;


public class CharCostume : TextureFunctionMonoBehaviour
{


    /// <summary>
    /// Whatever is assigned here is overwritten in Awake by the BoneAnimation on the same
    /// GameObject.
    /// </summary>
    public BoneAnimation Bone;
    public TextureAtlas DefaultHairAtlas;
	public eCharacterType CharType = eCharacterType.Kids;
    /// <summary>
    /// Parallel to textureSearchReplaceList: entry i names the bone that swap i is applied to.
    /// </summary>
    List<string> m_listReplaceBoneNameList = new List<string>();
    /// <summary>
    /// Keyed by bone name; bones with no trigger frame carrying an original atlas get no entry.
    /// </summary>
    Dictionary<string, SaveReplaceAtlas> _DefaultCostumeList = new Dictionary<string, SaveReplaceAtlas>();
    public eSkin _eSkin = eSkin.Color1;

    void Awake()
    {
        Bone = GetComponent<BoneAnimation>();
        BoneAnimation bone = Bone;


        // For each bone, clips are searched in index order, and within a clip the first trigger
        // frame that has this bone with an original atlas wins. For example, if clip 0 has no such
        // frame, clip 1 is tried next.
        foreach (AnimationBone ab in bone.mBoneSource)
        {
            int boneNodeIndex = ab.boneNodeIndex;
            string atlasName = null;
            TriggerFrameBone tpBone = null;

            for (int i = 0; i < bone.mAnimationClips.Length; i++)
            {
                for (int j = 0; j < bone.triggerFrames.Length; j++)
                {
                    if (bone.triggerFrames[j] != null && bone.triggerFrames[j].clipIndex == i)
                    {
                        tpBone = bone.triggerFrames[j].GetTriggerFrameBone(boneNodeIndex);
                        if (tpBone != null && tpBone.originalAtlas != null)
                        {

                            atlasName = tpBone.originalAtlas.GetNameFromTextureGUID(tpBone.originalTextureGUID);
                            // Leaves only the trigger-frame loop; the check below then stops the
                            // clip loop for this bone.
                            break;
                        }
                    }
                }
                if (atlasName != null)
                {
                    // Dictionary.Add throws if two bones share a name.
                    _DefaultCostumeList.Add(ab.boneName, new SaveReplaceAtlas(atlasName, tpBone.originalAtlas));
                    break; 
                }
            }
        }
    }

    // Use this for initialization
    void Start()
    {
        // Wings start hidden, with their original textures, until something unhides them.
        HideWing();
    }

	public void SetCharType(eCharacterType _charType)
	{
		CharType = _charType;
	}

    public void RestoreTexture()
    {
        // Restores only the bones queued since the last ClearReplaceList; the queue itself is
        // kept.
        foreach (string boneName in m_listReplaceBoneNameList)
        {
            Bone.RestoreBoneTexture(boneName);
        }
    }

    public void RestoreSkinTexture()
    {
        Bone.RestoreBoneTexture("Face");
        Bone.RestoreBoneTexture("Body");


        Bone.RestoreBoneTexture("R_arm");
        Bone.RestoreBoneTexture("R_calf");
        Bone.RestoreBoneTexture("R_hand");
        Bone.RestoreBoneTexture("R_leg");

        Bone.RestoreBoneTexture("L_arm");
        Bone.RestoreBoneTexture("L_calf");
        Bone.RestoreBoneTexture("L_leg");
        Bone.RestoreBoneTexture("L_hand");
    }

    public void HideWing()
    {
        Bone.HideBone("Wing_R", true);
        Bone.HideBone("Wing_L", true);

        Bone.RestoreBoneTexture("Wing_R");
        Bone.RestoreBoneTexture("Wing_L");
    }

    public void HideTail()
    {
        Bone.HideBone("Tale", true);
        Bone.RestoreBoneTexture("Tale");
    }
    public void HideWeapon()
    {
		Bone.HideBone("Weapon", true);

		// For Men the L_weapon_hand bone is left with its current texture.
		if(CharType != eCharacterType.Men)
		{
	        Bone.RestoreBoneTexture("L_weapon_hand");
		}
		Bone.RestoreBoneTexture("Weapon");
    }

    public void RestorePartsTexture()
    {
        Bone.RestoreBoneTexture("Weapon");
    }

    public void ClearReplaceList()
    {
        // Both lists are cleared together so index i still pairs a bone with its swap.
        m_listReplaceBoneNameList.Clear();
        textureSearchReplaceList.Clear();
    }


    public void HideAccessory()
    {
        foreach (string key in _DefaultCostumeList.Keys)
        {
            // Substring match is case-sensitive, so only recorded bone names containing lowercase
            // "acc" are hidden.
            if (key.Contains("acc"))
            {
                Bone.HideBone(key, true);
                Bone.RestoreBoneTexture(key);
            }
        }
    }

    public void HideHairs()
    {
        foreach (string key in _DefaultCostumeList.Keys)
        {
            if (key.Contains("Hair"))
            {
                Bone.HideBone(key, true);
                Bone.RestoreBoneTexture(key);
            }
        }
    }

    public void RestoreTextureCostume()
    {
        foreach (string key in _DefaultCostumeList.Keys)
        {
            if (key.Contains("cos"))
            {
				Bone.RestoreBoneTexture(key);
            }
        }
    }

    public void HideCostume()
    {
        foreach (string key in _DefaultCostumeList.Keys)
        {
            if (key.Contains("cos"))
            {
                Bone.HideBone(key, true);
                Bone.RestoreBoneTexture(key);
            }
        }
    }
	
	
	public string GetCostumeAtlasName()
	{
		// Boy shares the Kids atlas; for example Boy gives "Kids_Costume" and Women gives
		// "Women_Costume_01". Any other value falls back to the Kids name.
		switch(CharType)
		{
		case eCharacterType.Kids:
		case eCharacterType.Boy:
			return string.Format("{0}{1}", eCharacterType.Kids.ToString(), "_Costume");
		case eCharacterType.Women:		return string.Format("{0}{1}", eCharacterType.Women.ToString(), "_Costume_01");
		case eCharacterType.Men:
			return string.Format("{0}{1}", eCharacterType.Men.ToString(), "_Costume_01");
		}
		
		
		return string.Format("{0}{1}", eCharacterType.Kids.ToString(), "_Costume");
		
	}
	
	public string GetAccessoryAtlasName()
	{
		switch(CharType)
		{
		case eCharacterType.Kids:
		case eCharacterType.Boy:
			return string.Format("{0}{1}", eCharacterType.Kids.ToString(), "_Accessory");
		case eCharacterType.Women:		return string.Format("{0}{1}", eCharacterType.Women.ToString(), "_Accessory_01");
		case eCharacterType.Men:		
			return string.Format("{0}{1}", eCharacterType.Men.ToString(), "_Accessory_01");
		}
		
		return string.Format("{0}{1}", eCharacterType.Kids.ToString(), "_Accessory");
		
	}
	
	public string GetCharTypeString()
	{
		// Boy maps to "Kids", so Boy bones read the Kids entries of the pivot cache.
		switch(CharType)
		{
		case eCharacterType.Kids:
		case eCharacterType.Boy:
			return eCharacterType.Kids.ToString();
		default:	return CharType.ToString();
		}
	}

    public void AddTextureSearchReplaceItem_test(string boneName, TextureAtlas ReplaceAtlas, string ReplaceName)
    {

        TextureSearchReplace searchReplace = new TextureSearchReplace();
        searchReplace.searchAtlas = ReplaceAtlas;
        // Search and replace use the same atlas and texture, so the swap re-points the bone at
        // ReplaceName in ReplaceAtlas. The pivot lookup below uses CharType directly, so Boy reads
        // "Boy" entries rather than "Kids".
        searchReplace.searchTextureGUID = ReplaceAtlas.GetTextureGUIDFromName(ReplaceName);
        searchReplace.replaceAtlas = ReplaceAtlas;
        searchReplace.replaceTextureGUID = ReplaceAtlas.GetTextureGUIDFromName(ReplaceName);
        searchReplace.replacePivotOffset = CharGenerator.Instance.GetBonePivotCashTable(CharType.ToString(), boneName);


        // A zero offset from the cache means the texture's default pivot is used instead of an
        // offset.
        if (searchReplace.replacePivotOffset == Vector2.zero)
        {
            searchReplace.replaceUseDefaultPivot = true;
        }
        else
        {
			searchReplace.replaceUseDefaultPivot = false;
        }

        textureSearchReplaceList.Add(searchReplace);
        m_listReplaceBoneNameList.Add(boneName);
		
		Debug.Log("----------------------------");
		Debug.Log("ReplaceTexName = " + ReplaceName);
		Debug.Log("----------------------------");

    }

    public void AddTextureSearchReplaceItem_Eye(string boneName, TextureAtlas ReplaceAtlas, string searchName, string ReplaceName)
    {
        // Throws KeyNotFoundException if Awake recorded no default for boneName.
        SaveReplaceAtlas DefaultInfo = _DefaultCostumeList[boneName];
        TextureSearchReplace searchReplace = new TextureSearchReplace();

        searchReplace.searchAtlas = DefaultInfo._TextureAtlas;
        // Unlike AddTextureSearchReplaceItem, the texture to find is chosen by searchName within
        // the default atlas, not the recorded default texture.
        searchReplace.searchTextureGUID = DefaultInfo._TextureAtlas.GetTextureGUIDFromName(searchName);

        searchReplace.replaceAtlas = ReplaceAtlas;
        searchReplace.replaceTextureGUID = ReplaceAtlas.GetTextureGUIDFromName(ReplaceName);

        searchReplace.replacePivotOffset = CharGenerator.Instance.GetBonePivotCashTable(GetCharTypeString(), boneName);

        if (searchReplace.replacePivotOffset == Vector2.zero)
        {
            searchReplace.replaceUseDefaultPivot = true;
        }
        else
        {
            searchReplace.replaceUseDefaultPivot = false;
        }

        textureSearchReplaceList.Add(searchReplace);
        m_listReplaceBoneNameList.Add(boneName);
    }

    public void AddTextureSearchReplaceItem(string boneName, TextureAtlas ReplaceAtlas, string ReplaceName)
    {
        SaveReplaceAtlas DefaultInfo = _DefaultCostumeList[boneName];
        TextureSearchReplace searchReplace = new TextureSearchReplace();

        searchReplace.searchAtlas = DefaultInfo._TextureAtlas;
        // Searches for the texture the bone started with, as recorded in Awake.
        searchReplace.searchTextureGUID = DefaultInfo.GetTextureGUID();

        searchReplace.replaceAtlas = ReplaceAtlas;
        searchReplace.replaceTextureGUID = ReplaceAtlas.GetTextureGUIDFromName(ReplaceName);

		// Pivot cache lookup uses the Boy-to-Kids mapping of GetCharTypeString.
		searchReplace.replacePivotOffset = CharGenerator.Instance.GetBonePivotCashTable(GetCharTypeString(), boneName);


        if (searchReplace.replacePivotOffset == Vector2.zero)
        {
            searchReplace.replaceUseDefaultPivot = true;
        }
        else
        {
			searchReplace.replaceUseDefaultPivot = false;
        }

        textureSearchReplaceList.Add(searchReplace);
        m_listReplaceBoneNameList.Add(boneName);
    }

    public void InitCostume()
    {

        // Applies each queued swap in insertion order and unhides its bone; the queue is kept, so
        // a later call applies the same swaps again.
        if (m_listReplaceBoneNameList.Count > 0)
        {
            for (int i = 0; i < m_listReplaceBoneNameList.Count; ++i)
            {
                Bone.ReplaceBoneTexture(m_listReplaceBoneNameList[i], textureSearchReplaceList[i]);
                Bone.HideBone(m_listReplaceBoneNameList[i], false);
            }

        }

    }

    /// <summary>
    /// Same steps as InitCostume: each queued swap is applied to its paired bone, which is then
    /// unhidden.
    /// </summary>
    public void Chage()
    {
        if (m_listReplaceBoneNameList.Count > 0)
        {
            for (int i = 0; i < m_listReplaceBoneNameList.Count; ++i)
            {
                Bone.ReplaceBoneTexture(m_listReplaceBoneNameList[i], textureSearchReplaceList[i]);
                Bone.HideBone(m_listReplaceBoneNameList[i], false);
            }

        }


    }
}
