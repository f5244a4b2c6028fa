/*
 * Keeps a cache of instantiated GameObjects that survives scene loads, keyed by prefab file name
 * plus "(Clone)", so effects and monsters are reused instead of instantiated each time. The
 * AddObject and AddObjectForMonster paths look up a key's list and reuse the first inactive
 * instance. Failing that, they refill a slot whose object was destroyed, or instantiate a new one
 * and append it. DestroyObject hands an object back by reparenting it under the pool and
 * deactivating it. Three name lists shared by these methods decide what the Clear methods keep:
 * party effect names survive battle clears, giant names also survive the giant-boss clear, and
 * monster names mark what ClearEnemyAniObject removes.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 메모리 풀 ; 또르르
/// </summary>
public class MemoryPool : MonoBehaviour
{
	/// <summary>
	/// Starts true and is set false in OnDisable, which Unity also calls when this component or its
	/// GameObject is destroyed.
	/// </summary>
	public static bool	Exist = true;
	
	/// <summary>
	/// Backing field for instance; it is public, so other code can also read or assign it directly
	/// without the lookup.
	/// </summary>
	public static MemoryPool _instance;
	public static MemoryPool instance
	{
		// Resolves lazily, first to any MemoryPool already in the scene, otherwise to a new
		// GameObject that DontDestroyOnLoad keeps across scene loads, so later calls return the
		// same component while it exists.
		get
		{
			if ( _instance == null )
			{
				_instance = FindObjectOfType( typeof( MemoryPool ) ) as MemoryPool;
				if ( _instance == null )
				{
					GameObject go = new GameObject( "_MemoryPool" );
					DontDestroyOnLoad( go );
					_instance = go.AddComponent< MemoryPool >();
				}
			}
			return _instance;
		}
	}

	// EffectName, Object
    private Dictionary<string, List<ObjectItem>> ObjectsPool = new Dictionary<string, List<ObjectItem>>();
    /// <summary>
    /// Entries are compared with ObjectsPool keys, so a name only protects a list from the battle
    /// and giant-boss clears when given in that clone-name form.
    /// </summary>
    private List<string>                         PartyEffectNameList = new List<string>();
	
	/// <summary>
	/// Clone-name keys registered by AddObjectForMonster; ClearEnemyAniObject removes exactly these
	/// keys from the pool.
	/// </summary>
	private List<string>						 MonsterNameList = new List<string>();
	
	/// <summary>
	/// Keys that ClearEnemyEffectForGiantBoss keeps in addition to party effects.
	/// </summary>
	private List<string>						 GiantNameList = new List<string>();

	/// <summary>
	/// 파티 이펙트 이름 리스트 초기화
	/// </summary>
	public void ClearPartyEffectNameList()
	{
		// Only the names are cleared; pooled party objects stay, but the next battle clear will
		// destroy them.
		PartyEffectNameList.Clear();
	}

    /// <summary>
    /// 스테이지가 넘어갈 때 전체 초기화
    /// </summary>
	public void Clear()
	{	
		// Destroys every pooled instance, active or not, including ones currently parented
		// elsewhere in the scene, then empties the pool and all three name lists.
		foreach( List<ObjectItem> items in ObjectsPool.Values )
		{
			foreach( ObjectItem obj in items )
			{
				Destroy( obj.Object );
				obj.Object = null;
			}
			items.Clear();
		}
        ObjectsPool.Clear();
		
		PartyEffectNameList.Clear();
		
		MonsterNameList.Clear();
		
		ClearGiantName();
	}
	
	public void ClearAllEnemyObject()
	{
		ClearEnemyEffectForBattle();
		
		ClearEnemyAniObject();
	}
	
	public void ClearEnemyEffectForGiantBoss()
	{
		// Keys are collected first and removed afterwards, since a Dictionary cannot be modified
		// while it is being enumerated.
		List<string> listDellName = new List<string>();
		
		foreach( var pair in ObjectsPool )
		{
			// Giant names are checked first, so a key in either list is kept; any key in neither
			// list is marked for deletion.
			if(GiantNameList.Contains(pair.Key))
			{
				
			}
			else if(!PartyEffectNameList.Contains(pair.Key))
			{
				listDellName.Add(pair.Key);
			}
		}
		
		for(int j = 0 ; j < listDellName.Count; j++)
		{
			// Each instance is destroyed and its slot nulled before the list is emptied and the
			// key dropped.
			List<ObjectItem> items = ObjectsPool[listDellName[j]];
			foreach( ObjectItem obj in items ) 
			{
				Destroy( obj.Object );
				obj.Object = null;
			}
			items.Clear();
			ObjectsPool.Remove(listDellName[j]);
		}
		
		listDellName.Clear();
		
		// Monster keys not protected by either list were removed above, so the list is reset
		// rather than walked.
		MonsterNameList.Clear();
	}

    /// <summary>
    /// 파티 이펙트 이름 리스트에 해당하지 않는 오브젝트를 삭제
    /// </summary>
    public void ClearEnemyEffectForBattle()
    {
		// Same collect-then-remove pass as the giant-boss clear, but only party effect names are
		// spared, e.g. with party list {"A(Clone)"}, keys "A(Clone)" and "Monster007(Clone)" leave
		// only "A(Clone)".
		List<string> listDellName = new List<string>();
		
        foreach( var pair in ObjectsPool )
        {
			if(!PartyEffectNameList.Contains(pair.Key))
			{
				listDellName.Add(pair.Key);
			}
        }
		
		for(int j = 0 ; j < listDellName.Count; j++)
		{
			List<ObjectItem> items = ObjectsPool[listDellName[j]];
			foreach( ObjectItem obj in items ) 
			{
				Destroy( obj.Object );
				obj.Object = null;
			}

			items.Clear();
			ObjectsPool.Remove(listDellName[j]);
		}
		
		listDellName.Clear();
		
		MonsterNameList.Clear();
    }
	
	public void AddGiantName(string strGiantName)
	{
		// Duplicates are not checked, and the name only has an effect when given in the
		// ObjectsPool key form.
		GiantNameList.Add(strGiantName);
	}
	
	public void ClearGiantName()
	{
		GiantNameList.Clear();
	}
	
	/// <summary>
	/// 몬스터 관련 에니메이션 삭제 .. 
	/// </summary>
	public void ClearEnemyAniObject()
	{
		// Names whose key is no longer in the pool, such as ones already removed by another clear,
		// are skipped by the ContainsKey check.
		for(int n = 0 ; n < MonsterNameList.Count ; n++)
		{
			if(ObjectsPool.ContainsKey(MonsterNameList[n]))
			{			
				List<ObjectItem> items = ObjectsPool[MonsterNameList[n]];
				foreach( ObjectItem obj in items ) 
				{
					Destroy( obj.Object );
					obj.Object = null;
				}
				items.Clear();	
				ObjectsPool.Remove(MonsterNameList[n]);
			}
		}
		MonsterNameList.Clear();
	}

	void OnDisable()
	{
		Exist = false;
	}
	
	/// <summary>
	/// Load Monster 임시 위치..
	/// </summary>
	public void PreCreateMonster()
	{
		GameObject tempMob = null;
		// Reads the dungeon row for the current tower dungeon index and prebuilds its five
		// monsters under this pool's transform, deactivating each so later AddObjectForMonster
		// calls find them inactive and reuse them.
		P3TIDungeon tableDungeon = P3TableMgr.Instance.GetData(eTableType.Dungeon, P3GlobalDatas.currTowerDungeonTableIndex) as P3TIDungeon;
		tempMob = AddMonsterObject(tableDungeon.mob1_index, this.gameObject.transform );
		tempMob.SetActive(false);
		tempMob = AddMonsterObject(tableDungeon.mob2_index, this.gameObject.transform );
		tempMob.SetActive(false);
		tempMob = AddMonsterObject(tableDungeon.mob3_index, this.gameObject.transform );
		tempMob.SetActive(false);
		tempMob = AddMonsterObject(tableDungeon.mob4_index, this.gameObject.transform );
		tempMob.SetActive(false);
		tempMob = AddMonsterObject(tableDungeon.mob5_index, this.gameObject.transform );
		tempMob.SetActive(false);
	}
	
	public GameObject AddMonsterObject( int iMonsterType, Transform tf ) 
	{
		GameObject monster = null;
				
		string strMonster = string.Empty;
		// A missing table row falls back to type 0; a nonzero recycle_index replaces the type, so
		// the monster shares that type's prefab and pool key.
		P3TIMonster tabelMonster = P3TableMgr.Instance.GetData(eTableType.Monster , (int)iMonsterType) as P3TIMonster;
		if( tabelMonster == null )
		{
			iMonsterType = 0;
		}
		else if ( tabelMonster != null && tabelMonster.recycle_index != 0 )
		{
			iMonsterType = tabelMonster.recycle_index;
		}
		
		// D03 pads to three digits, e.g. type 7 becomes "Monster007" and pool key
		// "Monster007(Clone)".
		strMonster = string.Format( "Monster{0:D03}", iMonsterType);
		
		monster = MemoryPool.instance.AddObjectForMonster( strMonster, tf );
		if( monster )
		{
			// Scale zero hides the monster, including reused ones that AddObjectForMonster just
			// set to 1, so the caller must set the real scale.
			monster.transform.localScale = Vector3.zero;
		}
		
		return monster;
	}
	
	/// <summary>
	/// 몬스터 객체 추가
	/// </summary>
	/// <param name="strPrefabName"></param>
	/// <param name="tf"></param>
	/// <returns></returns>
	public GameObject AddObjectForMonster( string strPrefabName, Transform tf ) 
    {
		// The key drops any folder and extension, e.g. "Mob/Monster007.prefab" gives
		// "Monster007(Clone)".
		string strName = Path.GetFileNameWithoutExtension(strPrefabName);
		
		string strCloneName = strName + "(Clone)";
		
		bool isObjectExist = ObjectsPool.ContainsKey(strCloneName);
		
		// The key is recorded before any instance is found or loaded, so ClearEnemyAniObject will
		// target it even if loading fails.
		if(!MonsterNameList.Contains(strCloneName))
		{
			MonsterNameList.Add(strCloneName);
		}
				
        GameObject go = null;
        if ( isObjectExist ) 
        {
            List<ObjectItem> items = ObjectsPool[ strCloneName ];
            for ( int i = 0; i < items.Count; ++i ) 
            {
                ObjectItem objItem = items[ i ];
                
                if ( objItem.Object )
                {
                    // Reused monsters are reparented and reset but, unlike AddObject, not
                    // reactivated, so the caller has to activate them.
                    if ( !objItem.Object.activeInHierarchy ) 
                    {
                        go = objItem.Object;
                        go.transform.parent        = tf;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale    = new Vector3(1.0f, 1.0f, 1.0f);
                        break;
                    }
                }
                else
                {
                    // A destroyed object leaves a Unity-null slot that is refilled in place; the
                    // stored position and scale are fixed defaults, not read from the new object.
                    go = Util.AddPrefabsObject( P3BundleMgr.Instance.m_PlayerBundle , strPrefabName, tf );
                    objItem.Object        = go;
                    objItem.LocalPosition = Vector3.zero;
                    objItem.LocalScale    = new Vector3(1.0f, 1.0f, 1.0f);
                    break;
                }
            }

            // Every stored instance is active, so the list grows by one.
            if ( !go )
            {
                go = Util.AddPrefabsObject( P3BundleMgr.Instance.m_PlayerBundle , strPrefabName, tf);
                items.Add( new ObjectItem(go, go.transform.localPosition, go.transform.localScale) );
            }
        } 
        else 
        {
            go = Util.AddPrefabsObject( P3BundleMgr.Instance.m_PlayerBundle , strPrefabName, tf );
			
            List<ObjectItem> items = new List<ObjectItem>();
            items.Add( new ObjectItem(go, go.transform.localPosition, go.transform.localScale) );
            // New lists are stored under go.name, so later lookups by strCloneName only hit them
            // when the instantiated object carries that clone name.
            ObjectsPool.Add( go.name, items );
        }

        return go;
    }

	public void AddObjectPartyEffectName(string strPrefabName)
	{
		// Added as given with no duplicate check; it is matched against ObjectsPool keys.
		PartyEffectNameList.Add(strPrefabName);
	}

	public GameObject AddObject( string strPrefabName, Transform tf )
	{
		// Defaults the instantiation scale to one; that scale is only used when a new instance is
		// created.
		return AddObject( strPrefabName, tf, new Vector3(1.0f, 1.0f, 1.0f) );
	}
	/// <summary>
	/// 오브젝트 객체 추가
	/// </summary>
	/// <param name="strPrefabName">리스트의 키값.</param>
	/// <param name="tf">붙여질 부모 오브젝트.</param>
	public GameObject AddObject( AssetBundle bundle, string strPrefabName, Transform tf ) 
    {
		return AddObject(bundle, strPrefabName, tf, new Vector3(1.0f, 1.0f, 1.0f));
	}

    /// <summary>
    /// 오브젝트 객체 추가
    /// </summary>
    /// <param name="strPrefabName">리스트의 키값.</param>
    /// <param name="tf">붙여질 부모 오브젝트.</param>
    public GameObject AddObject(AssetBundle bundle, string strPrefabName, Transform tf, Vector3 vecBattleScale)
    {
        // Same key rule as AddObjectForMonster: file name without folder or extension, plus
        // "(Clone)".
        string strName = Path.GetFileNameWithoutExtension(strPrefabName);

        string strCloneName = strName + "(Clone)";

        bool isObjectExist = ObjectsPool.ContainsKey(strCloneName);

        GameObject go = null;
        if (isObjectExist)
        {
            List<ObjectItem> items = ObjectsPool[strCloneName];
            for (int i = 0; i < items.Count; ++i)
            {
                ObjectItem objItem = items[i];

                if (objItem.Object)
                {
                    if (!objItem.Object.activeInHierarchy)
                    {
                        go = objItem.Object;
                        go.transform.parent = tf;
                        // Reuse restores the position and scale recorded when the instance was
                        // created, not vecBattleScale, and reactivates it.
                        go.transform.localPosition = objItem.LocalPosition;
                        go.transform.localScale = objItem.LocalScale;
                        go.SetActive(true);
                        break;
                    }
                }
                else
                {
                    go = Util.AddPrefabsObjectEffect(bundle, strPrefabName, tf, vecBattleScale);
                    objItem.Object = go;
                    // Refilling a slot updates only position and scale; the rotation stored with
                    // the entry is left as it was.
                    objItem.LocalPosition = go.transform.localPosition;
                    objItem.LocalScale = go.transform.localScale;
                    break;
                }
            }

            if (!go)
            {
                go = Util.AddPrefabsObjectEffect(bundle, strPrefabName, tf, vecBattleScale);
                // Every stored instance is active, so a new one is created with vecBattleScale and
                // appended with its position, scale and rotation.
                items.Add(new ObjectItem(go, go.transform.localPosition, go.transform.localScale, go.transform.localRotation));
            }
        }
        else
        {
            go = Util.AddPrefabsObjectEffect(bundle, strPrefabName, tf, vecBattleScale);

            List<ObjectItem> items = new List<ObjectItem>();
            items.Add(new ObjectItem(go, go.transform.localPosition, go.transform.localScale, go.transform.localRotation));
            ObjectsPool.Add(go.name, items);
        }

        return go;
    }

	/// <summary>
	/// 오브젝트 객체 추가
	/// </summary>
	/// <param name="strPrefabName">리스트의 키값.</param>
	/// <param name="tf">붙여질 부모 오브젝트.</param>
	public GameObject AddObject( string strPrefabName, Transform tf, Vector3 vecBattleScale ) 
	{
		// Same lookup as the bundle overload, but instances are loaded through Util without a
		// bundle argument.
		string strName = Path.GetFileNameWithoutExtension(strPrefabName);
		
		string strCloneName = strName + "(Clone)";
		
		bool isObjectExist = ObjectsPool.ContainsKey(strCloneName);
		GameObject go = null;
		if ( isObjectExist ) 
		{
			List<ObjectItem> items = ObjectsPool[ strCloneName ];
			for ( int i = 0; i < items.Count; ++i ) 
			{
				ObjectItem objItem = items[ i ];
				
				if ( objItem.Object )
				{
					if ( !objItem.Object.activeInHierarchy ) 
					{
						go = objItem.Object;
						go.transform.parent        = tf;
						go.transform.localPosition = objItem.LocalPosition;
						go.transform.localScale    = objItem.LocalScale;
						go.SetActive(true);
						break;
					}
				}
				else
				{
					go = Util.AddPrefabsObjectEffect( strPrefabName, tf, vecBattleScale );
					objItem.Object        = go;
					objItem.LocalPosition = go.transform.localPosition;
					objItem.LocalScale    = go.transform.localScale;
					break;
				}
			}
			
			// No inactive or empty slot was found, so the list grows by one.
			if ( !go )
			{
				go = Util.AddPrefabsObjectEffect( strPrefabName, tf , vecBattleScale);
				items.Add( new ObjectItem(go, go.transform.localPosition, go.transform.localScale , go.transform.localRotation) );
			}
		} 
		else 
		{
			go = Util.AddPrefabsObjectEffect( strPrefabName, tf , vecBattleScale);
			// The error is logged and null is returned, so nothing is pooled for a missing
			// prefab.
			if ( !go )
			{
				Debug.LogError("Prefab not found : " + strPrefabName + "[" + tf.gameObject.name + "]" );
				return null;
			}
			List<ObjectItem> items = new List<ObjectItem>();
			items.Add( new ObjectItem(go, go.transform.localPosition, go.transform.localScale , go.transform.localRotation) );
			ObjectsPool.Add( go.name, items );
		}
		return go;
	}
	
	/// <summary>
	/// 오브젝트 삭제 .. 
	/// </summary>
	public void DestroyObject(GameObject go)
	{
		// Returns an object to the pool rather than destroying it, but only if its name is a pool
		// key; other objects are left untouched and still active.
		if(null != go)
		{
			bool bExist = ObjectsPool.ContainsKey(go.name);
			if(bExist)
			{
				// Any ParticleSystem on the root is stopped before the object is deactivated.
				ParticleSystem tempPar = go.GetComponent<ParticleSystem>();
				if( tempPar != null )
				{
					tempPar.Stop();
				}
				
				// Parenting under the pool takes the object out of its former parent's hierarchy,
				// so destroying that parent does not destroy the pooled instance.
				go.transform.parent = this.gameObject.transform;
				go.SetActive(false);
				// Objects whose name contains this string get a fixed local rotation set before
				// they are reused.
				if( go.name.Contains("sb_5_breath") )
				{
					go.transform.localEulerAngles = new Vector3(33, 0, 0);
				}
			}	
		}
	}
}
