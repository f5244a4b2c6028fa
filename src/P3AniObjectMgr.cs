using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SmoothMoves;
using CodeStage.AntiCheat.ObscuredTypes;

[System.Serializable]
public class P3AniObjectListItem
{
	public int iTypeIndex;
	public long iSN;
	public GameObject goAni;
}

public class P3LoadAniObjectQueueItem
{
	public bool bCaching;			// managed by objManager

	public float fDelaySec;			// delay 추가

	public eAniObjectType aniObjectType;
	public int iTypeIndex;
	public long iSN;
	public object dataObj;
	public GameObject targetObject;
	public string targetFunc;
}

public class P3AniObjectMgr : MonoBehaviour
{
	static P3AniObjectMgr instance;
	private P3AniObjectMgr() { }

	List<P3AniObjectListItem> _listPlayerObjects = new List<P3AniObjectListItem>();
	List<P3AniObjectListItem> _listMonsterObjects = new List<P3AniObjectListItem>();
	List<P3AniObjectListItem> _listObjects;

	public static int MAX_OBJECT_COUNT = 24;	// 보조영웅을 참가 시킬예정
	public static bool Exists = false;

	int _iMaxCount_HeroLoading = -1;
	bool _bLoading = false;
	Queue<P3LoadAniObjectQueueItem> _queueLoadItems = new Queue<P3LoadAniObjectQueueItem>();

    // 싱글톤 객체를 생성합니다.
	public static P3AniObjectMgr Instance
 	{
		get
    	{
      		if (instance == null)
             {
				var go = new GameObject();
				go.name = "_P3AniObjectMgr";
				instance = go.AddComponent<P3AniObjectMgr>();
				Exists = true;
				DontDestroyOnLoad (go);
             }
      		return instance;
    	}
  	}

	void Awake()
	{
		transform.localPosition = new Vector3(2048f, 0f, 0f);
	}
	
	void Start()
	{
		StartCoroutine("Co_CheckLoading");
	}

	IEnumerator Co_CheckLoading()
	{
		yield return new WaitForEndOfFrame();

		while(Exists)
		{
			if (_bLoading == false && _queueLoadItems.Count > 0)
			{
				P3LoadAniObjectQueueItem item = _queueLoadItems.Dequeue();
				if (item.fDelaySec > 0)
					yield return new WaitForSeconds(item.fDelaySec);
				yield return StartCoroutine(LoadAniObject(item));
			}
			
			yield return new WaitForEndOfFrame();
		}
	}

	void OnDisable()
	{
		Exists = false;
	}

	void OnApplicationQuit()
	{
		Exists = false;
	}

	public void MemoryWarnning()
	{
		ClearUnUsedAniObjects();

		MAX_OBJECT_COUNT--;
		if (MAX_OBJECT_COUNT < 0)
			MAX_OBJECT_COUNT = 0;
	}

	public void ClearUnUsedAniObjects()
	{
		ClearUnUsedAniObjects(eAniObjectType.Player);
		ClearUnUsedAniObjects(eAniObjectType.Monster);
	}

	// 사지원정대 제외한 나머지 캐릭터 캐쉬 파괴
	public void ClearUnUsedAniObjectsExceptPartyMember(int iPartyIndex)
	{
		List<P3AniObjectListItem> listRemove = new List<P3AniObjectListItem>();

		P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.aPartyMgrs[iPartyIndex];
		foreach(P3AniObjectListItem item in _listPlayerObjects)
		{
			if (partyMgr.GetMemberSlotIndex(item.iSN) == 0)
			{
				listRemove.Add(item);
			}
		}
		foreach(P3AniObjectListItem item in listRemove)
		{
			RemoveAniObject(eAniObjectType.Player, item.iTypeIndex, item.iSN);
		}

		listRemove.Clear();
		listRemove = null;

		ClearUnUsedAniObjects(eAniObjectType.Monster);
	}

	public void ClearUnUsedAniObjectsForMonster()
	{
		ClearUnUsedAniObjects(eAniObjectType.Monster);
	}

	// 모든 원정대 제외한 나머지 캐릭터 캐쉬 파괴
	public void ClearUnUsedAniObjectsExceptPartyMember()
	{
		List<P3AniObjectListItem> listRemove = new List<P3AniObjectListItem>();

		foreach(P3AniObjectListItem item in _listPlayerObjects)
		{
			bool bFound = false;
			for (int i = 1; i < 6; i++)
			{
				P3PartyMgr partyMgr = P3GameMgr.Instance.partyListMgr.aPartyMgrs[i];
				if (partyMgr.GetMemberSlotIndex(item.iSN) != 0)
				{
					bFound = true;
					break;
				}
			}
			
			if (bFound == false)
			{
				listRemove.Add(item);
			}
		}
		foreach(P3AniObjectListItem item in listRemove)
		{
			RemoveAniObject(eAniObjectType.Player, item.iTypeIndex, item.iSN);
		}

		listRemove.Clear();
		listRemove = null;

		ClearUnUsedAniObjects(eAniObjectType.Monster);
	}

