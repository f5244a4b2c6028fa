/*
 * Keeps one persistent object that pools NGUI list and icon objects by type, so screens reuse them
 * instead of loading new ones each time. Each pooled type has a file path, a queue, an empty root
 * transform and a template slot, all indexed by the type's integer value. GetPrefab hands out a
 * queued object, or on an empty queue clones a template loaded once from the type's path;
 * SetPrefab parks an object back under its type root at zero scale and queues it. The static
 * Exists flag gates every static entry point: it turns true when the instance is built and false
 * when the component is disabled, destroyed or the app quits. ClearMemoryPool destroys all parked
 * objects and templates but keeps the queues and roots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// (UI) Prefab 재사용 풀링 클래스
/// </summary>
public class P3PrefabMemoryPoolMgr : MonoBehaviour
{
	/// <summary>
	/// 관리할 Prefab 타입들
	/// </summary>
	public enum ePrefabType
	{
		/// <summary>
		/// _None and _End are sentinels: slot 0 holds no pool and _End is the array length, so both
		/// are rejected by the get and set paths.
		/// </summary>
		_None = 0,

		HeroCard,						// ui/prefHeroCard01
		HeroListObj,					// ui/prefMainHeroListObj
		HeroIcon,						// ui/prefHeroIcon
		HeroListObjForItemTransfer,		// ui/prefHeroListObjForItemTransfer
		HeroListObjForSkillLearn,		// ui/prefHeroListObjForSkillLearn
		ItemListObj,					// ui/prefItemListObj
		ItemIcon,						// ui/prefItemIcon
		LetterListObj,					// ui/prefLetterListObj
		QuestListObj,					// ui/prefQuestListObj
		AssistListObj,					// ui/prefAssistListObj
		FriendListObj,					// ui/prefFriendListObj
		FriendAddObj,					// ui/prefFriendAddObj
		BattleRewardListObj,			// ui/prefBattleRewardListObj
		WaveRewardListObj,				// ui/prefWaveRewardListObj
		GiantBossRewardListObj,			// ui/prefGiantBossRewardListObj
		KakaoFriendInviteListObj,		// ui/prefKakaoFriendInviteObj
		EventItemListObj,				// ui/prefEventAttendanceItemListObj
		KakaoGameFriendListObj,			// ui/prefKakaoGameFriendListObj
		EventDungeonRewardListObj,		// ui/prefEventDungeonRewardListObj

		_End
	}
	
	private static P3PrefabMemoryPoolMgr instance;
	/// <summary>
	/// Read by every static entry point; while false they do nothing, and GetPrefab returns null
	/// without touching the instance.
	/// </summary>
	public static bool Exists = false;
	
	public static P3PrefabMemoryPoolMgr Instance
	{
		get
		{
			// Unity's overloaded null check also treats a destroyed component as null, so a
			// destroyed pool would be rebuilt here on the next access.
			if (instance == null) 
			{
				GameObject go = new GameObject();
				go.name = "_P3PrefabMemoryPoolMgr";
				
				// AddComponent runs Awake at once on this active object, so the queues and roots
				// exist before Exists turns true.
				instance = go.AddComponent<P3PrefabMemoryPoolMgr>();
				Exists = true;
				
				UIPanel uiPanel = go.AddComponent<UIPanel>();
				// A transparent NGUI panel, so widgets parked under this object have a panel to
				// belong to but are not visible.
				uiPanel.alpha = 0f;
				
				go.layer = 21;
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	static P3PrefabMemoryPoolMgr() 
	{
		// Touching any static member first runs this constructor, which builds the instance
		// through the getter; Init itself does nothing.
		Instance.Init();
	}
	
	private P3PrefabMemoryPoolMgr() 
	{}

	#region Prefab 로딩 및 관리 세팅
	/// <summary>
	/// Indexed by the enum's integer value, so entry order must match the enum; the empty first
	/// entry fills the _None slot.
	/// </summary>
	string[] _aPrefabFilePath = new string[] 
	{ 
		string.Empty,
		"ui/prefHeroCard01",				// HeroCard
		"ui/prefMainHeroListObj",			// HeroListObj
		"ui/prefHeroIcon",					// HeroIcon
		"ui/prefHeroListObjForItemTransfer",	// HeroListObjForItemTransfer
		"ui/prefHeroListObjForSkillLearn",	// HeroListObjForSkillLearn
		"ui/prefItemListObj",				// ItemListObj
		"ui/prefItemIcon",					// ItemIcon
		"ui/prefLetterListObj",				// LetterListObj
		"ui/prefQuestListObj",				// QuestListObj
		"ui/prefAssistListObj",				// AssistListObj
		"ui/prefFriendListObj",				// FriendListObj
		"ui/prefFriendAddObj",				// FriendAddObj
		"ui/prefBattleRewardListObj",		// BattleRewardListObj
		"ui/prefWaveRewardListObj",			// WaveRewardListObj
		"ui/prefGiantBossRewardListObj",	// GiantBossRewardListObj
		"ui/prefKakaoFriendInviteObj",		// KakaoFriendInviteListObj
		"ui/prefEventAttendanceItemListObj",	// EventItemListObj
		"ui/prefKakaoGameFriendListObj",	// KakaoGameFriendListObj
		"ui/prefEventDungeonRewardListObj",	// EventDungeonRewardListObj
	};

	/// <summary>
	/// Slot 0 (_None) stays null; Awake fills slots 1 to 19 with empty queues.
	/// </summary>
	Queue<GameObject>[] _aQueues = new Queue<GameObject>[(int)ePrefabType._End];
	Transform[] _aTransformPrefabRoot = new Transform[(int)ePrefabType._End];
	/// <summary>
	/// One template per type, loaded from its path on first demand and only cloned, never handed
	/// out itself.
	/// </summary>
	GameObject[] _aPrefabBackup = new GameObject[(int)ePrefabType._End];
	#endregion

	// 게임 중 메모리 모자랄 때 부르는 함수
	public void MemoryWarnning()
	{
		ClearMemoryPool();
	}

	public void Init()
	{}
	
	/// <summary>
	/// 풀링 메모리 전체를 지운다.
	/// </summary>
	public void ClearMemoryPool()
	{
		// (1) Queue 객체에 들어간 객체들 삭제
		foreach (Queue<GameObject> queue in _aQueues)
		{
			// Slot 0 is never given a queue, so it is skipped.
			if (queue == null)
				continue;
			
			while (queue.Count > 0)
			{
				GameObject go = (GameObject)queue.Dequeue();
				// Only parked objects are in the queues; objects already handed out to screens are
				// not destroyed here.
				Object.DestroyImmediate(go);
				go = null;
			}
		}

		// (2) BackUp 프리팹 객체들 삭제
		for (int i=0; i<_aPrefabBackup.Length; i++) 
		{
			if (_aPrefabBackup[i] == null)
				continue;
			
			Object.DestroyImmediate(_aPrefabBackup[i]);
			// Cleared so the next GetPrefab for this type loads the template again from its path.
			_aPrefabBackup[i] = null;
		}
	}

	void Awake() 
	{
		for (int i=(int)ePrefabType._None + 1; i<(int)ePrefabType._End; i++) 
		{
			if (_aQueues[i] == null) 
			{
				_aQueues[i] = new Queue<GameObject>();
			}

			// Root names sort by index, e.g. slot 1 gives "01 HeroCard Root".
			GameObject go = new GameObject(string.Format("{0:D02} {1} Root", i, ((ePrefabType)i)));
			_aTransformPrefabRoot[i] = go.transform;
			_aTransformPrefabRoot[i].parent = this.transform;
		}

		this.transform.localPosition = new Vector3(-2048f, -2048f, 0);
	}

	void OnDisable() 
	{
		// Any of these three events switches the static entry points off.
		Exists = false;
	}
	
	void OnDestroy() 
	{
		Exists = false;
	}

	void OnApplicationQuit()
	{
		Exists = false;	
	}
	
	/// <summary>
	/// 메모리 풀링에 Prefab 등록
	/// </summary>
	public static void SetPrefab(GameObject go)
	{
		if (!Exists)
			return;

		// The first matching component decides the type, so the order of these checks matters for
		// an object carrying more than one; an object with none of them is left where it is, and
		// ItemIcon is reached only through the typed overload.
		if (go.GetComponent<UIHeroCard01Mgr>() != null) 
		{
			SetPrefab(ePrefabType.HeroCard, go);
		}
		else if (go.GetComponent<UIMainHeroListObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.HeroListObj, go);
		}
		else if (go.GetComponent<UIHeroIconMgr>() != null) 
		{
			SetPrefab(ePrefabType.HeroIcon, go);
		}
		else if (go.GetComponent<UIHeroListObjForItemTransferMgr>() != null) 
		{
			SetPrefab(ePrefabType.HeroListObjForItemTransfer, go);
		}
		else if (go.GetComponent<UIHeroListObjForSkillLearnMgr>() != null) 
		{
			SetPrefab(ePrefabType.HeroListObjForSkillLearn, go);
		}
		else if (go.GetComponent<UIItemListObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.ItemListObj, go);
		}
		else if (go.GetComponent<UILetterListObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.LetterListObj, go);
		}
		else if (go.GetComponent<UIQuestListObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.QuestListObj, go);
		}
		else if (go.GetComponent<UIAssistListObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.AssistListObj, go);
		}
		else if (go.GetComponent<UIFriendListObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.FriendListObj, go);
		}
		else if (go.GetComponent<UIFriendAddObjMgr>() != null) 
		{
			SetPrefab(ePrefabType.FriendAddObj, go);
		}
		else if (go.GetComponent<UIBattleRewardListObjMgr>() != null)
		{
			SetPrefab(ePrefabType.BattleRewardListObj, go);
		}
		else if (go.GetComponent<UIWantedMonListObjMgr>() != null)		// 특별토벌전의 유명보상 확율 높은것
		{
			// WaveRewardListObj is chosen by a UIWantedMonListObjMgr component, not by a component
			// named after the type.
			SetPrefab(ePrefabType.WaveRewardListObj, go);
		}
		else if (go.GetComponent<UIGiantBossRewardListObjMgr>() != null)
		{
			SetPrefab(ePrefabType.GiantBossRewardListObj, go);
		}
		else if (go.GetComponent<UIKakaoFriendInviteObjMgr>() != null)
		{
			SetPrefab(ePrefabType.KakaoFriendInviteListObj, go);
		}
		else if (go.GetComponent<UIEventItemListObjMgr>() != null)
		{
			SetPrefab(ePrefabType.EventItemListObj, go);
		}
		else if (go.GetComponent<UIKakaoGameFriendListObjMgr>() != null)
		{
			SetPrefab(ePrefabType.KakaoGameFriendListObj, go);
		}
		else if (go.GetComponent<UIEventDungeonRewardListObjMgr>() != null)
		{
			SetPrefab(ePrefabType.EventDungeonRewardListObj, go);
		}
	}
	
	/// <summary>
	/// 메모리 풀링에 Prefab 등록
	/// </summary>
	public static void SetPrefab(ePrefabType prefabType, GameObject go) 
	{
		if (!Exists)
			return;

		Instance.SetPrefab_Func(prefabType, go);
	}
	
	void SetPrefab_Func(ePrefabType prefabType, GameObject go) 
	{
		if (!Exists)
			return;

		// The sentinels have no queue or root, so they are ignored rather than indexed.
		if (prefabType == ePrefabType._None || prefabType == ePrefabType._End)
			return;

		if (go == null)
			return;

		int _index = (int)prefabType;
		go.transform.parent = _aTransformPrefabRoot[_index];			// NGUI 에서 잠시 Pool Object 들을 비활성화 시키기 위해 이런 방식으로 처리
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.Euler(0, 0, 0);
		// Zero scale hides the parked object while it stays active; GetPrefab restores scale one.
		go.transform.localScale = Vector3.zero;

		// Lets NGUI widgets on the object re-find their panel after the parent change.
		NGUITools.MarkParentAsChanged(go);

		_aQueues[_index].Enqueue(go);			// Pool 에 객체들 집어넣기
	}

	
	#region Prefab 가져오기
	/// <summary>
	/// 풀링된 타입의 게임 오브젝트를 가져옴
	/// </summary>
	public static GameObject GetPrefab(ePrefabType prefabType, Transform parent)
	{
		if (!Exists)
			return null;

		return Instance.GetPrefab_Func(prefabType, parent);
	}
	
	GameObject GetPrefab_Func(ePrefabType prefabType, Transform parent)
	{
		if (!Exists)
			return null;

		if (prefabType == ePrefabType._None || prefabType == ePrefabType._End)
			return null;
		
		int _index = (int)prefabType;
		
		GameObject go = null;
		
		// (1) 원하는 Queue 가 비어 있으면 최초로 생성하는 것
		if (_aQueues[_index].Count == 0) 
		{
			// (2) 원형 오브젝트는 첫번째에 생성해놓는다.
			if (_aPrefabBackup[_index] == null)
			{
				// The first miss for a type loads the template under that type's root; later
				// misses reuse it.
				_aPrefabBackup[_index] = Util.AddPrefabsObject(_aPrefabFilePath[_index], _aTransformPrefabRoot[_index]);
			}
			
			// (3) Queue 가 비어 있으면 생성해놓은 원형 오브젝트를 복사하여 생성
			go = Instantiate(_aPrefabBackup[_index]) as GameObject;
		}
		// (4) 이미 Queue 에 객체가 있으면 꺼냄
		else 
		{
			// Reused objects come back at zero scale from SetPrefab; the lines below reset that.
			go = _aQueues[_index].Dequeue();
		}

		// Both branches end here: the object is attached under the caller's parent with identity
		// local transform and scale one.
		go.transform.parent = parent;			// 원하는 객체에 붙임
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.Euler(0, 0, 0);
		go.transform.localScale = Vector3.one;

		// A clone of an inactive template, or an object deactivated while parked, is switched on
		// before use.
		if (!go.activeSelf)
		{
			go.SetActive(true);
		}

		NGUITools.MarkParentAsChanged(go);

		return go;
	}	
	#endregion	
}
