/*
 * Static helpers for a Unity game, most of them independent lookups called from elsewhere. A
 * shared clock offset, set from a server timestamp, turns local time into server time for
 * countdown text and boost checks; until it is set the offset is zero and local time is used. The
 * object helpers create prefabs from Resources or asset bundles under a parent transform,
 * rebinding shaders by name on bundle-loaded objects, and build character and monster objects
 * either from pooled animated objects or from the player bundle. Other helpers choose Korean
 * postpositions, format times, items and prices, save and load JSON files under
 * persistentDataPath, and map enums to item indexes, colours and delays.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;
using SmoothMoves;
using dralelor;

public static class Util
{
	//--------------------------------------------------------------
	//	서버 시간 설정 방식
	//--------------------------------------------------------------
	private static TimeSpan _tsGabC2S = new TimeSpan(0);

	//	서버 기준 시간 가져오기
	public static DateTime GetDateTimeNowByServer()
	{
		// Example: the server reported 12:00:05 while the local clock read 12:00:00, so the offset
		// is +5 s, and a later local 13:00:00 returns 13:00:05.
		return DateTime.Now + _tsGabC2S;
	}
	public static DateTime GetDateTimeNowByServer(DateTime time)
	{
		// DateTime.MinValue passes through unchanged as an unset marker; adding a negative offset
		// to it would throw ArgumentOutOfRangeException.
		if (time == DateTime.MinValue)
		{
			return time;
		}
		return time + _tsGabC2S;
	}

	//	서버에서 받아온 시간 등록 (서버로 부터 받아온 시간값으로 호출)
	public static void SetDateTimeGabByServer(DateTime dtFromServer)
	{
		//	서버시간에서 클라이언트 시간 뺀값을 DateTime기준 = 0의 감산기반으로 보관한다
		_tsGabC2S = dtFromServer - DateTime.Now;
	}

	/// <summary>
	/// 서버 시간 기준 요일 번호
	/// </summary>
	/// <returns>1(월)~7(일)</returns>
	public static int GetCurrentP3WeekIndexFromServerTime()
	{
		// DayOfWeek counts Sunday as 0 and Saturday as 6, so only Sunday needs remapping: Sunday 0
		// becomes 7, while Wednesday 3 stays 3.
		int iWeekIndex = (int)GetDateTimeNowByServer().DayOfWeek;

		if (iWeekIndex == 0)
		{
			iWeekIndex = 7;
		}

		return iWeekIndex;
	}

	/// <summary>
	/// Loads a prefab by Resources path, returns null when the path has no GameObject, and forwards
	/// the prefab's own local position and rotation with the caller's scale to the GameObject
	/// overload.
	/// </summary>
	public static GameObject AddPrefabsObjectEffect(string strPrefabsName, Transform parentTrans, Vector3 scale)
	{
		GameObject prefab = Resources.Load(strPrefabsName) as GameObject;
		if(prefab == null)
			return null;

		return AddPrefabsObjectEffect(prefab, parentTrans, prefab.transform.localPosition, prefab.transform.localRotation, scale);
	}

	public static GameObject AddPrefabsObjectEffect(AssetBundle bundle, string strPrefabsName, Transform parentTrans , Vector3 scale)
	{
		// A missing name only logs a warning; the load below still runs, gets null and makes the
		// method return null.
		if (!bundle.Contains(strPrefabsName))
		{
			Debug.LogWarning("ERROR!! can not find prefab in assetbundle.." + "[" + strPrefabsName + "]");
		}

		// Uses the legacy AssetBundle.Load(name, type); the 'as' cast leaves null if the asset
		// isn't a GameObject.
		GameObject prefab = bundle.Load(strPrefabsName , typeof(GameObject)) as GameObject;

		if (prefab == null)
			return null;

		// Goes through the bundle variant so the new instance also gets its shaders rebound.
		return AddPrefabsObjectEffectForBundle(prefab, parentTrans, prefab.transform.localPosition , prefab.transform.localRotation, scale);
	}

	public static GameObject AddPrefabsObjectEffectForBundle(GameObject prefab, Transform parentTrans, Vector3 localPosition, Quaternion rotation, Vector3 localScale)
	{
		// The parent is set before the local values so that position and scale are relative to
		// parentTrans; setting them first would leave them relative to the world until reparenting
		// moved them.
		GameObject newObject = GameObject.Instantiate(prefab) as GameObject;
		newObject.transform.parent = parentTrans;
		newObject.transform.localScale = new Vector3(1.0f , 1.0f , 1.0f);
		newObject.transform.localPosition = localPosition;

		// Rebinds each material's shader by name on the new instance and its active children.
		UpdateShaderForBundle(newObject);

		// Clears only the local parameter; the loaded prefab asset and the caller's reference are
		// untouched.
		prefab = null;

		return newObject;
	}

	/// <summary>
	/// Resources-path counterpart of the bundle variant above: same placement steps, without the
	/// shader pass.
	/// </summary>
	public static GameObject AddPrefabsObjectEffect(GameObject prefab, Transform parentTrans, Vector3 localPosition, Quaternion rotation, Vector3 localScale)
	{
		GameObject newObject = GameObject.Instantiate(prefab) as GameObject;
		newObject.transform.parent = parentTrans;
		newObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		newObject.transform.localPosition = localPosition;

		prefab = null;

		return newObject;
	}

	/// <summary>
	/// Bundle variant that keeps the prefab's authored local position and scale and runs the shader
	/// rebind through AddPrefabsObjectForBundle.
	/// </summary>
	public static GameObject AddPrefabsObject(AssetBundle bundle, string strPrefabsName, Transform parentTrans)
	{
		if (!bundle.Contains(strPrefabsName))
		{
			Debug.LogWarning("ERROR!! can not find prefab in assetbundle.." + "[" + strPrefabsName + "]");
		}

		GameObject prefab = bundle.Load(strPrefabsName, typeof(GameObject)) as GameObject;

		if (prefab == null)
		{
			return null;
		}

		return AddPrefabsObjectForBundle(prefab, parentTrans);
	}

	/// <summary>
	/// Resources variant; a path with no GameObject returns null before anything is instantiated.
	/// </summary>
	public static GameObject AddPrefabsObject(string strPrefabsName, Transform parentTrans)
	{
		GameObject prefab = Resources.Load(strPrefabsName) as GameObject;

		if (prefab == null)
			return null;

		return AddPrefabsObject(prefab, parentTrans);
	}

	public static GameObject AddPrefabsObject(GameObject prefab, Transform parentTrans)
	{
		// Reuses the prefab's own localPosition and localScale, so the instance sits under the new
		// parent with the offsets it was authored with.
		return AddPrefabsObject(prefab, parentTrans, prefab.transform.localPosition, prefab.transform.localScale);
	}

	public static GameObject AddPrefabsObjectForBundle(GameObject prefab, Transform parentTrans)
	{
		return AddPrefabsObjectForBundle(prefab, parentTrans, prefab.transform.localPosition, prefab.transform.localScale);
	}

	public static GameObject AddPrefabsObject(string strPrefabsName, Transform parentTrans, Vector3 localPosition, Vector3 localScale)
	{
		return AddPrefabsObject(Resources.Load(strPrefabsName) as GameObject, parentTrans, localPosition, localScale);
	}

	public static GameObject AddPrefabsObject(AssetBundle bundle, string strPrefabsName, Transform parentTrans, Vector3 localPosition, Vector3 localScale)
	{
		return AddPrefabsObject(bundle.Load(strPrefabsName, typeof(GameObject)) as GameObject, parentTrans, localPosition, localScale);
	}

	/// <summary>
	/// Base creation step for the plain variants: clone, attach to parentTrans, then apply local
	/// position and scale; rotation is not set here.
	/// </summary>
	public static GameObject AddPrefabsObject(GameObject prefab, Transform parentTrans, Vector3 localPosition, Vector3 localScale)
	{
		GameObject newObject = GameObject.Instantiate(prefab) as GameObject;
		newObject.transform.parent = parentTrans;
		newObject.transform.localPosition = localPosition;
		newObject.transform.localScale = localScale;

		prefab = null;

		return newObject;
	}

	//	번들에서 생성한 오브젝트의 셰이더를 다시 찾아 적용한다
	public static void UpdateShaderForBundle(GameObject newObject)
	{

		// activeSelf is stored so the last line can restore it, because the object may be switched
		// on below.
		bool isActive = newObject.activeSelf;
		// GetComponentsInChildren without includeInactive only returns components on active
		// objects, so an inactive root is activated before the scan below.
		if (newObject.activeInHierarchy == false)
		{
			newObject.SetActive(true);
		}


		if (newObject.renderer)
		{
			// sharedMaterials edits the material assets themselves, so the new shader is seen by
			// every object using those materials; the materials property would create per-object
			// copies instead.
			Material[] materials_2 = newObject.renderer.sharedMaterials;

			string[] shaderName = new string[materials_2.Length];

			// First pass records each shader name; empty material slots are skipped and their
			// entries stay null.
			for (int i = 0; i < materials_2.Length; i++)
			{
				if (materials_2[i])
				{
					shaderName[i] = materials_2[i].shader.name;
				}
			}

			// Second pass looks each name up with Shader.Find and assigns the result to the same
			// material, again skipping empty slots.
			for (int i = 0; i < materials_2.Length; i++)
			{
				if (materials_2[i])
				{
					materials_2[i].shader = Shader.Find(shaderName[i]);
				}
			}
		}
		else if (newObject.GetComponent<UISprite>())
		{
			// A UISprite has no renderer of its own here, so the atlas's shared sprite material is
			// rebound instead, which affects every sprite drawn from that atlas.
			string shaderName = newObject.GetComponent<UISprite>().atlas.spriteMaterial.shader.name;
			newObject.GetComponent<UISprite>().atlas.spriteMaterial.shader = Shader.Find(shaderName);
		}

		// The returned array includes the root's own Transform, so the root's materials also pass
		// through this loop after the block above.
		Transform[] allRenderers = newObject.GetComponentsInChildren<Transform>();
		foreach (Transform m in allRenderers)
		{
			if (m.gameObject.renderer)
			{
				{
					Material[] materials_2 = m.gameObject.renderer.sharedMaterials;

					string[] shaderName = new string[materials_2.Length];

					for (int i = 0; i < materials_2.Length; i++)
					{
						if (materials_2[i])
						{
							shaderName[i] = materials_2[i].shader.name;
						}
					}

					for (int i = 0; i < materials_2.Length; i++)
					{
						if (materials_2[i])
						{
							materials_2[i].shader = Shader.Find(shaderName[i]);
						}
					}
				}
			}
			else if (m.gameObject.GetComponent<UISprite>())
			{
				string shaderName = m.gameObject.GetComponent<UISprite>().atlas.spriteMaterial.shader.name;
				m.gameObject.GetComponent<UISprite>().atlas.spriteMaterial.shader = Shader.Find(shaderName);
			}
		}

		// Restores the stored activeSelf, so an object that arrived inactive leaves inactive.
		newObject.SetActive(isActive);
	}

	/// <summary>
	/// Bundle variant with caller-chosen position and scale; it runs the same shader rebind as
	/// AddPrefabsObjectEffectForBundle.
	/// </summary>
	public static GameObject AddPrefabsObjectForBundle(GameObject prefab, Transform parentTrans, Vector3 localPosition, Vector3 localScale)
	{
		GameObject newObject = GameObject.Instantiate(prefab) as GameObject;
		newObject.transform.parent = parentTrans;
		newObject.transform.localPosition = localPosition;
		newObject.transform.localScale = localScale;

		UpdateShaderForBundle(newObject);
		prefab = null;

		return newObject;
	}

	/// <summary>
	/// Position-only variant: scale stays whatever Instantiate produced from the prefab.
	/// </summary>
	public static GameObject AddPrefabsObject(GameObject prefab, Transform parentTrans, Vector3 localPosition)
	{
		GameObject newObject = GameObject.Instantiate(prefab) as GameObject;
		newObject.transform.parent = parentTrans;
		newObject.transform.localPosition = localPosition;

		prefab = null;

		return newObject;
	}


	/// <summary>
	/// Loads a fixed portrait texture from Resources; a missing file gives null through the 'as'
	/// cast.
	/// </summary>
	public static Texture AddTexture_HeroType_Exp()
	{
		string strPath = "portrait/Hero/Hero_Exp01";
		return Resources.Load(strPath) as Texture;
	}

	public static Texture AddTexture_HeroType_Joker()
	{
		string strPath = "portrait/Hero/Hero_Joker01";
		return Resources.Load(strPath) as Texture;
	}

	/// <summary>
	/// Job indexes above 1 return "Women" from both gender branches; every other index returns
	/// "Kids".
	/// </summary>
	public static string GetCharacterFileName(P3Character character)
	{
		if (character.iJobIndex > 1) //	아이들
		{
			if (character.Look.iGender == 1) //	소년
				return "Women";
			else
				return "Women";
		}

		return "Kids";
	}

	/// <summary>
	/// The boost counts as active only while its expiry is later than server-adjusted now. The
	/// value is printed as given and the rate is only appended as text: value 1500 with rate 20
	/// gives "1500G (+20%)", and after expiry "1500G".
	/// </summary>
	public static string GetGoldBoostString(int value)
	{
		string str = "0G";
		if(P3GameMgr.Instance.dtGoldBoostExpire > Util.GetDateTimeNowByServer())
		{
			str = string.Format("{0}G (+{1}%)", value, P3GameMgr.Instance.iGoldBoostRate);
		}
		else
		{
			str = string.Format("{0}G", value);
		}
		return str;
	}

	/// <summary>
	/// Same rule for the experience boost: value 300 with rate 50 gives "+300 (+50%)", otherwise
	/// "+300".
	/// </summary>
	public static string GetExpBoostString(int value)
	{
		string str = "+0";
		if (P3GameMgr.Instance.dtExpBoostExpire > Util.GetDateTimeNowByServer())
		{
			str = string.Format("+{0} (+{1}%)", value, P3GameMgr.Instance.iExpBoostRate);
		}
		else
		{
			str = string.Format("+{0}", value);
		}
		return str;
	}

	/// <summary>
	/// Builds a displayable character. The prefab name is "W_Sister" for resource "default" and the
	/// resource name otherwise. A pooled object is tried first when the global object manager flag
	/// and bUseAniObjectMgr allow it. Otherwise the object is instantiated from the assetBundle
	/// GameObject, which is used as a prefab, or loaded by name from the player bundle. Scale,
	/// rotation, BoneAnimation setup and the idle effect are applied to whichever object was
	/// obtained.
	/// </summary>
	public static GameObject AddCharacterObject(P3Character character, Transform parentTrans, bool isUseWeapon = true, GameObject assetBundle = null, bool bUseAniObjectMgr = true)
	{
		string strPrefabsName = string.Empty;
		Vector3 localScale = Vector3.zero;
		bool isCharacterPlayer = false;
		bool bUseAniObjectMgrTemp = false;

		//	캐릭터 이름에 따른 애니메이션 표시
		if (character.tiCharacter.resource_name.Equals("default"))
		{
			isCharacterPlayer = false;
			strPrefabsName += "W_Sister";
			localScale = new Vector3(1.1f, 1.1f, 1.0f);
		}
		else
		{
			isCharacterPlayer = false;
			strPrefabsName += character.tiCharacter.resource_name;

			localScale = new Vector3(1.1f, 1.1f, 1.0f);
		}
		GameObject newCharacterObject = null;

		if (P3GlobalDatas.bUseObjectMgr)
		{
			if (bUseAniObjectMgr)
			{
				newCharacterObject = P3AniObjectMgr.Instance.GetAniObject(character);
				// Records whether the pool supplied the object; the hero texture swap further down
				// runs only when it did not.
				bUseAniObjectMgrTemp = newCharacterObject != null;
			}

			if (newCharacterObject != null)
			{
				// A pooled object already exists, so it is only reparented and placed at the
				// parent's origin; scale and rotation are set after the branches.
				newCharacterObject.transform.parent = parentTrans;
				newCharacterObject.transform.localPosition = Vector3.zero;
			}
			else
			{
				if (assetBundle != null)
				{
					// The GameObject is passed to the plain AddPrefabsObject overload, so no
					// shader rebind is done on this path.
					newCharacterObject = AddPrefabsObject(assetBundle, parentTrans);
				}
				else
				{
					newCharacterObject = AddPrefabsObject(P3BundleMgr.Instance.m_PlayerBundle, strPrefabsName, parentTrans);
				}
			}
		}
		else
		{
			if (assetBundle != null)
				newCharacterObject = AddPrefabsObject(assetBundle, parentTrans);
			else
				newCharacterObject = AddPrefabsObject(P3BundleMgr.Instance.m_PlayerBundle, strPrefabsName, parentTrans);
		}

		// Applied after every branch, so pooled and new objects end with the same 1.1 x 1.1 scale
		// and zero local rotation.
		newCharacterObject.transform.localScale = localScale;
		newCharacterObject.transform.localRotation = Quaternion.Euler(0, 0, 0);

		BoneAnimation ba = newCharacterObject.GetComponentInChildren<BoneAnimation>();
		if (ba != null)
		{
			if (isCharacterPlayer)
			{
				CharCostume charCostume = ba.GetComponent<CharCostume>();
				if (charCostume)
				{
					// 리소스명으로 
					string resName = strPrefabsName.Replace("Player/", string.Empty);
					// The "Player/" prefix is stripped first; Enum.Parse then throws
					// ArgumentException if the remaining name is not an eCharacterType member.
					eCharacterType ectype = (eCharacterType)Enum.Parse(typeof(eCharacterType), resName);

					//	캐릭터 성별에 따른 형상 생성
					if (character.iJobIndex > 1) //	아이들
					{
					}
					else
					{
						if (character.Look.iGender == 1) //	소년
							ectype = eCharacterType.Boy;
					}

					// Job index 1 or below with gender 1 overrides the parsed type with Boy; other
					// cases keep the type parsed from the resource name.
					charCostume.SetCharType(ectype);
				}
				ChangeCharacterBoneWithCharacter(ba, character, isUseWeapon);
			}
			else if (bUseAniObjectMgrTemp == false)
			{
				// Swaps atlas textures to the variant from the character table row; pooled objects
				// skip this step.
				ChangeHeroBoneTextureWithCharacter(ba, character);
			}

			// Disables the BoneAnimation collider and sets updateColors before the bounds are
			// adjusted.
			ba.collider.enabled = false;
			ba.updateColors = true;
			// -42~42로 표시되는 애니메이션 시작포지션을 0,0,0으로 이동함
			Bounds boundOrg = ba.GetComponent<SkinnedMeshRenderer>().localBounds;
			// Bounds is a struct, so its center cannot be assigned on the property's return value;
			// the code copies it, edits the copy and writes it back.
			Bounds boundTemp = boundOrg;
			boundTemp.center = Vector3.zero;
			ba.GetComponent<SkinnedMeshRenderer>().localBounds = boundTemp;

			//	idle 애니 처리를 위해 추가
			ba.UnregisterUserTriggerDelegate(AnimTriggerMgr.ProcessTrigger);
			ba.RegisterUserTriggerDelegate(AnimTriggerMgr.ProcessTrigger);

			// Filled only when the character has no cached reference; the component is searched on
			// the BoneAnimation object and added only if absent, and an existing reference is kept
			// as is.
			if (character.m_p3IdleEffect == null)
			{
				character.m_p3IdleEffect = ba.gameObject.GetComponent<P3IdleEffect>();
				if (character.m_p3IdleEffect == null)
				{
					character.m_p3IdleEffect = ba.gameObject.AddComponent<P3IdleEffect>();
				}
			}

			// The element is copied on every call, including when the cached idle effect was
			// reused.
			character.m_p3IdleEffect.element = (int)character.tiCharacter.element_type;
		}

		return newCharacterObject;
	}

	public static void ChangeCharacterBoneWithLook(BoneAnimation ba, CharLook look, bool isUseWeapon)
	{
		// Wraps the look in a fresh P3Character so the character-based overload can read it;
		// nothing else on that character is set.
		P3Character character = new P3Character();
		character.Look = look;

		ChangeCharacterBoneWithCharacter(ba, character, false);
	}

	public static void ChangeCharacterBoneWithCharacter(BoneAnimation ba, P3Character character, bool isUseWeapon)
	{
		if(ba)
		{
			// Int-to-enum casts never fail in C#, so out-of-range look values reach CharGenerator
			// unchanged.
			CharGenerator.Instance.ChangeCostume(ba.gameObject, (eSkin)character.Look.iSkinColor, (eHair)character.Look.iHairType, (eHairColor)character.Look.iHairColor, (eEyeColor)character.Look.iEyeColor);

			eCostume clothes = (eCostume)character.Look.iCostume;
			eAccessory pelts = (eAccessory)character.Look.iAccessoryHead;
			eParts parts = (eParts)character.Look.iWeapon;
			eAccessoryTail tail = (eAccessoryTail)character.Look.iAccessoryTail;

			// When isUseWeapon is false the weapon slot is forced to eParts._None; clothes, head
			// and tail accessories are applied either way.
			CharGenerator.Instance.ChangeEquip(ba.gameObject, clothes, pelts, (isUseWeapon ? parts : eParts._None), tail);
		}

	}
	//영웅에 맞는 textureAtlas변경
	public static void ChangeHeroBoneTextureWithCharacter(BoneAnimation ba, P3Character character)
	{
		// Forwards the character's table row to the overload that does the swap.
		ChangeHeroBoneTextureWithCharacter(ba, character.tiCharacter);
	}

	public static void ChangeHeroBoneTextureWithCharacter(BoneAnimation ba, int iJobIndex)
	{
		// An index with no table row returns without touching the textures.
		P3TICharacter ticharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, iJobIndex);
		if (ticharacter == null)
		{
			return;
		}
		ChangeHeroBoneTextureWithCharacter(ba, ticharacter);
	}

	public static void ChangeHeroBoneTextureWithCharacter(BoneAnimation ba, P3TICharacter tiCharacter)
	{
		string resource_name = tiCharacter.resource_name;
		int tail_name = tiCharacter.tail_name;

		TextureAtlas ta = null;
		// Picks the first non-null atlas whose name equals the resource name; later atlases with
		// the same name are ignored.
		for (int i = 0; i < ba.textureAtlases.Length; i++)
		{
			TextureAtlas tArr2 = ba.textureAtlases[i];
			if (tArr2 == null) continue;
			if (tArr2.name == resource_name)
			{
				ta = tArr2;
				break;
			}
		}

		// Textures are restored before any swap, even when no atlas matched, so earlier swaps
		// never carry over to the next character.
		ba.RestoreTextures();

		// A tail_name of 0 means no variant: the object keeps its restored default textures.
		if (ta != null && tail_name != 0)
		{
			for (int i = 0; i < ta.textureNames.Count; i++)
			{
				string textureName = ta.textureNames[i];
				// "{0:D02}" pads the number to two digits: tail_name 2 turns "Body" into
				// "Body_02", while 12 gives "Body_12" and 123 gives "Body_123".
				string trueTextureName = textureName + string.Format("_{0:D02}", tail_name);
				// Only names whose suffixed variant exists in the same atlas are swapped; others
				// keep their default texture.
				if (ta.textureNames.Contains(trueTextureName))
				{

					ba.SwapTexture(ta.name, textureName , ta.name , trueTextureName);
				}
			}
		}
	}
	/// <summary>
	/// Spawns a monster for a table index. A missing row falls back to monster 0, and a non-zero
	/// recycle_index replaces the index, so several table rows can share one prefab. The pool is
	/// tried first when the global flag is on; otherwise, or when the pool returns nothing, the
	/// prefab is loaded by name from the player bundle.
	/// </summary>
	public static GameObject CreateMonsterPrefabs(Transform parentTrans, Vector3 localPosition, Vector3 localScale, int iMonsterType)
	{
		string strPrefabsName = string.Empty;

		P3TIMonster monster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterType);

		if (monster == null)
		{
			iMonsterType = 0; //	index_type에 설정된 값이 없으면 디폴트 몬스터 사용
		}
		else if (monster != null && monster.recycle_index != 0)
		{
			// Example: index 12 with recycle_index 3 loads and names "Monster003".
			iMonsterType = monster.recycle_index;
		}

		// D03 pads to three digits: 7 gives "Monster007", while 1234 gives "Monster1234".
		strPrefabsName = string.Format("Monster{0:D03}", iMonsterType);

		GameObject newMonsterPrefabs = null;

		if (P3GlobalDatas.bUseObjectMgr)
		{
			newMonsterPrefabs = P3AniObjectMgr.Instance.GetAniObject(eAniObjectType.Monster, iMonsterType, 0);
			if (newMonsterPrefabs != null)
			{
				newMonsterPrefabs.transform.parent = parentTrans;
			}
		}

		if (newMonsterPrefabs == null)
		{
			newMonsterPrefabs = AddPrefabsObject(P3BundleMgr.Instance.m_PlayerBundle, strPrefabsName, parentTrans);
		}

		// Position and scale are applied here so pooled and newly loaded monsters are placed the
		// same way.
		newMonsterPrefabs.transform.localPosition = localPosition;
		newMonsterPrefabs.transform.localScale = localScale;

		// Renames the instance so pooled and new objects share the same name, replacing the
		// "(Clone)" suffix that Instantiate adds.
		newMonsterPrefabs.name = string.Format("Monster{0:D03}", iMonsterType);

		BoneAnimation ba = newMonsterPrefabs.GetComponentInChildren<BoneAnimation>();
		if (ba != null)
		{
			//	idle 애니 처리를 위해 추가
			ba.UnregisterUserTriggerDelegate(AnimTriggerMgr.ProcessTrigger);
			// Same unregister-then-register pattern as in AddCharacterObject, so a reused monster
			// receives one trigger handler.
			ba.RegisterUserTriggerDelegate(AnimTriggerMgr.ProcessTrigger);
		}

		return newMonsterPrefabs;
	}

	//--------------------------------------------------------------
	//	Common Utilità
	//--------------------------------------------------------------
	public static int GetRandom(int min, int max)
	{
		// UnityEngine.Random.Range with int arguments excludes its upper bound, so max + 1 makes
		// max reachable: GetRandom(1, 6) returns 1 to 6.
		return UnityEngine.Random.Range(min, max + 1);
	}

	public static string NSL(string key, string comment = null, string comment2 = null)
	{
		// Both comment parameters are ignored; only the key, which is the source-language text
		// throughout this class, is looked up.
		return Localization.Get(key);
	}

	public static string NSLSound(string key)
	{
		return LocalizationSound.Get(key);
	}

	/// <summary>
	/// 받침의 유무에 따라 적합한 조사를 반환한다.
	/// </summary>
	public static string JOSA(string sourceString, string tailString, bool isSum = true)
	{
		// Forwards to GetPostPositionWithString; with isSum false only the particle is returned.
		return GetPostPositionWithString(sourceString, tailString, isSum);
	}

	public static string GetPostPositionWithString(string sourceString, string tailString)
	{
		return GetPostPositionWithString(sourceString, tailString, true);
	}

	/// <summary>
	/// Chooses the particle form by whether the last character's spoken form ends in a final
	/// consonant. Any language other than ko returns sourceString as it is, without the particle
	/// even when isSum is false; null or empty input is also returned unchanged.
	/// </summary>
	public static string GetPostPositionWithString(string sourceString, string tailString, bool isSum)
	{
		if (SystemSettingMgr.language != eP3Language.ko)
		{
			return sourceString;
		}
		if (sourceString == null || sourceString.Length <= 0)
		{
			return sourceString;
		}

		//	끝단어 가져오기
		char endString = sourceString.ToCharArray()[sourceString.ToCharArray().Length - 1];
		//	끝단어에 '가 낀 명장(', <- '에 대한 예외조사
		if (endString == '\'')
		{
			// A trailing apostrophe is skipped, so a quoted name is judged by the character inside
			// the quote.
			endString = sourceString.ToCharArray()[sourceString.ToCharArray().Length - 2];
		}

		//	숫자 예외 처리
		if (endString >= '0' && endString <= '9')
		{
			// Digits are judged by their Korean reading: 0, 3 and 6 end in a consonant, 1, 7 and 8
			// end in ㄹ, which takes 로 rather than 으로, and 2, 4, 5 and 9 end in a vowel.
			switch (endString)
			{
				case '0':
				case '3':
				case '6':
					//	은,이,을,과,으로
					if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_NEUN)) //	는
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EUN;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_GA)) //	가
					{
						tailString = eNationalLanguage.KOREAN_JOSA_I;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_RUL)) //	를
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EUL;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_WA)) //	와
					{
						tailString = eNationalLanguage.KOREAN_JOSA_GWA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_RO)) //	로
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EURO;
					}
					break;
				case '1':
				case '7':
				case '8':
					//	은,이,을,과,로
					if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_NEUN)) //	는
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EUN;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_GA)) //	가
					{
						tailString = eNationalLanguage.KOREAN_JOSA_I;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_RUL)) //	를
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EUL;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_WA)) //	와
					{
						tailString = eNationalLanguage.KOREAN_JOSA_GWA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EURO)) //	으로
					{
						// For 1, 7 and 8 the consonant forms are used except for 으로, which becomes
						// 로; a 로 passed in stays 로.
						tailString = eNationalLanguage.KOREAN_JOSA_RO;
					}
					break;
				case '2':
				case '4':
				case '5':
				case '9':
					//	는,가,를,와,로
					if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EUN)) //	은
					{
						tailString = eNationalLanguage.KOREAN_JOSA_NEUN;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_I)) //	이
					{
						tailString = eNationalLanguage.KOREAN_JOSA_GA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EUL)) //	을
					{
						tailString = eNationalLanguage.KOREAN_JOSA_RUL;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_GWA)) //	과
					{
						tailString = eNationalLanguage.KOREAN_JOSA_WA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EURO)) //	으로
					{
						tailString = eNationalLanguage.KOREAN_JOSA_RO;
					}
					break;
			}

			// Digits return here; the Hangul branch below is only for other characters.
			return (isSum ? sourceString : "") + tailString;
		}
		//	한글 처리
		else
		{
			int unicode = endString;
			// Hangul syllables are encoded from 0xAC00 as ((initial * 21) + medial) * 28 + final,
			// so subtracting the base leaves an index in the range 0 to 11171.
			unicode = unicode - 0xAC00;//초성 중성 종성 유니코드 분리 
			if (unicode >= 0 && unicode <= (0xD7A3 - 0xAC00))
			{
				// The remainder mod 28 is the final-consonant index; the extra mod 588 (21 * 28)
				// does not change it. Example: '한' is 0xD55C, 0xD55C - 0xAC00 = 10588, 10588 % 588
				// = 4, 4 % 28 = 4, which is not 0, so the syllable has a final consonant and 는
				// becomes 은.
				int lastCharacter = (unicode % 588) % 28;
				if (lastCharacter != 0) //	종성이 있는 경우
				{
					//	은,이,을,과,으로
					if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_NEUN)) //	는
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EUN;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_GA)) //	가
					{
						tailString = eNationalLanguage.KOREAN_JOSA_I;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_RUL)) //	를
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EUL;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_WA)) //	와
					{
						tailString = eNationalLanguage.KOREAN_JOSA_GWA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_RO)) //	로
					{
						tailString = eNationalLanguage.KOREAN_JOSA_EURO;
					}
				}
				else //	종성이 없는 경우
				{
					//	는,가,를,와,로
					if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EUN)) //	은
					{
						tailString = eNationalLanguage.KOREAN_JOSA_NEUN;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_I)) //	이
					{
						tailString = eNationalLanguage.KOREAN_JOSA_GA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EUL)) //	을
					{
						tailString = eNationalLanguage.KOREAN_JOSA_RUL;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_GWA)) //	과
					{
						tailString = eNationalLanguage.KOREAN_JOSA_WA;
					}
					else if (tailString.Equals(eNationalLanguage.KOREAN_JOSA_EURO)) //	으로
					{
						tailString = eNationalLanguage.KOREAN_JOSA_RO;
					}
				}
			}
		}

		// Characters outside the Hangul syllable range, such as Latin letters, leave tailString as
		// passed.
		return (isSum ? sourceString : "") + tailString;
	}

	/// <summary>
	/// Splits the seconds into days, hours of the day, minutes and seconds. Example: 90061 s gives
	/// 1 day, 1 h, 1 min and 1 s, which prints "1D01:01" in giant boss mode, "1D01:01:01" in digit
	/// mode, and the day text with 2 in icon mode.
	/// </summary>
	public static string GetLeftTimeStringFromSecond(long iSecond, bool bDigitType, bool bGaintBoss)
	{
		long iSecondConvert = iSecond % 60;
		long iMinuteConvert = (iSecond / 60) % 60;
		long iHourConvert = (iSecond / 60 / 60) % (24);
		long iDayConvert = iSecond / (60 * 60 * 24);

		if (bGaintBoss)
		{
			// More than 365 days is shown in whole years by integer division: 800 days gives "2Y";
			// exactly 365 days still takes the day branch.
			if (iDayConvert > 365) //	1년 이상
			{
				return string.Format("{0}Y", (int)(iDayConvert / 365));
			}
			else if (iDayConvert > 0) //	1일 이상
			{
				return string.Format("{0}D{1:D02}:{2:D02}", iDayConvert, iHourConvert, iMinuteConvert);
			}
			else if (iHourConvert > 0) //	1시간 이상
			{
				// Hours and minutes only: 3723 s gives "1:02".
				return string.Format("{0}:{1:D02}", iHourConvert, iMinuteConvert);
			}
			else if (iMinuteConvert > 0) //	1분 이상
			{
				// Reached only when the hour part is 0, so the output starts with "0:" (5 minutes
				// gives "0:05").
				return string.Format("{0}:{1:D02}", iHourConvert, iMinuteConvert);
			}
			else
			{
				// Under a minute all three fields are padded: 42 s gives "00:00:42".
				return string.Format("{0:D02}:{1:D02}:{2:D02}", iHourConvert, iMinuteConvert, iSecondConvert);
			}
		}
		else
		{
			if (bDigitType) //	숫자만 표기
			{
				if (iDayConvert > 365) //	1년 이상
				{
					return string.Format("{0}Y", (int)(iDayConvert / 365));
				}
				else if (iDayConvert > 0) //	1일 이상
				{
					return string.Format("{0}D{1:D02}:{2:D02}:{3:D02}", iDayConvert, iHourConvert, iMinuteConvert, iSecondConvert);
				}
				else
				{
					return string.Format("{0}:{1:D02}:{2:D02}", iHourConvert, iMinuteConvert, iSecondConvert);
				}
			}
			else //	아이콘 표기
			{
				if (iDayConvert > 365) //	1년 이상
				{
					return NSL("1년이상", string.Empty);
				}
				if (iDayConvert > 0) //	1일 이상
				{
					// Icon mode shows only the largest unit and adds 1 to it, so 1 day 3 h shows 2
					// days and 59 minutes shows 60; seconds are shown without adding 1.
					return string.Format(NSL("{0}일", string.Empty), iDayConvert + 1);
				}
				//	1시간 이상
				if (iHourConvert > 0)
				{
					return string.Format(NSL("{0}시간", string.Empty), iHourConvert + 1);
				}
				//	1분 이상
				if (iMinuteConvert > 0)
				{
					return string.Format(NSL("{0}분", string.Empty), iMinuteConvert + 1);
				}
				//	1분 미만
				return string.Format(NSL("{0}초", string.Empty), iSecondConvert);
			}
		}
	}

	public static string GetLeftTimeStringFromDateTime(DateTime dtNext, bool bDigitType = false, bool bGaintBoss = false)
	{
		if (dtNext <= GetDateTimeNowByServer())
		{
			// Any target at or before server-adjusted now gives the "--:--" placeholder instead of
			// a time.
			return "--:--";
		}

		long iRemainTicks = dtNext.Ticks - GetDateTimeNowByServer().Ticks;
		long iRemainSeconds = iRemainTicks / TimeSpan.TicksPerSecond;

		// Integer division drops the fraction, and the added second rounds up: 0.4 s left shows 1
		// s, and exactly 5 s shows 6.
		return GetLeftTimeStringFromSecond(iRemainSeconds + 1, bDigitType, bGaintBoss); // 1초 더하기
	}

	public static string GetCommaString(int iNumber)
	{
		// N0 uses the current culture's group separator and no decimals: 1234567 gives "1,234,567"
		// under an English culture.
		return string.Format("{0:N0}", iNumber);
	}

	/// <summary>
	/// Reads Documents/&lt;name&gt;.xml under persistentDataPath and deserializes its text as JSON
	/// into objType; a missing file returns null, and text that isn't valid JSON makes Json.NET
	/// throw.
	/// </summary>
	public static object Load(string strFileName, Type objType)
	{
		var strJson = string.Empty;

		string DocumentFileName = GetDocumentsPath(strFileName);

		if (System.IO.File.Exists(DocumentFileName))
		{
			System.IO.StreamReader sr = System.IO.File.OpenText(DocumentFileName);
			strJson = sr.ReadToEnd();
			sr.Close();
		}
		else
			return null;

		return Newtonsoft.Json.JsonConvert.DeserializeObject(strJson, objType);
	}

	public static void Save(string strFileName, object obj, Type objType)
	{
		// Serializes with Json.NET's default settings; objType is not used in this method.
		var json = Newtonsoft.Json.JsonConvert.SerializeObject(obj);

		// The directory is created first, because CreateText fails when the folder does not exist.
		CheckDocumentsDirectory();
		var filePath = GetDocumentsPath(strFileName);

		System.IO.StreamWriter sw;
		System.IO.FileInfo file = new System.IO.FileInfo(filePath);

		if (!file.Exists)
		{
			sw = file.CreateText();
		}
		else
		{
			// An existing file is deleted and recreated, so the new JSON fully replaces the old
			// contents.
			file.Delete();
			sw = file.CreateText();
		}
		sw.Write(json);
		sw.Flush();
		sw.Close();
	}

	public static void CheckDocumentsDirectory()
	{
		if (!System.IO.Directory.Exists(GetDocumentsPath()))
		{
			System.IO.Directory.CreateDirectory(GetDocumentsPath());
		}
	}

	public static string GetDocumentsPath(string filename)
	{
		// Every name gets ".xml" appended: "option" maps to
		// persistentDataPath/Documents/option.xml, the same path Load, Save and isSaveFileExisted
		// use.
		return GetDocumentsPath() + "/" + filename + ".xml";
	}

	public static bool isSaveFileExisted(string dataFileName)
	{
		System.IO.FileInfo file = new System.IO.FileInfo(GetDocumentsPath(dataFileName));

		if (!file.Exists)
		{
			return false;
		}

		return true;
	}

	public static string GetDocumentsPath()
	{
		string path = string.Empty;
		// All saved files live in one "Documents" folder under Unity's persistentDataPath.
		path = Application.persistentDataPath + "/Documents";
		return path;
	}

	/// <summary>
	/// 아이템의 전체 이름을 반환한다.
	/// </summary>
	public static string GetItemFullName(P3Item item)
	{
		// A missing table row yields an empty string. Enchantable rings, earrings and relics with
		// enchant above 0 show "Name Lv 3", and stackable types with count above 0 show "Name x5".
		// Everything else, including zero enchant or zero count, falls back to the plain localized
		// name.
		P3TIItem ticItem = item.tiItem;
		if (ticItem == null)
			return string.Empty;

		// item_type is an ObscuredInt and goes through Decrypt before the cast to eItemType.
		switch ((eItemType)Decrypt(item.tiItem.item_type))
		{
			case eItemType.Ring:
			case eItemType.Earring:
			case eItemType.Relic:
				{
					if (ticItem.can_up_stat == (short)eItemUpStatType.Enable_Enchant && item.iEnchantLevel > (sbyte)0)
					{
						return string.Format("{0} Lv {1}", ticItem.NSL_name(), item.iEnchantLevel);
					}
				}
				break;
			case eItemType.Consume:
			case eItemType.Element:
			case eItemType.Etc:
			case eItemType.Material:
			case eItemType.Material_Token:
				{
					if (item.iCount > 0)
					{
						return string.Format("{0} x{1}", ticItem.NSL_name(), item.iCount);
					}
				}
				break;
		}

		//	기본 반환
		return ticItem.NSL_name();
	}

	/// <summary>
	/// 아이템의 옵션 정보를 반환한다.
	/// </summary>
	public static string GetItemOptString(P3Item item)
	{
		// Returns only the suffix: "+3" for enchanted equipment and "x5" for any other type with a
		// positive count, otherwise an empty string.
		P3TIItem ticItem = item.tiItem;
		if (ticItem == null)
			return string.Empty;

		switch ((eItemType)Decrypt(item.tiItem.item_type))
		{
			case eItemType.Ring:
			case eItemType.Earring:
			case eItemType.Relic:
				if (item.iEnchantLevel > (sbyte)0)
				{
					return string.Format("+{0}", item.iEnchantLevel);
				}
				return string.Empty;

			default:
				if (item.iCount > 0)
				{
					return string.Format("x{0}", item.iCount);
				}
				break;
		}

		return string.Empty;
	}

	/// <summary>
	/// 아이템의 전체 스탯 정보를 반환한다.
	/// </summary>
	public static string GetItemStatString(P3TIItem tiItem, int iItemEnchantLevel = 0)
	{
		// Builds a temporary item from the table row so the stat text can be computed without an
		// owned item; Set receives the index, the enchant level and 1.
		P3Item dummyItem = new P3Item();

		dummyItem.Set(tiItem.index, iItemEnchantLevel, 1);

		return GetItemStatString(dummyItem);
	}

	/// <summary>
	/// 아이템의 전체 스탯 정보를 반환한다.
	/// </summary>
	public static string GetItemStatString(P3Item item)
	{
		string strStat = string.Empty;

		//	전투 스탯 영향
		for (int i = (int)eCombatStatType.HP; i <= (int)eCombatStatType.Resist; i++)
		{
			// Iterates eCombatStatType from HP to Resist inclusive, so every stat between them
			// must have a contiguous enum value; zero values are left out of the text.
			int iValue = item.GetCombatStat((eCombatStatType)i);
			if (iValue != 0)
			{
				strStat += string.Format("{0} {1}{2}\n",
					P3String.GetCombatStatTypeName((eCombatStatType)i),
					(iValue > 0) ? "+" : "-",
					iValue
					);
			}
		}

		//	채력 회복
		if (item.tiItem.hp_recover > 0)
		{
			strStat += string.Format("{0} +{1}\n", NSL("체력회복", string.Empty), item.tiItem.hp_recover);
		}

		//	BP 회복
		if (item.tiItem.bp_recover > 0)
		{
			// A BP restore at or above the player's maximum BP is shown as the full-recover text
			// instead of a number.
			if (item.tiItem.bp_recover >= P3GameMgr.Instance.iMaxBP)
			{
				strStat += NSL("BP완전회복", string.Empty);
			}
			else
			{
				strStat += string.Format("{0} +{1}\n", NSL("BP회복", string.Empty), item.tiItem.bp_recover);
			}
		}

		//	기타
		if (item.tiItem.item_opt_type > 0)
		{
			// The option type is decrypted once for its display name and again for the rate
			// lookup; each adds one "+N%" line.
			strStat += string.Format("{0} +{1}%\n",
				P3String.GetItemOptTypeName((eItemOptType)Decrypt(item.tiItem.item_opt_type)),
				item.GetItemOptRate((eItemOptType)Decrypt(item.tiItem.item_opt_type))
				);
		}

		//	성장도 (아이템은 더이상 사용되지 않음 20151119)
		if (P3Defines.System.USE_OVER_EXP_OR_GROWTH_POINT != 1)
		{
			// Growth points are listed only when USE_OVER_EXP_OR_GROWTH_POINT is not 1.
			if (item.tiItem.growth_point > 0)
			{
				strStat += string.Format(NSL("성장도 +{0}\n", string.Empty), item.tiItem.growth_point);
			}
		}

		//	WeaponEnchant.xlsx 파일에 can_up_stat 0 : 일반, 1 : 강화, 2 : 연성석전용
		//	0 : 일반 , 1 : 강화
		//	강화수치(Lv10제한으로 일단 강화 제한)
		if (item.tiItem.can_up_stat == (short)eItemUpStatType.Enable_Enchant) //	강화무기의 경우
		{
			// Enchantable items at level 10 or above show the completed text, below 10 the
			// enchantable text.
			if (item.iEnchantLevel >= 10)
			{
				//	강화 완료
				strStat += string.Format("({0})\n", NSL("강화완료", string.Empty));
			}
			else
			{
				//	강화 가능
				strStat += string.Format("({0})\n", NSL("강화가능", string.Empty));
			}
		}

		return strStat;
	}

	/// <summary>
	/// 아이템의 설명 문자열을 반환한다.
	/// </summary>
	public static string GetItemComment(P3Item item)
	{
		// strGrade stays empty, so the result equals the localized description.
		string strGrade = string.Empty;

		string strReturn = string.Format("{0}{1}", item.tiItem.NSL_description(), strGrade);

		return strReturn;
	}

	/// <summary>
	/// 해당 파일명에 대한 AssetBundle의 전체 패스 경로를 반환한다.
	/// </summary>
	/// <param name="assetbundleName">AssetBundle 파일 이름을 의미하는 문자열</param>
	/// <returns>경로 문자열</returns>
	public static string GetAssetBundlePath(string assetbundleName)
	{
		string strAddress = string.Empty;

		//	웹 플레이어
		if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			strAddress = Application.dataPath + "/AssetBundles/" + assetbundleName;
		}
		//	에디터
		else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor)
		{
			strAddress = "file://" + Application.streamingAssetsPath + "/AssetBundles/" + assetbundleName;
		}
		//	iOS
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			strAddress = "file://" + Application.dataPath + "/AssetBundles/" + assetbundleName;
		}
		//	윈도우 플레이어
		else if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			strAddress = "file://" + Application.dataPath + "/AssetBundles/" + assetbundleName;
		}
		//	안드로이드
		else if (Application.platform == RuntimePlatform.Android)
		{
			strAddress = Application.streamingAssetsPath + "/AssetBundles/" + assetbundleName;
		}

		strAddress += ".unity3d";

		return strAddress;
	}

	public static string GetMD5String(byte[] bytes)
	{
		var md5 = new MD5CryptoServiceProvider();
		var hash = md5.ComputeHash(bytes);

		var md5Sb = new StringBuilder();
		foreach (byte b in hash)
		{
			// Convert.ToString(b, 16) gives lowercase hex without leading zeros, so each byte is
			// padded to two digits: 5 becomes "05", 171 becomes "ab".
			md5Sb.Append(Convert.ToString(b, 16).PadLeft(2, '0'));
		}
		// MD5 yields 16 bytes and therefore exactly 32 hex characters, so this final padding adds
		// nothing.
		return md5Sb.ToString().PadLeft(32, '0');
	}

	public static int GetItemIndexByHeroEnchantStoneGrade(int iGrade)
	{
		// Grades 1 to 6 map to consecutive item indexes 100 to 105; any other grade returns 0.
		// GetHeroEnchantStoneGradeByItemIndex is the exact inverse.
		switch (iGrade)
		{
			case 1:
				return 100;
			case 2:
				return 101;
			case 3:
				return 102;
			case 4:
				return 103;
			case 5:
				return 104;
			case 6:
				return 105;
		}

		return 0;
	}

	public static int GetHeroEnchantStoneGradeByItemIndex(int iItemIndex)
	{
		// Inverse of the grade map: 100 to 105 back to 1 to 6, and 0 for anything else.
		switch (iItemIndex)
		{
			case 100:
				return 1;
			case 101:
				return 2;
			case 102:
				return 3;
			case 103:
				return 4;
			case 104:
				return 5;
			case 105:
				return 6;
		}

		return 0;
	}

	public static int GetItemIndexByElementType(eElement element)
	{
		// The six elements map to item indexes 38 to 43 in enum order; any other value returns 0.
		// GetElementTypeByItemIndex reverses this table.
		switch (element)
		{
			case eElement.Fire:
				return 38;
			case eElement.Water:
				return 39;
			case eElement.Land:
				return 40;
			case eElement.Wind:
				return 41;
			case eElement.Dark:
				return 42;
			case eElement.Light:
				return 43;
		}

		return 0;
	}

	public static eElement GetElementTypeByItemIndex(int iItemIndex)
	{
		switch (iItemIndex)
		{
			case 38:
				return eElement.Fire;
			case 39:
				return eElement.Water;
			case 40:
				return eElement.Land;
			case 41:
				return eElement.Wind;
			case 42:
				return eElement.Dark;
			case 43:
				return eElement.Light;
		}

		// Indexes outside 38 to 43 yield eElement._None.
		return eElement._None;
	}

	public static string GetElementString(eElement index)
	{
		// Names go through NSL, so the Korean text is a localization key; _None and unknown values
		// give an empty string.
		switch (index)
		{
			case eElement.Fire:  //	Fire
				return NSL("불", string.Empty);
			case eElement.Water:  //	Water
				return NSL("물", string.Empty);
			case eElement.Land:  //	Land
				return NSL("나무", string.Empty);
			case eElement.Wind:  //	Wind
				return NSL("바람", string.Empty);
			case eElement.Dark:  //	Dark
				return NSL("어둠", string.Empty);
			case eElement.Light:  //	Light
				return NSL("빛", string.Empty);
			default:
				//	invalid, None
				return string.Empty;
		}
	}

	public static string GetFieldItemString(int block_type)
	{
		// Returns literal Korean text for chest and magic-root blocks without NSL; other block
		// types give an empty string.
		switch ((BlockState)block_type)
		{
			case BlockState.CHEST:  //		상자
				return "상자";
			case BlockState.ITEM_ROOT:  //	마력의 근원
				return "마력의 근원";
			default:
				break;
		}

		return string.Empty;
	}

	//--------------------------------------------------------------
	//	제련소 관련(강화석, 합성석 등등)
	//--------------------------------------------------------------

	/// <summary>
	/// 광물 종류를 받아 아이템 인덱스를 반환한다.
	/// </summary>
	public static int GetItemIndexByMaterialType(eMaterialType materialType)
	{
		// Two groups of material indexes: 44 to 49 and 61 to 64; unmapped materials return 0.
		switch (materialType)
		{
			case eMaterialType.Crystal:
				return 44;
			case eMaterialType.Ruby:
				return 45;
			case eMaterialType.Diamond:
				return 46;
			case eMaterialType.Iron:
				return 47;
			case eMaterialType.Mithril:
				return 48;
			case eMaterialType.Oriharcon:
				return 49;
			//	For Kr
			case eMaterialType.Topaz:
				return 61;
			case eMaterialType.BlackPerl:
				return 62;
			case eMaterialType.Adamantium:
				return 63;
			case eMaterialType.Creria:
				return 64;
			default:
				break;
		}
		return 0;
	}

	/// <summary>
	/// 광물 종류를 받아 재료명 문자열을 반환한다.
	/// </summary>
	public static string GetMeterialString(eMaterialType materialType)
	{
		// Raw Korean names, not passed through NSL. GetIcon uses the length of this string to
		// place its icon, so renaming a material moves that icon.
		switch (materialType)
		{
			case eMaterialType.Crystal:
				return "수정";
			case eMaterialType.Ruby:
				return "루비";
			case eMaterialType.Diamond:
				return "다이아몬드";
			case eMaterialType.Iron:
				return "철";
			case eMaterialType.Mithril:
				return "미스릴";
			case eMaterialType.Oriharcon:
				return "오르하르콘";

			//	For Kr
			case eMaterialType.Topaz:
				return "마력호박";
			case eMaterialType.BlackPerl:
				return "흑진주";
			case eMaterialType.Adamantium:
				return "아다만티움";
			case eMaterialType.Creria:
				return "크레리아";
			default:
				break;
		}

		return string.Empty;
	}

	public static eMaterialType GetMaterialTypeByItemIndex(int iItemIndex)
	{
		return eMaterialType._None;
	}
	public static string GetMaterialTypeBySpriteName(eMaterialType materialType)
	{
		int iMaterialItemIndex = GetItemIndexByMaterialType(materialType);

		string strSpriteNameMaterial = string.Empty;

		return strSpriteNameMaterial;
	}



	/// <summary>
	/// 토큰 종류에 따른 아이템 인덱스를 반환한다.
	/// </summary>
	public static int GetItemIndexByTokenType(eTokenType tokenType)
	{
		// Tokens map to 52, 53 and 54; GetTokenTypeByItemIndex is the inverse and returns _None
		// for other indexes.
		switch (tokenType)
		{
			case eTokenType.R1:
				return 52;
			case eTokenType.N1:
				return 53;
			case eTokenType.W1:
				return 54;
			default:
				break;
		}

		return 0;
	}
	public static eTokenType GetTokenTypeByItemIndex(int iItemIndex)
	{
		switch (iItemIndex)
		{
			case 52:
				return eTokenType.R1;
			case 53:
				return eTokenType.N1;
			case 54:
				return eTokenType.W1;
			default:
				break;
		}

		return eTokenType._None;
	}

	/// <summary>
	/// 포션 아이템 인덱스를 포션 타입으로 변환한다.
	/// </summary>
	public static int GetPotionIndexToType(int potionIndex)
	{
		// Item indexes 28 to 32 become ePotion values as ints; any other index returns 0.
		// GetPotionTypeToIndex is the reverse table.
		switch (potionIndex)
		{
			case 28:			// HP 회복 포션(소)
				return (int)ePotion.HP_POTION_SMALL;
			case 29:				// HP 회복 포션(중)
				return (int)ePotion.HP_POTION_MIDIUM;
			case 30:			// HP 회복 포션(대)
				return (int)ePotion.HP_POTION_LARGE;
			case 31:					// BP 회복 포션(소)
				return (int)ePotion.BP_POTION_SMALL;
			case 32:					// BP 회복 포션(중)
				return (int)ePotion.BP_POTION_MIDIUM;
		}

		return 0;
	}
	/// <summary>
	/// 포션 타입을 포션 아이템 인덱스로 변환한다.
	/// </summary>
	public static int GetPotionTypeToIndex(ePotion type)
	{
		switch (type)
		{
			case ePotion.HP_POTION_SMALL:   // HP 회복 포션(소)
				return 28;
			case ePotion.HP_POTION_MIDIUM:  // HP 회복 포션(중)
				return 29;
			case ePotion.HP_POTION_LARGE:   // HP 회복 포션(대)
				return 30;
			case ePotion.BP_POTION_SMALL:   // BP 회복 포션(소)
				return 31;
			case ePotion.BP_POTION_MIDIUM:  // BP 회복 포션(중)
				return 32;
		}

		return 0;
	}

	public static bool IsPartyAttackDmgSkill(int skillIndex)
	{
		// The 'as' cast gives null for a missing or non-skill row, and the method then returns
		// false; classification looks only at effect1_type.
		P3TISkill tiSkill = P3TableMgr.Instance.GetData(eTableType.Skill, skillIndex) as P3TISkill;
		if (tiSkill != null)
		{
			switch ((int)tiSkill.effect1_type)
			{
				case (int)eSkillEffectType.SKE_COND_ATTACK_DAMAGE:
				case (int)eSkillEffectType.SKE_COND_REFLECT: // 리플렉션
					return true;
				default:
					return false;
			}
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// True for the single-target and projectile effect types listed; false otherwise, including
	/// for a missing skill.
	/// </summary>
	public static bool IsSingleSkill(int skillIndex)
	{
		P3TISkill tiSkill = P3TableMgr.Instance.GetData(eTableType.Skill, skillIndex) as P3TISkill;
		if (tiSkill != null)
		{
			switch ((int)tiSkill.effect1_type)
			{
				case (int)eSkillEffectType.SKE_INSTANT_SINGLE_ATTACK_MOVE:
				case (int)eSkillEffectType.SKE_INSTANT_SINGLE_ATTACK_STAY:
				case (int)eSkillEffectType.SKE_INSTANT_CLOSE_ATTACK_MOVE:
				case (int)eSkillEffectType.SKE_INSTANT_CLOSE_ATTACK_STAY:
				case (int)eSkillEffectType.SKE_PROJECTILE_SINGLE_ATTACK:
					return true;
				default:
					return false;
			}
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// True for the party and sweep effect types listed; false otherwise.
	/// </summary>
	public static bool IsPartySkill(int skillIndex)
	{
		P3TISkill tiSkill = P3TableMgr.Instance.GetData(eTableType.Skill, skillIndex) as P3TISkill;
		if (tiSkill != null)
		{
			switch ((int)tiSkill.effect1_type)
			{
				case (int)eSkillEffectType.SKE_PARTY_ATTACK_MOVE:
				case (int)eSkillEffectType.SKE_PARTY_ATTACK_STAY:
				case (int)eSkillEffectType.SKE_SWEEP_CHARACTER_MOVE:
				case (int)eSkillEffectType.SKE_SWEEP_CHARACTER_STAY:
				case (int)eSkillEffectType.SKE_SWEEP_SCREEN_MOVE:
				case (int)eSkillEffectType.SKE_SWEEP_SCREEN_STAY:
				case (int)eSkillEffectType.SKE_TIMING_SWEEP_SCREEN_STAY:
					return true;
				default:
					return false;
			}
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// True only for the three command effect types; false otherwise.
	/// </summary>
	public static bool IsLeaderOnlySkill(int skillIndex)
	{
		P3TISkill tiSkill = P3TableMgr.Instance.GetData(eTableType.Skill, skillIndex) as P3TISkill;
		if (tiSkill != null)
		{
			switch ((int)tiSkill.effect1_type)
			{
				case (int)eSkillEffectType.SKE_CMD_WITH_REST:
				case (int)eSkillEffectType.SKE_CMD_GOTO_BLOCK:
				case (int)eSkillEffectType.SKE_CMD_MOVE:
					return true;
				default:
					return false;
			}
		}
		else
		{
			return false;
		}
	}

	//--------------------------------------------------------------
	//	제자 관련
	//--------------------------------------------------------------

	/// <summary>
	/// 제자 성장도에 따른 성장도 등급을 반환한다.
	/// </summary>
	/// <param name="iGrowthPoint">제자 성장도</param>
	/// <returns>성장도 등급</returns>
	public static int GetGrowthPointGrade(int iGrowthPoint)
	{
		// Thresholds at 10, 20 and 30: 9 gives 0, 25 gives 2, 45 gives 3, and negative values give
		// 0.
		if (iGrowthPoint >= 30)
			return 3;
		else if (iGrowthPoint >= 20)
			return 2;
		else if (iGrowthPoint >= 10)
			return 1;

		return 0;
	}

	/// <summary>
	/// 속성별 색깔값을 BB코드로 반환한다.
	/// </summary>
	/// <param name="element">속성</param>
	/// <returns>BB코드</returns>
	public static string GetElementColorBBCode(eElement element)
	{
		// Returns an opening colour tag only; the caller supplies the text and any closing tag.
		// Water and Dark match the RGB values in GetElementColor2.
		switch (element)
		{
			case eElement.Fire:
				return "[ff0000]";
			case eElement.Water:
				return "[4bb5ff]";
			case eElement.Land:
				return "[00cc00]";
			case eElement.Wind:
				return "[00ffff]";
			case eElement.Dark:
				return "[9164C8]";
			case eElement.Light:
				return "[ffff00]";
			default:
				return string.Empty;
		}
	}

	/// <summary>
	/// 속성별 색깔값을 Unity 색상으로 반환한다.
	/// </summary>
	/// <param name="element">속성</param>
	/// <returns>속성 색상</returns>
	public static Color GetElementColor2(eElement element)
	{
		switch (element)
		{
			case eElement.Fire:
				return Color.red;
			case eElement.Water:
				// Same colour as the "[4bb5ff]" tag: 0x4b = 75, 0xb5 = 181, 0xff = 255.
				return new Color(75f / 255f, 181f / 255f, 1f);
			case eElement.Land:
				return Color.green;
			case eElement.Wind:
				return Color.cyan;
			case eElement.Dark:
				return new Color(145f / 255f, 100f / 255f, 200f / 255f);
			case eElement.Light:
				return Color.yellow;
			default:
				return Color.white;
		}
	}

	/// <summary>
	/// 상성우위 속성을 반환한다.
	/// </summary>
	/// <param name="elementAttack">공격 속성</param>
	/// <returns>상성우위 속성</returns>
	public static eElement GetStrongElement(eElement elementAttack)
	{
		// Fire, Water, Wind and Land form a cycle, while Dark and Light return each other;
		// GetWeakElement reverses the cycle, so GetWeakElement(GetStrongElement(Fire)) is Fire
		// again.
		switch (elementAttack)
		{
			case eElement.Fire:
				return eElement.Water;
			case eElement.Water:
				return eElement.Wind;
			case eElement.Land:
				return eElement.Fire;
			case eElement.Wind:
				return eElement.Land;
			case eElement.Dark:
				return eElement.Light;
			case eElement.Light:
				return eElement.Dark;
		}

		return eElement._None;
	}

	/// <summary>
	/// 상성열위 속성을 반환한다.
	/// </summary>
	/// <param name="elementAttack">공격 속성</param>
	/// <returns>상성열위 속성</returns>
	public static eElement GetWeakElement(eElement elementAttack)
	{
		// Inverse of GetStrongElement for the four-element cycle; Dark and Light still return each
		// other, so both functions give the same result for them.
		switch (elementAttack)
		{
			case eElement.Fire:
				return eElement.Land;
			case eElement.Water:
				return eElement.Fire;
			case eElement.Land:
				return eElement.Wind;
			case eElement.Wind:
				return eElement.Water;
			case eElement.Dark:
				return eElement.Light;
			case eElement.Light:
				return eElement.Dark;
		}

		return eElement._None;
	}

	/// <summary>
	/// 영웅 얼굴 아이콘을 생성한다.
	/// </summary>
	public static Texture AddHeroFaceIcon(int iJobIndex)
	{
		// The file name comes from P3String.GetFaceIconFileName with its second argument false.
		string strPath = string.Format("Icon/Face/{0}", P3String.GetFaceIconFileName(iJobIndex, false));
		return Resources.Load(strPath) as Texture;
	}

	//	몬스터 face icon
	public static Texture AddMobFaceIcon(int iMonsterType)
	{
		// Unlike CreateMonsterPrefabs, a missing table row returns null here instead of falling
		// back to monster 0.
		P3TIMonster monster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterType);
		if (monster == null)
		{
			return null;
		}
		if (monster.recycle_index > 0)
		{
			iMonsterType = monster.recycle_index;
		}
		// Same recycle and three-digit rule as the prefab name: index 7 loads
		// "Icon/M_Face/Monster007".
		string strPath = string.Format("Icon/M_Face/Monster{0:D03}", iMonsterType);
		return Resources.Load(strPath) as Texture;
	}

	//	몬스터 portrait
	public static Texture AddMobPortrait(int iMonsterIndex)
	{
		P3TIMonster monster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
		if (monster == null)
		{
			return null;
		}
		if (monster.recycle_index > 0)
		{
			iMonsterIndex = monster.recycle_index;
		}

		// Portrait path uses only the padded number: index 7 gives "portrait/monster/007".
		string strPath = string.Format("portrait/monster/{0:D03}", iMonsterIndex);

		return Resources.Load(strPath) as Texture;
	}

	/// <summary>
	/// EquipSlot 타입을 받아 Item 타입으로 반환한다.
	/// </summary>
	public static eItemType GetItemTypeFromEquipSlotType(eEquipSlotType equipSlotType)
	{
		// Both ring slots map to Ring and both earring slots to Earring; any other slot returns
		// _None.
		switch (equipSlotType)
		{
			case eEquipSlotType.Relic:
				return eItemType.Relic;
			case eEquipSlotType.Earring:
			case eEquipSlotType.Earring2:
				return eItemType.Earring;
			case eEquipSlotType.Ring:
			case eEquipSlotType.Ring2:
				return eItemType.Ring;
			default:
				break;
		}

		return eItemType._None;
	}

	/// <summary>
	/// GameObjcet에 붙한 ButtonMessage 컴포넌트의 message target와 function을 변경한다.
	/// </summary>
	/// <param name="go">타겟 Object</param>
	/// <param name="targetObject">버튼에서 호출할 Object</param>
	/// <param name="targetFunc">호출할 함수</param>
	public static void SetButtonMessageTarget(GameObject go, GameObject targetObject, string targetFunc)
	{
		// Objects without UIButtonMessage are left unchanged.
		UIButtonMessage uibutton = go.GetComponent<UIButtonMessage>();
		if (uibutton != null)
		{
			uibutton.target = targetObject;
			uibutton.functionName = targetFunc;
		}
	}

	/// <summary>
	/// Returns a count from 1 to 5 for non-null characters, stepping every 6 levels: level 1 gives
	/// 1, level 7 gives 2, level 25 gives 5, level 40 computes 7 and is clamped to 5. C# integer
	/// division truncates toward zero, so level 0 gives -1 / 6 = 0, plus 1 = 1; a null character
	/// returns 0.
	/// </summary>
	public static int GetNeedDismissItemCount(P3Character character)
	{
		if (character == null) return 0;
		//	등급
		int iGrowPoint = character.iLevel - 1;
		int pEquipmentCount = iGrowPoint / 6 + 1;
		if (pEquipmentCount <= 0) pEquipmentCount = 1;
		if (pEquipmentCount > 5) pEquipmentCount = 5;

		return pEquipmentCount;
	}

	//	공격 명령 시간
	public static float GetSkillActionDelayAniTime(int weapontype)
	{
		float returntype = 0.0f;

		// Per-weapon attack command delay in seconds; weapon types not listed use 0.8.
		switch ((eWeaponType)weapontype)
		{
			case eWeaponType.ONE_HAND:
				returntype = 0.8f;
				break;
			case eWeaponType.TWO_HAND:
				returntype = 1.0f;
				break;
			case eWeaponType.GUN:
				returntype = 0.3f;
				break;
			case eWeaponType.MUSICAL_INSTRUMENT:
				returntype = 1.0f;
				break;
			case eWeaponType.SWITCH_SWORD:
				returntype = 0.2f;
				break;
			case eWeaponType.POLEARM:
				returntype = 1.3f;
				break;
			case eWeaponType.ONE_HAND_B:
				returntype = 1.4f;
				break;
			case eWeaponType.ONE_HAND_TRANSFER:
				returntype = 1.0f;
				break;
			case eWeaponType.TWO_TANTO:
				returntype = 0.4f;
				break;
			default:
				returntype = 0.8f;
				break;
		}

		return returntype;
	}

	//	광역 스킬 딜레이
	public static float GetGloablSkillActionDelayAniTime(int weapontype)
	{
		float returntype = 0.0f;

		// Area skill delay per weapon; unlisted types use 1.0.
		switch ((eWeaponType)weapontype)
		{
			case eWeaponType.ONE_HAND:
				returntype = 1.0f;
				break;
			case eWeaponType.TWO_HAND:
				returntype = 1.0f;
				break;
			case eWeaponType.GUN:
				returntype = 1.0f;
				break;
			case eWeaponType.MUSICAL_INSTRUMENT:
				returntype = 1.0f;
				break;
			case eWeaponType.SWITCH_SWORD:
				returntype = 1.0f;
				break;
			case eWeaponType.POLEARM:
				returntype = 1.5f;
				break;
			case eWeaponType.ONE_HAND_B:
				returntype = 1.5f;
				break;
			case eWeaponType.ONE_HAND_TRANSFER:
				returntype = 1.8f;
				break;
			case eWeaponType.TWO_TANTO:
				returntype = 1.0f;
				break;
			default:
				returntype = 1.0f;
				break;
		}

		return returntype;
	}

	public static float GetGloablSkillActionDelayAniTime_Two(int weapontype)
	{
		float returntype = 0.0f;

		// A second delay exists only for ONE_HAND_TRANSFER (1.0); every other type returns 0. It
		// matches IsTwoEffectAction below.
		switch ((eWeaponType)weapontype)
		{
			case eWeaponType.ONE_HAND_TRANSFER:
				returntype = 1.0f;
				break;
			default:
				break;
		}

		return returntype;
	}

	//	transfer 딜레이
	public static bool IsTwoEffectAction(int weapontype)
	{
		// True only for ONE_HAND_TRANSFER, the one type given a second delay by
		// GetGloablSkillActionDelayAniTime_Two.
		switch ((eWeaponType)weapontype)
		{
			case eWeaponType.ONE_HAND_TRANSFER:
				return true;
			default:
				break;
		}
		return false;
	}
	public static void UpdateHPColor(UISprite spriteHP, float fValue)
	{
		if (spriteHP == null) return;

		// Thresholds are exclusive upper bounds: 0.29 is red, exactly 0.3 is yellow, exactly 0.6
		// is green.
		if (fValue < 0.3f) //	빨간색
		{
			spriteHP.color = Color.red;
		}
		else if (fValue < 0.6f) //	노란색
		{
			spriteHP.color = Color.yellow;
		}
		else //	녹색
		{
			spriteHP.color = Color.green;
		}
	}

	public static string PuzzleString(int code)
	{
		string Toptitle = string.Empty;

		// Codes other than 1 and 2 give an empty string; the texts are literal, not passed through
		// NSL.
		switch (code)
		{
			case 1:
				Toptitle = "직접 이동하려면 자동 탐색을 중단 하십시오";
				break;
			case 2:
				Toptitle = "직접 스킬을 사용 하려면 자동 스킬을 중단 하십시오";
				break;
			default:
				break;
		}

		return Toptitle;
	}

	public static string GetStringForBoss(int boss_str_code)
	{
		string strmessage = string.Empty;
		// Codes 1 to 3 return templates with a {0} slot that the caller fills with string.Format;
		// unknown codes give an empty string.
		switch (boss_str_code)
		{
			case 0:
				strmessage = "몬스터를 처치 하였습니다.";
				break;
			case 1:
				strmessage = "봉인이 해제 되었습니다.({0}남음)";
				break;
			case 2:
				strmessage = "[경고] 보스: {0} 등장 하였습니다.";
				break;
			case 3:
				strmessage = "보스: {0} 처치 하였습니다.";
				break;
		}

		return strmessage;
	}

	public static string GetSystemMessageString(TimeTextMgr.eMessageType type)
	{
		// When IsSystemMessage is true the full-sentence template is used, otherwise a short form.
		// The short forms for eGetMaterial, eAddMoveCount and eAddGold begin with spaces; these
		// are the three types for which GetIcon returns an icon.
		bool useChineseText = P3GlobalDatas.IsSystemMessage;
		string TopTitle = string.Empty;
		switch (type)
		{
			case TimeTextMgr.eMessageType.eNormalText:
				TopTitle = "{0}";
				break;
			case TimeTextMgr.eMessageType.eHPText:
				if (useChineseText)
				{
					TopTitle = "HP가 {0}% 회복 되었습니다.";
				}
				else
				{
					TopTitle = "HP {0}% 회복";
				}
				break;
			case TimeTextMgr.eMessageType.eGetElementText:
				if (useChineseText)
				{
					TopTitle = "{0} 속성을 습득 하였습니다.";
				}
				else
				{
					TopTitle = "영웅 공격력 증가";
				}
				break;
			case TimeTextMgr.eMessageType.eGetItemText:
				if (useChineseText)
				{
					TopTitle = "{0}를 획득 하였습니다.";
				}
				else
				{
					TopTitle = "{0} 획득";
				}
				break;
			case TimeTextMgr.eMessageType.eGetMaterial:
				if (useChineseText)
				{
					TopTitle = "{0} 광물을 획득 하였습니다.";
				}
				else
				{
					TopTitle = "  {0} 광석 획득";
				}
				break;
			case TimeTextMgr.eMessageType.eSpecialText:
			case TimeTextMgr.eMessageType.eKillMonster:
				TopTitle = "{0}";
				break;
			case TimeTextMgr.eMessageType.eAutoText1:
			case TimeTextMgr.eMessageType.eAutoText2:
				TopTitle = "{0}";
				break;
			case TimeTextMgr.eMessageType.eCannotMove:
				if (useChineseText)
				{
					// Both branches look up the same NSL key, so the flag has no effect for this
					// message.
					TopTitle = Util.NSL("장애물이 있어 이동할 수 없습니다.", string.Empty);
				}
				else
				{
					TopTitle = Util.NSL("장애물이 있어 이동할 수 없습니다.", string.Empty);
				}
				break;
			case TimeTextMgr.eMessageType.eAddMoveCount:
				if (useChineseText)
				{
					TopTitle = "이동력 {0} 획득";
				}
				else
				{
					TopTitle = "   {0} 획득";
				}
				break;
			case TimeTextMgr.eMessageType.eAddGold:
				if (useChineseText)
				{
					TopTitle = "골드 {0} 획득";
				}
				else
				{
					TopTitle = "  {0} 획득";
				}
				break;
			case TimeTextMgr.eMessageType.eAttUp:
				TopTitle = "파워업";
				break;
			case TimeTextMgr.eMessageType.eAttDown:
				TopTitle = "파워다운";
				break;
			case TimeTextMgr.eMessageType.eChickenOnYourHead:
				TopTitle = "꽝";
				break;

			//	Kr For
			case TimeTextMgr.eMessageType.eLostTheWay:
				{
					TopTitle = "발자취를 잃었습니다.";
				}
				break;
			case TimeTextMgr.eMessageType.eBlackSheepWall:
				{
					TopTitle = "지도를 얻었습니다.";
				}
				break;
			case TimeTextMgr.eMessageType.eRandomTeleport:
				{
					TopTitle = "공간 균열 발생";
				}
				break;
			default:
				break;
		}

		return TopTitle;
	}

	//	강화 Up
	public static float GetHeroStatIncreaseRateByEnchant(eCombatStatType combatStatType)
	{
		// Only HP, Attack and Defense have an enchant rate constant; every other stat returns 0.
		float fincreaseRateType = 0.0f;
		switch (combatStatType)
		{
			case eCombatStatType.HP:
				fincreaseRateType = P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__HP;
				break;
			case eCombatStatType.Attack:
				fincreaseRateType = P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__ATT;
				break;
			case eCombatStatType.Defense:
				fincreaseRateType = P3Constant.STAT_INCREASE_RATE_BY_ENCHANT__DEF;
				break;
			default:
				break;
		}

		return fincreaseRateType;
	}

	public static bool IsSpecialDoubleAttackChar(string resourcename)
	{
		return false;
	}

	//	NormalAttack_MoveType_Near 처리
	public static bool IsNormalAttack_MoveType_Near(string resourcename)
	{
		// Each name test below is an exact, case-sensitive string match on the resource name, and
		// one name can appear in several lists. For example, W_Ninja is in the drop-move,
		// move-to-target and projectile lists.
		switch (resourcename)
		{
			case "M_Berserker":
			case "M_Anubis":
			case "M_Samurai":
			case "M_Warrior":
				return true;
			default:
				break;
		}

		return false;
	}

	//	sandninja, chef 만에 한해 화면좌측 좌표 체크
	public static bool IsOtherPostionForSpecialAttack_MoveDropObjectType(string resourcename)
	{
		switch (resourcename)
		{
			case "W_Sandninja":
			case "W_Chef":
				return true;
			default:
				break;
		}

		return false;
	}

	//	특수공격시 move
	public static bool IsOtherPostionForSpecialAttack_MoveDropType(string resourcename)
	{
		switch (resourcename)
		{
			case "W_Showgirl":
			case "W_Ninja":
			case "W_Alchemist":
				return true;
			default:
				break;
		}

		return false;
	}

	//	idol, wrestler, kamen 만 체크
	public static bool IsOtherPostionForSpecialAttack_MoveDropKickType(string resourcename)
	{
		switch (resourcename)
		{
			// W_Idol is also in IsMoveToTargetForSpecialAttack, so both checks return true for it.
			case "W_Idol":
			case "M_Wrestler":
			case "M_Kamen":
				return true;
			default:
				break;
		}

		return false;
	}

	//	특수공격시 화면 안쪽으로 들어감(근접캐릭터)
	public static bool IsOtherPostionForSpecialAttack_MoveType_Near(string resourcename)
	{
		switch (resourcename)
		{
			case "W_Ari":
			case "M_Werewolf":
				return true;
			default:
				break;
		}

		return false;
	}

	//	특수공격시 화면 안쪽으로 들어감(원거리 캐릭터)
	public static bool IsOtherPostionForSpecialAttack_MoveType(string resourcename)
	{
		switch (resourcename)
		{
			case "W_Wizard":
			case "W_Pierrot":
			case "M_Madman":
			case "M_DollMaster":
			case "W_Death":
				return true;
			default:
				break;
		}

		return false;
	}

	//	robotics, cyborg 만 체크
	public static bool IsOtherPostionForSpecialAttack_StandType(string resourcename)
	{
		switch (resourcename)
		{
			case "W_Robotics":
			case "M_Cyborg":
				return true;
			default:
				break;
		}

		return false;
	}

	//	target 위치로 이동하여 공격하는 경우
	public static bool IsMoveToTargetForSpecialAttack(string resourcename)
	{
		// The W_ and M_ names are kept in two blocks; any name not listed returns false.
		switch (resourcename)
		{
			case "W_Idol":
			case "W_Pierrot":
			case "W_Vampire":
			case "W_Ninja":
			case "W_Showgirl":
			case "W_Alchemist":
			case "W_Artist":
			case "W_Chef":
			case "W_Guitarist":
			case "W_Prophet":
			case "W_Gayageum":
			case "W_Sandninja":

			case "M_Archeologist":
			case "M_Blackknight":
			case "M_Dcrusader":
			case "M_Goblin":
			case "M_Hong":
			case "M_Pope":
			case "M_Teemo":
			case "M_Madman":
				return true;

		}

		return false;
	}


	//	발사체를 사용하는 영웅인지 체크
	public static bool IsProjectileChar(string resourceName)
	{
		// Every name with a non-zero trail type in GetTrailTypeAttack is also listed here, but
		// some listed names, such as W_Cannon, have trail type 0.
		switch (resourceName)
		{
			case "W_Archer":
			case "W_Crossbow":
			case "W_Hunter":
			case "W_Indian":
			case "M_Exorcist":
			case "W_Firelock":
			case "W_Mafia":
			case "M_Cowboy":
			case "M_Doctor":
			case "M_Jillian":
			case "M_Soldier":
			case "M_Spy":
			case "W_Priest":
			case "W_Witch":
			case "W_Schemer":
			case "W_Ghost":
			case "W_Cannon":
			case "W_Magician":
			case "W_Maid":
			case "W_Ninja":
			case "W_Otaku":
			case "W_Pierrot":
			case "W_Prophet":
			case "W_Robotics":
			case "W_Sandninja":
			case "W_Wizard":
			case "M_Cyborg":
			case "M_DollMaster":
			case "M_Pope":
				return true;
		}

		return false;
	}

	//	표시되는 발사체
	public static int GetTrailTypeAttack(string resourceName)
	{
		// Four trail groups numbered 1 to 4; every other name, projectile or not, returns 0.
		switch (resourceName)
		{
			case "W_Archer":
			case "W_Crossbow":
			case "W_Hunter":
			case "W_Indian":
			case "M_Exorcist":
				return 1;
			case "W_Firelock":
			case "W_Mafia":
			case "M_Cowboy":
			case "M_Doctor":
			case "M_Jillian":
			case "M_Soldier":
			case "M_Spy":
			case "W_Priest":
			case "W_Witch":
				return 2;
			case "W_Schemer":
				return 3;
			case "W_Ghost":
				return 4;
			default:
				break;
		}
		return 0;
	}

	//	타입별 타격음 사운드 재생  (피격음과 다른 경우의 대비)
	public static eP3SoundType GetHitSoundType(eWeaponType weapontype)
	{
		return eP3SoundType._None;
	}

	//	스킬 타입별 사운드 출력
	public static eP3SoundType GetSkillSoundType(eSkillEffectType SkillEffectType)
	{
		return eP3SoundType._None;
	}

	/// <summary>
	/// 메세지 타입별 아이콘(재료) 정보 설정
	/// </summary>
	public static NewSpeechBalloons._icon GetIcon(TimeTextMgr.eMessageType type, int number)
	{
		// Only three message types get an icon; every other type returns null, so callers must
		// check the result.
		NewSpeechBalloons._icon icon = new NewSpeechBalloons._icon();

		switch (type)
		{
			case TimeTextMgr.eMessageType.eGetMaterial:
				icon.atlas_num = 0;
				icon.sprite_name = "Icon/TalkIcon/BigIcon_Stat_DEF";
				//	광물 이름 길이에 따른 포지션(중앙 정렬)
				string materialString = GetMeterialString((eMaterialType)number);
				int materialCharArrayLen = materialString.Length;
				int[] materialMatrix = {
	  					0 //	0
	  					,-35 //	1
	  					,-45 //	2
	  					,-55 //	3
	  					,-70 //	4
	  					,-85 //	5
	  					,-100 //	6
	  				};
				int stringPosX = 0;
				// Names of 7 or more characters are past the table and keep offset 0.
				if (materialCharArrayLen < materialMatrix.Length)
				{
					stringPosX = materialMatrix[materialCharArrayLen];
				}
				icon.pos = new Vector3(stringPosX, 15.0f, -10f);
				icon.localscale = new Vector3(60f, 60f, 1f);
				break;
			case TimeTextMgr.eMessageType.eAddMoveCount:
				icon.atlas_num = 0;
				icon.sprite_name = "Icon/TalkIcon/BigIcon_Stat_DEF";
				icon.pos = new Vector3(-55.0f, 10f, -1f);
				icon.localscale = new Vector3(60f, 60f, 1f);
				break;
			case TimeTextMgr.eMessageType.eAddGold:
				icon.atlas_num = 0;
				icon.sprite_name = "Icon/TalkIcon/BigIcon_Stat_HP";
				icon.pos = new Vector3(-80.0f, 5f, -1f);
				icon.localscale = new Vector3(60f, 60f, 1f);
				break;
			default:
				icon = null;
				break;
		}

		return icon;
	}

	//	message 타입에 따른 메세지 사이즈 정보 설정
	public static Vector3 GetSize(TimeTextMgr.eMessageType type)
	{
		// Types not listed, such as eLostTheWay, eBlackSheepWall and eRandomTeleport, return a
		// zero vector.
		Vector3 size = Vector3.zero;
		switch (type)
		{
			case TimeTextMgr.eMessageType.eNormalText:
				size = new Vector3(300, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eHPText:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eGetItemText:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eGetMaterial:
				size = new Vector3(250, 110, 1);
				break;
			case TimeTextMgr.eMessageType.eGetElementText:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eSpecialText:
				size = new Vector3(300, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eKillMonster:
				size = new Vector3(300, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eAutoText1:
				size = new Vector3(300, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eAutoText2:
				size = new Vector3(300, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eCannotMove:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eAddMoveCount:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eAddGold:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eAttUp:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eAttDown:
				size = new Vector3(250, 100, 1);
				break;
			case TimeTextMgr.eMessageType.eChickenOnYourHead:
				size = new Vector3(250, 100, 1);
				break;
			default:
				break;
		}

		return size;
	}

	//	첫 패널 여부에 따라 닫기/뒤로 버튼 표시 처리
	public static void UpdateMainSceneSubPanelButton(GameObject goButtonClose, GameObject goButtonBack)
	{
		// The first panel shows Close and hides Back; any other panel, or a missing scene manager,
		// shows Back and hides Close. Each SetActive call runs only when the state actually
		// changes.
		if (P3GlobalDatas.scriptMainSceneMgr != null && P3GlobalDatas.scriptMainSceneMgr.IsFirstPanel())
		{
			if (goButtonBack.activeSelf)
			{
				goButtonBack.SetActive(false);
			}
			if (goButtonClose.activeSelf == false)
			{
				goButtonClose.SetActive(true);
			}
		}
		else
		{
			if (goButtonBack.activeSelf == false)
			{
				goButtonBack.SetActive(true);
			}
			if (goButtonClose.activeSelf)
			{
				goButtonClose.SetActive(false);
			}
		}
	}

	//--------------------------------------------------------------
	//	수식 처리 함수
	//--------------------------------------------------------------
	public static long MathPow_Long(int a, int b)
	{
		// b == 0 returns 1, even for a == 0. Negative b skips the loop and returns 1 (0 for a == 0).
		// The long can overflow silently for large results.
		if (a == 0 && b != 0)
		{
			return 0;
		}

		long c = 1;
		// Repeated multiplication: MathPow_Long(10, 3) returns 1000.
		for (int i = 0; i < b; i++)
		{
			c = c * a;
		}

		return c;
	}

	//--------------------------------------------------------------
	//	Reflection 사용법 객체 내의 변수들 액세스 가능
	//--------------------------------------------------------------
	private static object GetPropValue(this object obj, String name)
	{
		// Walks a dotted path one property at a time using Type.GetProperty, which finds public
		// properties: "Owner.Name" reads Owner, then Name on that result. Any null value or
		// missing property returns null.
		foreach (String part in name.Split('.'))
		{
			if (obj == null) { return null; }

			Type type = obj.GetType();
			System.Reflection.PropertyInfo info = type.GetProperty(part);
			if (info == null) { return null; }

			obj = info.GetValue(obj, null);
		}
		return obj;
	}

	//	Reflection 사용법 객체 내의 변수들 액세스 가능
	public static T GetPropValue<T>(this object obj, String name)
	{
		// A null result is logged and default(T) returned; a non-null value of another type makes
		// the (T) cast throw InvalidCastException.
		object retval = GetPropValue(obj, name);
		if (retval == null)
		{ Debug.LogError("@@@ GetPropValue is null : " + obj + " : " + name); return default(T); }
		return (T)retval;
	}

	/// <summary>
	/// Same dotted walk as GetPropValue, but over public fields found by Type.GetField.
	/// </summary>
	private static object GetFieldValue(this object obj, String name)
	{
		foreach (String part in name.Split('.'))
		{
			if (obj == null) { return null; }

			Type type = obj.GetType();
			System.Reflection.FieldInfo info = type.GetField(part);
			if (info == null) { return null; }

			obj = info.GetValue(obj);
		}
		return obj;
	}

	//	Reflection 사용법 객체 내의 변수들 액세스 가능
	public static T GetFieldValue<T>(this object obj, String name)
	{
		object retval = GetFieldValue(obj, name);
		if (retval == null)
		{ Debug.LogError("@@@ GetFieldValue is null : " + obj + " : " + name); return default(T); }
		return (T)retval;

	}
	//	Reflection 사용법 객체 내의 변수들 액세스 가능
	public static void SetFieldValue(this object obj, String name, object value)
	{
		// Takes one field name, not a dotted path; Convert.ChangeType converts the value to the
		// field's type first, so "5" can be stored in an int field.
		Type type = obj.GetType();
		System.Reflection.FieldInfo info = type.GetField(name);
		info.SetValue(obj, Convert.ChangeType(value, info.FieldType));
	}
	//	Reflection 사용법 객체 내의 변수들 액세스 가능
	public static void ClearLS(object obj, String name)
	{
		// Relies on eP3Language values being contiguous from ko up to _unknow. ko clears the bare
		// field name, and every other language clears name_<member>: with name "title" and
		// language en the field is "title_en".
		for (eP3Language i = eP3Language.ko; i < eP3Language._unknow; i++)
		{
			string fieldName = i == eP3Language.ko ? name : string.Format("{0}_{1}", name, i);
			Util.SetFieldValue(obj, fieldName, string.Empty);
		}
	}

	public static int Decrypt(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt source)
	{
		// Relies on ObscuredInt's implicit conversion to int to produce the plain value.
		return source;
	}

	public static FenvirioCommon.GameLanguage GetFenvirioLanguageFromIOS639_1(string languageISO639_1)
	{
		// Assumes the enum values run from 0 to count - 1 and compares the code with each member's
		// name, case-sensitively; with no match the result is en.
		int iLengthGameLanguage = Enum.GetValues(typeof(FenvirioCommon.GameLanguage)).Length;
		for (int i = 0; i < iLengthGameLanguage; i++)
		{
			if (languageISO639_1.Equals(((FenvirioCommon.GameLanguage)i).ToString()))
			{
				return (FenvirioCommon.GameLanguage)i;
			}
		}

		return FenvirioCommon.GameLanguage.en;
	}

	public static string GetCountryCode()
	{
		string strCountryCode = string.Empty ;
		// Only Android asks the native manager; other platforms go straight to the fallback below.
		if ( Application.platform == RuntimePlatform.Android )
		{
			strCountryCode  =AndroidManager.GetInstance().GetCountryCode ();
		}
		
		Debug.Log("GetCountryCode 1 : " + strCountryCode);
		if (strCountryCode == null || string.IsNullOrEmpty(strCountryCode))
		{
			// Fallback order: CountryDetection's code if it is not empty, otherwise "NN". Only the
			// native value is upper-cased.
			if (CountryDetection.Instance.countryCode.Equals(string.Empty))
			{
				return "NN";
			}
			else
			{
				return CountryDetection.Instance.countryCode;
			}
		}
		else
		{
			Debug.Log("GetCountryCode 2 : " + strCountryCode);
			return strCountryCode.ToUpper();
		}
	}

	public static int GetCurrentProviderType()
	{
		// Android returns the SDK's market id as an int; every other platform returns 11.
		if ( Application.platform == RuntimePlatform.Android )
		{
			return (int)FenvirioSDKAndroidManager.instance.MarketId;
		}

		return 11;
	}

	public static string GetFenvirioUserNo()
	{
		// Android returns the user number from the native manager; other platforms return "0".
		if ( Application.platform == RuntimePlatform.Android )
		{
			return AndroidManager.GetInstance().GetFenvirioUserNo ();
		}

		return "0";
	}

	public static void ClearFenvirioAgreementKey()
	{
		// Android only; the call does nothing on other platforms.
		if ( Application.platform == RuntimePlatform.Android )
		{
			AndroidManager.GetInstance().ClearFenvirioAgreementKey();
		}
	}

	//	카카오 상테 코드를 메세지로 변환
	public static string GetKakaoStatusMessage(string status)
	{
		int iStatus = -1;

		// A non-numeric status returns null. Korean language gets Korean sentences and every other
		// language gets short English codes; codes not listed, and -1000 and -400, also return
		// null.
		if (int.TryParse(status, out iStatus))
		{
			if (SystemSettingMgr.language == eP3Language.ko)
			{
				switch (iStatus)
				{
					case -32:
						return "초대메시지를 보낼 수 없습니다. 초대메시지는 하루에 최대 30번만 보낼 수 있습니다.";
					case -31:
						return "초대메시지를 보낼 수 없는 사용자입니다. 초대메시지는 같은 수신자에게는 31일에 1번만 보낼 수 있습니다.";
					case -30:
						return "게임별 초대메시지 쿼터 초과.";
					case -16:
						return "초대 메시지 수신을 차단한 유저입니다.";
					case -15:
						return "채팅방 정보를 찾을 수 없습니다.";
					case -13:
						{
							return "등록되지 않은 사용자이거나 필요한 정보가 잘못되었습니다.";
						}
					case -12:
						{
							return "해당 request에 필요한 parameter가 누락되었거나 parameter 형식이 지정된 것과 다른 경우 등.";
						}
					case -11:
						{
							return "탈퇴한 사용자입니다.";
						}
					case -10:
						{
							return "해당 사용자의 카카오 계정 정보를 찾을 수 없습니다.";
						}
					case -9798://	인증서버 또는 API 서버 점검중입니다.
						return "인증서버 또는 API 서버 점검중입니다.";
					case 0:
						return "성공";
					case 8:
						return "Guest Login상태에서는 지원하지 않는 기능입니다.";
					case 10:
						{
							return "계정 연결에는 성공하였으나 해당 사용자의 카카오계정은 아직 이메일 인증을 받지 않았습니다.";
						}
					case -17:
						{
							return "초대 메시지 수신을 차단한 유저입니다.";
						}				
					case -100:
						{
							return "권한이 없습니다.";
						}				
					case -200:
						{
							return "올바르지 않은 푸시 토큰입니다.";
						}				
					case -451:
						{
							return "해당 앱의 이용가능 연령에 미달하는 사용자입니다.";
						}
					case -500:
						{
							return "에러가 발생했습니다.";
						}
					case -1000:
					case -400:
						break;
				}
			}
			else
			{
				switch (iStatus)
				{
					case -32:
						return "EXCEED_INVITE_CHAT2_LIMIT.";
					case -31:
						return "EXCEED_INVITE_CHAT_LIMIT.";
					case -30:
						return "EXCEED_GAME_INVITE_CHAT_LIMIT.";
					case -16:
						return "MESSAGE_BLOCK_USER.";
					case -15:
						return "CHAT_NOT_FOUND.";
					case -13:
						{
							return "UNREGISTERD_USER.";
						}
					case -12:
						{
							return "INVALID_REQUEST.";
						}
					case -11:
						{
							return "DEACTIVATED_USER.";
						}
					case -10:
						{
							return "NOT_FOUND.";
						}
					case -9798://	인증서버 또는 API 서버 점검중입니다.
						return "UNDER_MAINTENANCE.";
					case 0:
						return "SUCCESS";
					case 8:
						return "NOT_SUPPORTED_IN_GUEST_MODE.";
					case 10:
						{
							return "SUCCESS_NOT_VERIFIED.";
						}
					case -17:
						{
							return "INVITE_MESSAGE_BLOCKED.";
						}
					case -500:
						{
							return "ERROR.";
						}
					case -451:
						{
							return "LOWER_AGE_LIMIT.";
						}
					case -200:
						{
							return "INVALID_PUSH_TOKEN.";
						}
					case -100:
						{
							return "INSUFFICIENT_PERMISSION.";
						}
					case -1000:
					case -400:
						break;
				}
			}
		}

		return null;
	}

	public static OnlyKakaoLoginInfo GetOnlyKakao()
	{
		// Collects the local user id, the current access token and the client id and SDK version
		// constants from P3SDKInitMgr into a new login info object.
		OnlyKakaoLoginInfo temp = new OnlyKakaoLoginInfo();
		temp.user_id = KakaoLocalUser.Instance.userId;
		temp.access_token = KakaoNativeExtension.getAccessToken();
		temp.client_id = (string)P3SDKInitMgr.KAKAO_CLIENT_ID;
		temp.sdkver = (string)P3SDKInitMgr.KAKAO_SDK_VER;
		return temp;
	}

	public static string GetFileNameFromWebPath(string strImagePath)
	{
		if (string.Empty == strImagePath) return string.Empty;

		// Keeps the text after the last '/' and then cuts at the first '.': "img/icon_01.png"
		// gives "icon_01", and "img/a.b.png" gives "a". The final segment must contain a dot,
		// otherwise Substring receives -1 and throws.
		string strFileName = strImagePath.Substring(strImagePath.LastIndexOf("/") + 1);
		strFileName = strFileName.Substring(0, strFileName.IndexOf("."));
		return strFileName;
	}

	//	Label 에 표시할 수 없는 Emoji(서로게이트 문자)를 제거한다
	public static string RemoveEmoji(string strIn, UILabel label)
	{
		if (string.IsNullOrEmpty(strIn))
			return strIn;

		// \p{Cs} matches single UTF-16 surrogate code units, so every character outside the Basic
		// Multilingual Plane, which covers most emoji, is removed; symbols inside that plane stay.
		strIn = System.Text.RegularExpressions.Regex.Replace(strIn, @"\p{Cs}", string.Empty);
		return strIn;
	}

	// 재화를 제외하고 아이템이 맞는지 체크
	public static bool IsRewardItem(eBattleRewardType RewardType)
	{
		//jewel	보석 : 1 고정
		//exp	경험치 : 당일 경험치 적용
		//gold	골드 : 당일 골드 적용
		//item	아이템 : 당일 지급 아이템
		//skillpoint	스킬 포인트 : x1~3 배수 적용. 5레벨당 1포인트

		switch (RewardType)
		{
			// Jewels, user experience and gold count as currency and return false; every other
			// reward type counts as an item.
			case eBattleRewardType.Jewel:
			case eBattleRewardType.UserExp:
			case eBattleRewardType.Gold:
				return false;
			default:
				break;
		}

		return true;
	}

	public static string GetCashPriceString(P3TIShop tiShop, double fDiscount = 0)
	{
		// Without a shop row or sku the result is "$0.00"; other results are in yen.
		if (tiShop == null) return "$0.00";
		if (string.IsNullOrEmpty(tiShop.sku)) return "$0.00";

		if (fDiscount != 0)
		{
			// The table's JPY is divided by (1 - discount) to get the undiscounted price: JPY 800
			// with discount 0.2 gives 1000, shown as "￥1,000".
			double fPriceDiscount = System.Convert.ToDouble(tiShop.JPY) / (1 - fDiscount);
			return string.Format("￥{0:N0}", fPriceDiscount);
		}

		return string.Format("￥{0:N0}", tiShop.JPY);
	}

   public static string GetUUID(){
   // Returns Unity's SystemInfo.deviceUniqueIdentifier for this device.
   return UnityEngine.SystemInfo.deviceUniqueIdentifier;
   }
}