	void ClearUnUsedAniObjects(eAniObjectType aniObjectType)
	{
		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;

		foreach(P3AniObjectListItem item in _listObjects)
		{
			if (item.goAni != null)
			{
				item.goAni.transform.parent = null;
				GameObject.Destroy(item.goAni);
			}
			else
			{
				Debug.LogError(string.Format("@@@ foundItem.goAni == null {0} {1}", item.iSN, item.iTypeIndex));
			}
		}
		_listObjects.Clear();
	}

	public void RemoveAniObject(eAniObjectType aniObjectType, int iTypeIndex, long iSN, bool bOnce = true)
	{
		if (P3GlobalDatas.bUseObjectMgr == false)
			return;

		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;
		
		List<P3AniObjectListItem> listRemove = new List<P3AniObjectListItem>();
		foreach(P3AniObjectListItem item in _listObjects)
		{
			if (iTypeIndex != 0 && item.iTypeIndex != iTypeIndex)
				continue;
			if (iSN != 0 && iSN != item.iSN)
				continue;

			listRemove.Add(item);

			if (bOnce)
				break;
		}
		foreach(P3AniObjectListItem item in listRemove)
		{
			_listObjects.Remove(item);
			if (item.goAni != null)
			{
				item.goAni.transform.parent = null;
				GameObject.Destroy(item.goAni);
			}
			else
			{
				Debug.LogError(string.Format("@@@ foundItem.goAni == null {0} {1}", item.iSN, item.iTypeIndex));
			}
		}
		listRemove.Clear();
		listRemove = null;
	}

	public void AddAniObject(P3Character character, GameObject targetObject = null, string targetFunc = null, bool bUseLoadQueue = false, bool bUseDelay = false)
	{
		if (character == null)
			return;

		AddAniObject(eAniObjectType.Player, character.iJobIndex, character.iSN, character, targetObject, targetFunc, bUseLoadQueue, bUseDelay);
	}

	public void AddAniObject(P3Monster monster, GameObject targetObject, string targetFunc)
	{
		if (monster == null)
			return;

		AddAniObject(eAniObjectType.Monster, monster.index, monster.iSN, monster, targetObject, targetFunc, false);

	}

