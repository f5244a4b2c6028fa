/*
 * Queues timed visual effects and spawns them from a memory pool once their start time passes; the
 * file also holds serializable lookup tables for character atlases, pivots and texture names.
 * Callers pick an AddEffect overload. The overloads that take elements drop the request unless the
 * effect's element is none or matches the owner's, and every request that is kept becomes an
 * EffectRenderInfo with an absolute start time. Update calls ProcessEffect every frame. For each
 * due request, ProcessEffect parents the effect according to its render type, offsets or tweens
 * it, sets which way it faces, records the root in _effectlist and removes the request. Keep-alive
 * effects with a NewBattleBase are registered on its list, at most one per name, and
 * RemoveEffectToMeomryPool returns every recorded object to the pool and clears pending requests.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using SmoothMoves;


/// <summary>
/// Top of a three-level lookup: a character type owns AtlasData per costume type, and each
/// AtlasData owns Atlas entries per costume name. Lookups scan in order and return the first exact,
/// case-sensitive match, or null if there is none. Inserts do not check for duplicates, so an
/// earlier entry with the same key hides later ones.
/// </summary>
[Serializable]
public class CharAtlasData
{
	public string _CharType;
	public List<AtlasData> _AtlasData = new List<AtlasData>();

	public CharAtlasData(string CharType)
	{
		_CharType = CharType;
	}

	public bool IsContainsCharType(string CharType)
	{
		if (_CharType.Equals(CharType)) {
			return true;
		}

		return false;
	}

	public AtlasData GetAtlasData(string CostumeType)
	{
		foreach (AtlasData data in _AtlasData) {
			if (data.IsContainsCostumeType(CostumeType)) {
				return data;
			}
		}

		return null;
	}

	public void InsertAtlasData(string CostumeType)
	{
		_AtlasData.Add(new AtlasData(CostumeType));
	}
}

[Serializable]
public class AtlasData
{
	public string _CostumeType;
	public List<Atlas> _Atlas = new List<Atlas>();

	public AtlasData(string CostumeType)
	{
		_CostumeType = CostumeType;
	}

	public bool IsContainsCostumeType(string CostumeType)
	{
		if (_CostumeType.Equals(CostumeType)) {
			return true;
		}

		return false;
	}

	public Atlas GetAtlas(string CostumeName)
	{
		foreach (Atlas atlas in _Atlas) {
			if (atlas.IsContainsCostumeName(CostumeName)) {
				return atlas;
			}
		}

		return null;
	}

	/// <summary>
	/// The CostumeType argument is stored as the new entry's _CostumeName, which is the key
	/// GetAtlas matches on.
	/// </summary>
	public void InsertAtlas(string CostumeType, TextureAtlas TextureAtlas)
	{
		_Atlas.Add(new Atlas(CostumeType, TextureAtlas));
	}
}

[Serializable]
public class Atlas
{
	public string _CostumeName;
	public TextureAtlas _TextureAtlas;

	public Atlas(string CostumeName, TextureAtlas TextureAtlas)
	{
		_CostumeName = CostumeName;
		_TextureAtlas = TextureAtlas;
	}

	public bool IsContainsCostumeName(string CostumeName)
	{
		if (_CostumeName.Equals(CostumeName)) {
			return true;
		}

		return false;
	}
}

/// <summary>
/// Pairs a texture name with the atlas that holds it. GetTextureGUID resolves the name against that
/// atlas each time it is called.
/// </summary>
public class SaveReplaceAtlas
{
	public string _TextureName;
	public TextureAtlas _TextureAtlas;

	public SaveReplaceAtlas(string TextureName, TextureAtlas TextureAtlas)
	{
		_TextureName = TextureName;
		_TextureAtlas = TextureAtlas;
	}

	public string GetTextureGUID()
	{
		return _TextureAtlas.GetTextureGUIDFromName(_TextureName);
	}
}

/// <summary>
/// Per-character bone pivots, searched in insertion order by exact bone name.
/// </summary>
[Serializable]
public class CharPivotData
{
	public string _CharType;
	public List<PivotData> _PivotData = new List<PivotData>();

	public CharPivotData(string CharType)
	{
		_CharType = CharType;
	}

	public bool IsContainsCharType(string CharType)
	{
		if (_CharType.Equals(CharType)) {
			return true;
		}

		return false;
	}

	public Vector2 GetPivotData(string BoneName)
	{
		foreach (PivotData data in _PivotData) {
			if (data.IsContainsBoneName(BoneName)) {
				return data._Pivot;
			}
		}

		// A missing bone returns Vector2.zero, which cannot be told apart from a stored pivot of
		// zero.
		return Vector2.zero;
	}

	public void InsertPivotData(string BoneName, Vector2 Pivot)
	{
		PivotData data = new PivotData(BoneName, Pivot);
		_PivotData.Add(data);
	}
}

[Serializable]
public class PivotData
{
	public string _BoneName;
	public Vector2 _Pivot;

	public PivotData(string BoneName, Vector2 Pivot)
	{
		_BoneName = BoneName;
		_Pivot = Pivot;
	}

	public bool IsContainsBoneName(string BoneName)
	{
		if (_BoneName.Equals(BoneName)) {
			return true;
		}

		return false;
	}
}

/// <summary>
/// Holds an eHair value together with a list of bone-to-texture name pairs.
/// </summary>
public class HairStyle
{
	public eHair _Hair;
	public List<TextureNameData> _HairData = new List<TextureNameData>();
}

[Serializable]
public class TextureNameData
{
	public string _BoneName;
	public string _TextureName;
	public TextureNameData(string BoneName, string TextureName)
	{
		_BoneName = BoneName;
		_TextureName = TextureName;
	}
}

/// <summary>
/// One queued spawn request. _startTime is absolute game time because AddEffect adds Time.time to
/// the delay. _pos is a local offset, or the local destination for Projectile effects. The shorter
/// constructors default IsKeepAlive and IsEffectIcon to false.
/// </summary>
public class EffectRenderInfo
{
    public string _effectName;
    public float _startTime;
    public Transform _transform;
    public Vector3 _pos;
    public float _scaleX;
    public EffectRenderType _RenderType;
    public eSkillEffectType _SkillEffectType;
    public bool _IsKeepAlive;
    public bool _IsEffectIcon;
    public bool _IsHeroEnemy;
    public NewBattleBase _nbb;

    public EffectRenderInfo(string effectName, float startTime, Transform transform, Vector3 pos, float scleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType ,bool IsHeroEnemy, NewBattleBase nbb)
    {
        _effectName = effectName;
        _startTime = startTime;
        _transform = transform;
        _pos = pos;
        _scaleX = scleX;
        _RenderType = RenderType;
        _SkillEffectType = SkillEffectType;
        _IsKeepAlive = false;
        _IsEffectIcon = false;
        _IsHeroEnemy = IsHeroEnemy;
        _nbb = nbb;
    }

    public EffectRenderInfo(string effectName, float startTime, Transform transform, Vector3 pos, float scleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType , bool IsKeepAlive, bool IsHeroEnemy, NewBattleBase nbb)
    {
        _effectName = effectName;
        _startTime = startTime;
        _transform = transform;
        _pos = pos;
        _scaleX = scleX;
        _RenderType = RenderType;
        _SkillEffectType = SkillEffectType;
        _IsKeepAlive = IsKeepAlive;
        _IsEffectIcon = false;
        _IsHeroEnemy = IsHeroEnemy;
        _nbb = nbb;
    }

    public EffectRenderInfo(string effectName, float startTime, Transform transform, Vector3 pos, float scleX, EffectRenderType RenderType,
                                            eSkillEffectType SkillEffectType, bool IsKeepAlive, bool IsEffectIcon, bool IsHeroEnemy, NewBattleBase nbb)
    {
        _effectName = effectName;
        _startTime = startTime;
        _transform = transform;
        _pos = pos;
        _scaleX = scleX;
        _RenderType = RenderType;
        _SkillEffectType = SkillEffectType;
        _IsKeepAlive = IsKeepAlive;
        _IsEffectIcon = IsEffectIcon;
        _IsHeroEnemy = IsHeroEnemy;
        _nbb = nbb;
    }
}


public class P3EffectManager : MonoBehaviour
{
	/// <summary>
	/// Reset to false for each request that is spawned; while it is false, the request's _pos is
	/// added to the effect's local position.
	/// </summary>
	private bool IgnoreAddPos = false;
    /// <summary>
    /// Scratch value for the facing decision in ProcessEffect. It is set from each request before
    /// use.
    /// </summary>
    private bool IsHeroEnemy = false;
    private List<EffectRenderInfo> _effectRenderInfos = new List<EffectRenderInfo>();
	/// <summary>
	/// Roots of every spawned effect, kept so RemoveEffectToMeomryPool can hand them back to the
	/// pool.
	/// </summary>
	private List<GameObject> _effectlist = new List<GameObject>();
    /// <summary>
    /// Name fragments matched with Contains. A keep-alive effect whose name includes any of them,
    /// as "att_dn_fx_2" includes "att_dn_fx", is flagged as an icon and placed at local z -100.
    /// </summary>
    private string[] strBuffIcons = { "att_dn_fx", "def_dn_fx", "vp_start_fx", "taunt_fx1", "silence_01" };

    #region INSTANCE
    
    private static P3EffectManager instance = null;
    public static P3EffectManager Instance
    {
        get
        {
            // Resolves the manager lazily. It reuses one already in the scene, or otherwise
            // creates an "_EffectManager" object that survives scene loads. An instance found in
            // the scene is not marked DontDestroyOnLoad here.
            if (instance == null) {
                instance = FindObjectOfType(typeof(P3EffectManager)) as P3EffectManager;
                if (instance == null) {
                    var obj = new GameObject("_EffectManager");
                    DontDestroyOnLoad(obj);                    
                    instance = obj.AddComponent<P3EffectManager>();
                }
            }

            return instance;
        }
    }
    #endregion

    public void InitEffectManager()
    {
        // This reads the static field, which only the Instance getter assigns, so call it through
        // Instance.
        instance.Init();
    }

    private void Init()
    {
        // Initialising the manager only initialises AnimTriggerMgr, whose flags ProcessEffect
        // reads when choosing which way an effect faces.
        AnimTriggerMgr.Instance.Init();
    }

    bool IsElementEffect( eElement effect_element, eElement owner_element )
    {
        bool ret = false;

        // Keeps an effect whose element is none, or whose element equals the owner's. For any
        // other pair it returns false, and the calling AddEffect adds nothing.
        if( effect_element == eElement.none )
            ret = true;
        else if( effect_element == owner_element )
            ret = true;

        return ret;
    }

    // Overloads without elements: the effect is always added.
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType)
    {
        // These overloads fill in _None and false, then pass the call on to the overload that
        // takes IsEffectIcon, which is the one among them that builds the request.
        AddEffect(effectName, startTime, transform, plusPos, scaleX, RenderType, eSkillEffectType._None, false, false);
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, bool IsKeepAlive)
    {
        AddEffect(effectName, startTime, transform, plusPos, scaleX, RenderType, eSkillEffectType._None, IsKeepAlive, false);
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType, bool IsKeepAlive)
    {
        AddEffect(effectName, startTime, transform, plusPos, scaleX, RenderType, SkillEffectType, IsKeepAlive, false);
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType, bool IsKeepAlive, bool IsEffectIcon)
    {
        // Turns the relative delay into an absolute time: a delay of 0.5 at Time.time 10 gives
        // _startTime 10.5. Requests built here are never hero-enemy and carry no NewBattleBase.
        _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, SkillEffectType, IsKeepAlive, IsEffectIcon, false, null));
    }

    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType,
                            eElement effect_element, eElement owner_element, bool IsKeepAlive, bool IsHeroEnemy, NewBattleBase nbb )
    {
        if(IsElementEffect( effect_element, owner_element ) )
        {
            // Passes the caller's IsHeroEnemy and nbb through, but always uses _None as the skill
            // effect type.
            _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, eSkillEffectType._None, IsKeepAlive, IsHeroEnemy, nbb));
        }
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, bool IsKeepAlive,
                            eElement effect_element, eElement owner_element )
    {
        if(IsElementEffect( effect_element, owner_element ) )
        {
            // Resolves to the constructor that takes IsKeepAlive, IsHeroEnemy and nbb, with
            // hero-enemy set to false and no NewBattleBase.
            _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, eSkillEffectType._None, IsKeepAlive,false, null));
        }
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType, bool IsKeepAlive,
                            eElement effect_element, eElement owner_element )
    {
        if(IsElementEffect( effect_element, owner_element ) )
        {
            _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, SkillEffectType, IsKeepAlive, false, null));
        }
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType, bool IsKeepAlive,
                            bool IsEffectIcon, eElement effect_element, eElement owner_element)
    {
        if(IsElementEffect( effect_element, owner_element))
        {
            _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, SkillEffectType, IsKeepAlive, IsEffectIcon, false, null));
        }
    }

    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, 
                            eSkillEffectType SkillEffectType, bool IsKeepAlive, bool IsEffectIcon, eElement effect_element, eElement owner_element, bool IsHeroEnemy, NewBattleBase nbb)
    {
        if (IsElementEffect(effect_element, owner_element))
        {
            // The most complete element-filtered form: every field of the request comes from the
            // caller.
            _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, SkillEffectType, IsKeepAlive, IsEffectIcon, IsHeroEnemy, nbb));
        }
    }
    public void AddEffect(string effectName, float startTime, Transform transform, Vector3 plusPos, float scaleX, EffectRenderType RenderType, eSkillEffectType SkillEffectType, eElement effect_element, eElement owner_element)
    {
        if (IsElementEffect(effect_element, owner_element))
        {
            // Resolves to the shortest constructor, so the request is neither keep-alive nor an
            // icon, and has no NewBattleBase.
            _effectRenderInfos.Add(new EffectRenderInfo(effectName, startTime + Time.time, transform, plusPos, scaleX, RenderType, SkillEffectType, false, null));
        }
    }

    private void ProcessEffect()
    {
        // Time is read once, so every request checked in this pass is compared against the same
        // instant.
        var nowTime = Time.time;

        for (int i = 0; i < _effectRenderInfos.Count;i++ )
        {
            var info = _effectRenderInfos[i];

            if (info == null)
            {
                continue;
            }

            // Requests whose start time is still in the future stay queued for a later frame. A
            // due request is removed after its spawn attempt, whether or not an object was
            // created.
            if (info._startTime <= nowTime)
            {
                GameObject effectobject = null;
				IgnoreAddPos = false;
                NewBattleBase nbb = null;
				// Target types attach to a bone of the character on info._transform. With a
				// NewBattleBase, the parent is its body bone, root bone or weapon transform, and
				// the effect takes its BattleScale.
				if (info._RenderType == EffectRenderType.TargetBody || info._RenderType == EffectRenderType.TargetRoot || info._RenderType == EffectRenderType.TargetWeapon)
				{
					if( info._transform != null )
						nbb = info._transform.GetComponent<NewBattleBase>();
					if (nbb)
					{
						Transform parent = null;

						if (info._RenderType == EffectRenderType.TargetBody) {
							parent = nbb.goBodyBone.transform;
						}
						else if (info._RenderType == EffectRenderType.TargetRoot) {
							parent = nbb.goRootBone.transform;
						}
						else if (info._RenderType == EffectRenderType.TargetWeapon) {
							parent = nbb.transWeapon;
						}

                        // A keep-alive effect is spawned only if the character's keep-alive list
                        // has no entry with the same name, so repeated requests do not stack. When
                        // such an entry exists, nothing is spawned and this request ends with a
                        // null object.
                        if (info._IsKeepAlive)
                        {
                            bool hasEffect = false;

                            for (int iLoop = 0; iLoop < nbb.m_listKeepAliveEffect.Count; ++iLoop)
                            {
                                if (nbb.m_listKeepAliveEffect[iLoop].effectname.Equals(info._effectName))
                                {
                                    hasEffect = true;
                                }
                            }

                            if (hasEffect == false)
                            {
                                effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, parent, nbb.BattleScale);

                                // Every fragment is checked, with no early exit. A match replaces
                                // the queued offset with z -100 and marks the effect as an icon
                                // before it is recorded.
                                for (int index = 0; index < strBuffIcons.Length; index++)
                                {
                                    if (info._effectName.Contains(strBuffIcons[index]))
                                    {
                                        info._pos = new Vector3(0, 0, -100);
                                        info._IsEffectIcon = true;
                                    }
                                    else
                                    {
                                    }
                                }
                                // Registers the effect on the character, then has the character
                                // reposition its icons with the new entry included.
                                nbb.m_listKeepAliveEffect.Add(new sKeepAliveEffect(info._SkillEffectType, effectobject, info._IsEffectIcon, info._effectName));
                                nbb.UpdateEffectIconPosition();
                            }
                        }
                        else
                        {
						    effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, parent, nbb.BattleScale);
						    // Only one-off target effects fall back to hit_03 when the named
						    // effect cannot be made; the keep-alive path above has no fallback.
						    if (effectobject == null) {
							    effectobject = MemoryPool.instance.AddObject("fx_new/hit_03", parent);
						    }
                        }
					}
					else if (info._transform != null) {
						// Without a NewBattleBase, the parent is found by name: goBody or goRoot
						// among the transform's siblings, or the Weapon bone of its BoneAnimation.
						// A fixed 0.7 x 0.7 x 1 scale is used. Keep-alive tracking and the hit_03
						// fallback do not apply here.
						BoneAnimation ba = info._transform.GetComponent<BoneAnimation>();
						Transform goP = null;
						
						if (info._RenderType == EffectRenderType.TargetBody) {
							goP = info._transform.parent.FindChild("goBody");
						}
						else if (info._RenderType == EffectRenderType.TargetRoot) {
							goP = info._transform.parent.FindChild("goRoot");
						}
						else if (info._RenderType == EffectRenderType.TargetWeapon) {
							goP = ba.GetBoneTransform("Weapon");
						}
						effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, goP, new Vector3(0.7f, 0.7f, 1f));
					}
				}
                else
                {
                    if (info._RenderType == EffectRenderType.Map)
                    {
                        // Map effects attach to info._transform itself, and they use the
                        // BattleScale of the request's nbb when one was given.
                        nbb = info._nbb;
                        if (nbb)
                        {
                            if (info._IsKeepAlive)
                            {
                                bool hasEffect = false;

                                for (int iLoop = 0; iLoop < nbb.m_listKeepAliveEffect.Count; ++iLoop)
                                {
                                    if (nbb.m_listKeepAliveEffect[iLoop].effectname.Equals(info._effectName))
                                    {
                                        hasEffect = true;
                                    }
                                }

                                if (hasEffect == false)
                                {
                                    effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform, nbb.BattleScale);
                                    for (int index = 0; index < strBuffIcons.Length; index++)
                                    {
                                        if (info._effectName.Contains(strBuffIcons[index]))
                                        {
                                            info._pos = new Vector3(0, 0, -100);
                                            info._IsEffectIcon = true;
                                        }
                                        else
                                        {
                                        }
                                    }
                                    nbb.m_listKeepAliveEffect.Add(new sKeepAliveEffect(info._SkillEffectType, effectobject, info._IsEffectIcon, info._effectName));
                                    nbb.UpdateEffectIconPosition();
                                }
                            }
                            else
                            {
                                effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform, nbb.BattleScale);
                            }
                        }
                        else
                        {
                            effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform, new Vector3(0.7f, 0.7f, 1f));
                        }
                    }
                    else if (info._RenderType == EffectRenderType.Position)
                    {
                        // Position effects also attach to info._transform. The keep-alive spawn
                        // here passes no scale, while the one-off spawn uses BattleScale.
                        nbb = info._nbb;
                        if (nbb)
                        {
                            if (info._IsKeepAlive)
                            {
                                bool hasEffect = false;

                                for (int iLoop = 0; iLoop < nbb.m_listKeepAliveEffect.Count; ++iLoop)
                                {
                                    if (nbb.m_listKeepAliveEffect[iLoop].effectname.Equals(info._effectName))
                                    {
                                        hasEffect = true;
                                    }
                                }

                                if (hasEffect == false)
                                {
                                    effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform);
                                    for (int index = 0; index < strBuffIcons.Length; index++)
                                    {
                                        if (info._effectName.Contains(strBuffIcons[index]))
                                        {
                                            info._pos = new Vector3(0, 0, -100);
                                            info._IsEffectIcon = true;
                                        }
                                        else
                                        {
                                        }
                                    }
                                    nbb.m_listKeepAliveEffect.Add(new sKeepAliveEffect(info._SkillEffectType, effectobject, info._IsEffectIcon, info._effectName));
                                    nbb.UpdateEffectIconPosition();
                                }
                                
                            }
                            else
                            {
                                effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform, nbb.BattleScale);
                            }
                        }
                        else
                        {
                            effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform);
                        }
                        
                    }
                    else
                    {
                        // Every other render type, including Projectile, attaches to
                        // info._transform with no scale argument.
                        effectobject = MemoryPool.instance.AddObject("fx_new/" + info._effectName, info._transform);
                    }
                    // A null result from any non-target branch above is replaced by fx_new/hit_03
                    // under info._transform.
                    if (effectobject == null)
                    {
                        effectobject = MemoryPool.instance.AddObject("fx_new/hit_03", info._transform);
                    }
				}

				// Effects other than the four hero-back names are moved toward negative z: by 0.05
				// when the root has no legacy particleSystem, and by 0.02 when it has one. For
				// example, a root at z 0 ends at z -0.05.
				if( !IsHeroBackEffect( info._effectName ) && effectobject != null )
				{
	                if (effectobject.particleSystem == null)
                    {
                        effectobject.transform.position = new Vector3(effectobject.transform.position.x, effectobject.transform.position.y, effectobject.transform.position.z - 0.05f);
                    }
	                else
                    {
                        effectobject.transform.position = new Vector3(effectobject.transform.position.x, effectobject.transform.position.y, effectobject.transform.position.z - 0.02f);
                    }
				}
					
                if (effectobject != null)
                {
					// A projectile first jumps 10 units along its own local z, with its scale
					// applied through the matrix. iTween then moves it over one second to _pos in
					// local space, so here _pos is a destination, not an offset.
					if ( info._RenderType == EffectRenderType.Projectile ) {                
						effectobject.transform.position = effectobject.transform.localToWorldMatrix.MultiplyPoint3x4( new Vector3( 0f, 0f, 10f ) );
						Vector3 v = info._pos;
						iTween.MoveTo( effectobject, iTween.Hash( "x", v.x, "y", v.y, "z", v.z, "islocal", true, "time", 1f ) );
					}
					else if ( !IgnoreAddPos ) {
						// For every other type, _pos is added to the spawned local position, so a
						// buff icon's (0, 0, -100) shifts it by -100 along z.
						effectobject.transform.localPosition += info._pos;
					}
                }

                // A taunt_say effect discards the earlier offset and is placed at a fixed local
                // position: x 100 for a hero-enemy request, and x -100 otherwise.
                if (effectobject != null && info._effectName.Equals("taunt_say"))
                {
                    if (info._IsHeroEnemy)
                    {
                        effectobject.transform.localPosition = new Vector3(100, 150, 0);
                    }
                    else
                    {
                        effectobject.transform.localPosition = new Vector3(-100, 150, 0);
                    }
                }

                if (effectobject != null)
                {
                    // Facing starts from the request's flag, and inside the loop AnimTriggerMgr
                    // can override it. A PVP enemy forces true; otherwise a non-negative
                    // _CharTypeForEditor gives false for 0 and true for any other value.
                    IsHeroEnemy = info._IsHeroEnemy;
                    GameObject rootobject = effectobject;
                    // The ParticleScaling components on the root or its children are where facing
                    // is applied; if there are none, only the root's x scale is made positive.
                    ParticleScaling[] psArray = effectobject.GetComponentsInChildren<ParticleScaling>();

                    if (psArray.Length > 0)
                    {
                        for (int indexP = 0; indexP < psArray.Length; indexP++)
                        {
                            if (psArray[indexP] != null)
                            {
                                if (!(AnimTriggerMgr.Instance._IsPVPEnemy))
                                {
                                    if (AnimTriggerMgr.Instance._CharTypeForEditor >= 0)
                                    {
                                        if (AnimTriggerMgr.Instance._CharTypeForEditor == 0)
                                        {
                                            IsHeroEnemy = false;
                                        }
                                        else
                                        {
                                            IsHeroEnemy = true;
                                        }
                                    }
                                }
                                else
                                {
                                    IsHeroEnemy = true;
                                }

                                // From here the variable points at the child; the list below
                                // records the spawned root.
                                effectobject = psArray[indexP].gameObject;

                                // Whether the character itself is a hero enemy comes from nbb when
                                // there is one, and otherwise from AnimTriggerMgr.
                                bool bIsHeroEnemyFlag = false;
                                if (nbb) {
                                    if (nbb.IsHeroEnemy()) {
                                        bIsHeroEnemyFlag = true;
                                    }
                                    else {
                                        bIsHeroEnemyFlag = false;
                                    }
                                }
                                else {
                                    bIsHeroEnemyFlag = AnimTriggerMgr.Instance._IsHeroEnemy;
                                }

                                // A flipped effect gets a negative x scale: 0.7 becomes -0.7, and
                                // -0.7 stays -0.7. Screen effects on a hero-enemy character also
                                // have their local x negated, whatever its current sign. An
                                // unflipped effect gets a positive x scale.
                                if (IsHeroEnemy)
                                {
                                    if (bIsHeroEnemyFlag)
                                    {
                                        if (info._RenderType == EffectRenderType.EnemyScreen || info._RenderType == EffectRenderType.AllyScreen)
                                        {
                                            effectobject.transform.localPosition = new Vector3(effectobject.transform.localPosition.x * -1, effectobject.transform.localPosition.y, effectobject.transform.localPosition.z);
                                        }
                                    }
                                    effectobject.transform.localScale = new Vector3(-Mathf.Abs(effectobject.transform.localScale.x), effectobject.transform.localScale.y, effectobject.transform.localScale.z);
                                }
                                else
                                {
                                    effectobject.transform.localScale = new Vector3(Mathf.Abs(effectobject.transform.localScale.x), effectobject.transform.localScale.y, effectobject.transform.localScale.z);
                                }
                            }
                        }
                    }
                    else
                    {
                        effectobject.transform.localScale = new Vector3(Mathf.Abs(effectobject.transform.localScale.x), effectobject.transform.localScale.y, effectobject.transform.localScale.z);

                    }

                    _effectlist.Add(rootobject);
                }
                else
                {
                    // A null here, such as a keep-alive target effect already present on the
                    // character, is only logged, and the request is still removed below.
                    Debug.Log("effect is null");
                }
							
				_effectRenderInfos.RemoveAt(i);
            }
        }
    }

	public bool IsHeroBackEffect( string effetname )
	{
		// Exact, case-sensitive matches only. These names skip the z shift, so they keep whatever
		// z the spawn gave them.
		if( effetname.Equals( "att_up2" ) || effetname.Equals( "eva_up_fx" ) || effetname.Equals( "att_clock" ) || effetname.Equals( "att_clock_r" ) )
			return true;

		return false;
	}

	public void RemoveEffectToMeomryPool()
	{
		// Hands every recorded root back to MemoryPool, then empties both lists, so queued
		// requests that had not started are discarded as well.
		for(int i = 0; i < _effectlist.Count; i++)
		{
            MemoryPool.instance.DestroyObject(_effectlist[i]);
		}
        _effectRenderInfos.Clear();
		_effectlist.Clear();
	}

    void Update()
    {
        // Drains the queue once per frame, so an effect appears on the first frame whose Time.time
        // reaches its start time.
        ProcessEffect();
    }
}