	void AddAniObject(eAniObjectType aniObjectType, int iTypeIndex, long iSN, object dataObj, GameObject targetObject, string targetFunc, bool bUseLoadQueue, bool bUseDelay = false)
	{
		if (P3GlobalDatas.bUseObjectMgr == false)
			return;

		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;

#if !UNITY_EDITOR
		if (P3Defines.System.USE_COROUTINE_WHEN_HERO_LOADING && bUseLoadQueue)
		{
			P3LoadAniObjectQueueItem item = new P3LoadAniObjectQueueItem();
			item.bCaching = true;
			item.fDelaySec = bUseDelay ? 0.5f : 0;
			item.aniObjectType = aniObjectType;
			item.iTypeIndex = iTypeIndex;
			item.iSN = iSN;
			item.dataObj = dataObj;
			item.targetObject = targetObject;
			item.targetFunc = targetFunc;
			
			_queueLoadItems.Enqueue(item);

			return;
		}
#endif
		if (ContainBySN(aniObjectType, iSN) == false)
		{
			if (aniObjectType == eAniObjectType.Player)
			{
				P3Character character = (P3Character)dataObj;
				GameObject goAni = Util.AddCharacterObject(character, null, true, null, true);
				SetAniObject(eAniObjectType.Player, character.iJobIndex, character.iSN, goAni, true);
			}
			else
			{
				P3Monster monster = (P3Monster)dataObj;
				GameObject goAni = Util.CreateMonsterPrefabs(null, Vector3.zero, Vector3.zero, monster.index);
				SetAniObject(eAniObjectType.Monster, monster.index, monster.iSN, goAni, false);
			}
		}
		
		if(targetObject != null && targetFunc != null)
			targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);		
	}

	public void SetAniObject(P3Character character, GameObject go)
	{
		if (character == null || go == null)
			return;

		SetAniObject(eAniObjectType.Player, character.iJobIndex, character.iSN, go, character.IsPartyMember());
	}

	public void SetAniObject(P3Monster monster, GameObject go)
	{
		if (monster == null || go == null)
			return;

		SetAniObject(eAniObjectType.Monster, monster.index, monster.iSN, go);
	}

	void SetAniObject(eAniObjectType aniObjectType, int iTypeIndex, long iSN, GameObject go, bool bForce = false)
	{
		if (Exists == false || go == null)
			return;
		if (P3GlobalDatas.bUseObjectMgr == false)
			return;

		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;

		go.transform.parent = null;

		if (go.activeSelf == false)
			go.SetActive(true);

		if (_listObjects.Count >= MAX_OBJECT_COUNT)
		{
			//있는걸 못 지우기 때문에 삭제 할 수 도 없고 내보내기 쉽지 않기 때문에 캐싱을 안하고 파괴
			if (bForce)
			{
				ClearUnUsedAniObjectsExceptPartyMember();
				if (aniObjectType == eAniObjectType.Player)
					_listObjects = _listPlayerObjects;
				else
					_listObjects = _listMonsterObjects;
			}
			else
			{
				GameObject.Destroy(go);
				go = null;
				return;
			}
		}

		P3AniObjectListItem item = new P3AniObjectListItem();
		item.iTypeIndex = iTypeIndex;
		item.iSN = iSN;
		item.goAni = go;
		_listObjects.Add(item);

		go.transform.parent = gameObject.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.Euler(0, 0, 0);
		go.transform.localScale = Vector3.zero;

		BoneAnimation ba = go.GetComponent<BoneAnimation>();
		if (ba != null)
		{
			if (ba.AnimationClipExists("flip1"))
			{
				foreach (Transform trans in ba.mBoneTransforms)
				{
					trans.localScale = new Vector3(1, trans.localScale.y, trans.localScale.z);
				}
			}

			if (ba.AnimationClipExists("empty"))
			{
				ba.Play("empty", PlayMode.StopAll);
			}
			else
			{
				ba.Stop();
			}
		}

		go.layer = 19;		// inventory highlight
		go.SetActive(false);
	}

	public GameObject GetAniObject(P3Character character)
	{
		if (character == null)
			return null;
		GameObject goAni = GetAniObject(eAniObjectType.Player, character.iJobIndex, character.iSN);
		return goAni;
	}

	public GameObject GetAniObject(P3Monster monster)
	{
		if (monster == null)
			return null;
		GameObject goAni = GetAniObject(eAniObjectType.Monster, monster.index, monster.iSN);
		return goAni;
	}

	public GameObject GetAniObject(eAniObjectType aniObjectType, int iTypeIndex, long iSN = 0)
	{
		if (P3GlobalDatas.bUseObjectMgr == false)
			return null;

		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;

		P3AniObjectListItem foundItem = null;
		if (iTypeIndex != 0 && foundItem == null)
		{
			foreach(P3AniObjectListItem item in _listObjects)
			{
				if (item.iTypeIndex == iTypeIndex)
				{
					foundItem = item;
					break;
				}
			}
		}

		if (foundItem != null)
		{
			_listObjects.Remove(foundItem);
            if ( foundItem.goAni == null )
            {
				Debug.LogError(string.Format("@@@ foundItem.goAni == null {0} {1} {2}", aniObjectType, iTypeIndex, foundItem.goAni));
            }
            else
            {
            	foundItem.goAni.SetActive(true);
				return foundItem.goAni;
            }
		}

		if (aniObjectType == eAniObjectType.Player)
		{
			P3Character character = new P3Character();
			character.SetNewInfo(iTypeIndex, false, false);

			GameObject goAni = Util.AddCharacterObject(character, gameObject.transform, true, null, false);
			return goAni;
		}

		return null;
	}
	
	public bool ContainByTypeIndex(P3Character character)
	{
		if (character == null)
			return false;

		return ContainByTypeIndex(eAniObjectType.Player, character.iJobIndex);
	}

	public bool ContainByTypeIndex(P3Monster monster)
	{
		if (monster == null)
			return false;

		return ContainByTypeIndex(eAniObjectType.Monster, monster.index);
	}

	bool ContainByTypeIndex(eAniObjectType aniObjectType, int iTypeIndex)
	{
		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;

		foreach(P3AniObjectListItem item in _listObjects)
		{
			if (item.iTypeIndex == iTypeIndex)
				return true;
		}
		return false;
	}

	public bool ContainBySN(P3Character character)
	{
		if (character == null)
			return false;

		if (character.iSN == 0)
			return false;

		return ContainBySN(eAniObjectType.Player, character.iSN);
	}

	public bool ContainBySN(P3Monster monster)
	{
		if (monster == null)
			return false;

		if (monster.iSN == 0)
			return false;

		return ContainBySN(eAniObjectType.Monster, monster.iSN);
	}

	bool ContainBySN(eAniObjectType aniObjectType, long iSN)
	{
		if (aniObjectType == eAniObjectType.Player)
			_listObjects = _listPlayerObjects;
		else
			_listObjects = _listMonsterObjects;

		foreach(P3AniObjectListItem item in _listObjects)
		{
			if (item.iSN == iSN)
				return true;
		}
		return false;
	}
	
	IEnumerator LoadAniObject(P3LoadAniObjectQueueItem item)
	{
		_bLoading = true;
		
		if (item.iSN != 0 && ContainBySN(item.aniObjectType, item.iSN))
		{
			if (item.targetObject != null && item.targetFunc != null)
				item.targetObject.SendMessage(item.targetFunc, SendMessageOptions.DontRequireReceiver);		
			
			_bLoading = false;
			yield break;
		}

		GameObject newObject = null;
		if (P3Defines.System.USE_ASSETBUNDLE)
		{
			// & 어셋번들
			string assetBundleName = null;
			if (item.aniObjectType == eAniObjectType.Player)
			{
				P3Character character = (P3Character)item.dataObj;
				if (character.tiCharacter.resource_name.Equals("default"))
				{
					if (character.tiCharacter.is_adult == 1)
					{
						if (character.Look.iGender == 1)
							assetBundleName = "Men";
						else
							assetBundleName = "Women";
					}
					else
						assetBundleName = "Kids";
				}
				else
				{					
					assetBundleName = character.tiCharacter.resource_name;
				}
			}
			else
			{
				P3Monster mon = (P3Monster)item.dataObj;
				P3TIMonster tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, mon.index);
				if(tiMonster.recycle_index > 0)
					assetBundleName = string.Format("Monster/Monster{0:D03}", tiMonster.recycle_index);
				else
					assetBundleName = string.Format("Monster/Monster{0:D03}", mon.index);
			}

			string url;
			int version;
			P3VersionFile.Instance.GetURLAndVersion(assetBundleName, out url, out version);

			using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
			{
				yield return www;
				if (string.IsNullOrEmpty(www.error) == false)
				{
					Debug.Log("@@@ LoadAniObject. www.error : " + www.error);
					if (item.targetObject != null && item.targetFunc != null)
						item.targetObject.SendMessage(item.targetFunc, SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					AssetBundle bundle = www.assetBundle;
					AssetBundleRequest req = bundle.LoadAsync(assetBundleName, typeof(GameObject));
					yield return req;

					newObject = req.asset as GameObject;
					newObject = Instantiate(newObject) as GameObject;
					bundle.Unload(false);
					bundle = null;
				}
				www.Dispose();
			}
		}
		else
		{
			if (item.aniObjectType == eAniObjectType.Player)
			{
				P3Character character = (P3Character)item.dataObj;
				newObject = Util.AddCharacterObject(character, null, true);
			}
			else
			{
				P3Monster mon = (P3Monster)item.dataObj;
				newObject = Util.CreateMonsterPrefabs(null, Vector3.zero, Vector3.zero, mon.index);
			}
		}

		if (_iMaxCount_HeroLoading < 0)
			_iMaxCount_HeroLoading = _queueLoadItems.Count + 1;

		int iMax = _iMaxCount_HeroLoading;
		int iCur = _iMaxCount_HeroLoading - _queueLoadItems.Count + 1;
		if (iCur >= iMax)
			iCur = iMax;

		if (_queueLoadItems.Count <= 0)
			_iMaxCount_HeroLoading = -1;

		string message = string.Format(Util.NSL("영웅 읽는 중... {0}/{1}"), iCur, iMax);
		float fProgressValue = iCur / (float)iMax;
		if (fProgressValue > 1.0f)
			fProgressValue = 1.0f;
		PanelBorderMgr.Instance.UpdateLoadingMessage(message, fProgressValue);

		if (newObject != null)
		{
			if (item.bCaching)
				SetAniObject(item.aniObjectType, item.iTypeIndex, item.iSN, newObject, true);

			if(item.targetObject != null && item.targetFunc != null)
				item.targetObject.SendMessage(item.targetFunc, SendMessageOptions.DontRequireReceiver);		
		}

		_bLoading = false;
	}

}
