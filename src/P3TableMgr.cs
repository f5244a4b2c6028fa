/*
 * Loads numbered game data tables into per-type dictionaries keyed by row index and answers
 * lookups over them. For each type in the load order list, LoadTableFromFile reads JSON from the
 * data-table bundle, a persistent file or a Resources asset, parses it into that type's row array,
 * stores the rows through ObjectArrayToDic, and may overlay language-specific text.
 * InitTablesFromBundle starts bundle loading, and BundleLoadCompleted then runs a coroutine that
 * loads one table per frame before messaging the caller. The server walk compares the versions
 * taken from each table's row 1 with the server's versions, and server-sent table data replaces a
 * table and is saved to disk.
 */
using System;
using System.IO;
using System.Collections.Generic;

using Assets.Handlers;

using UnityEngine;

using ExitGames.Client.Photon;

using Newtonsoft.Json;

/// <summary>
/// Singleton MonoBehaviour. Every per-type array here has 50 slots indexed by (int)eTableType, so
/// each table type used must have a value below 50.
/// </summary>
public class P3TableMgr : MonoBehaviour
{

	
	/// <summary>
	/// 클래스 / Thread
	/// </summary>
	static P3TableMgr instance = null;

	/// <summary>
	/// One dictionary per table type, with the row index as key and the row object (a P3TIBase
	/// subclass) as value. A slot stays null until its table is loaded, and CheckTableLoad logs
	/// when it is read while null.
	/// </summary>
	Dictionary<int,object>[] m_dicTables = new Dictionary<int, object>[50];
	
	/// <summary>
	/// 데이터 로드 flag / Load Finish
	/// </summary>
	private bool _isLoadStart = false;
	/// <summary>
	/// Set true only after a load pass in which no table failed; isLoadSucc also requires the
	/// thread counter and error counter to be zero.
	/// </summary>
	private bool _isLoadSucc = false;

	/// <summary>
	/// 테이블 버젼 Flag
	/// </summary>
	private bool _isCheckTableVersionFromServer = false;

	/// <summary>
	/// 내부 property
	/// </summary>
	public bool isLoadSucc { get { return _isLoadSucc && _iLeftLoadCount == 0 && _iLoadErrorCount == 0 ? true : false; } }

	/// <summary>
	/// Version per table type, copied from the row whose index is 1 in ObjectArrayToDic and set to
	/// -1 when the source file cannot be opened; RecvTableDataFromServer_Next compares it with
	/// m_aTableVersionsFromServer.
	/// </summary>
	int[] m_aTableVersions = new int[50];
	/// <summary>
	/// 서버에서 받아온 테이블 버젼
	/// </summary>
	int[] m_aTableVersionsFromServer = new int[50];

	/// <summary>
	/// 스레드에서 사용되는 정보들
	/// </summary>
	private int _iLeftLoadCount = 0;
	/// <summary>
	/// _iLeftLoadCount above is lowered atomically by each Thread_LoadDataTable run, and
	/// Co_InitTablesFromFile waits until it is no longer positive.
	/// </summary>
	private int _iLoadErrorCount = 0;
	/// <summary>
	/// Thread and stream slots per table type. Thread_LoadDataTable reads _aStream and
	/// Thread_LoadDataTable_LS reads _aStreamLS, so the streams must be filled before those run;
	/// DisposeAllStreamAndTA aborts live threads and empties every slot.
	/// </summary>
	private System.Threading.Thread[] _aThread = new System.Threading.Thread[50];
	private System.IO.Stream[] _aStream = new System.IO.Stream[50];
	private System.IO.Stream[] _aStreamLS = new System.IO.Stream[50];
	/// <summary>
	/// TextAssets whose bytes back the matching stream slot while a table is parsed;
	/// LoadTableFromFile unloads them and nulls the slot afterwards.
	/// </summary>
	private TextAsset[] _aTextAsset = new TextAsset[50];
	private TextAsset[] _aTextAssetLS = new TextAsset[50];

	/// <summary>
	/// 서버 통신 전용 / Networking
	/// </summary>
	P3NetworkMgr m_NetworkMgr = null;

	/// <summary>
	/// 로드 순서
	/// </summary>
	static int[] m_aTableNeedLS = new int[]{ 8, 9, 11, 12, 13, 15, 21, 24, 29, 30, 38, 40, 41, 42 };
	/// <summary>
	/// Table types in load order (37 entries), used by both file loaders and by the server version
	/// walk. Every entry of m_aTableNeedLS above also appears here, so each language-specific table
	/// gets its overlay during loading.
	/// </summary>
	int[] m_aTableLoadOrderList = new int[]
	{ 
		1, 2, 8, 9, 10, 11, 12, 13, 14, 15, 17, 19, 20, 21, 24, 25, 26, 28, 29,
		30, 31, 32, 33, 34, 35, 36, 37, 38, 39, 40, 41, 42, 44, 45, 47, 48, 49
	};
	/// <summary>
	/// Holds the caller's callback between InitTablesFromBundle and BundleLoadCompleted, because
	/// the bundle callback arrives with no arguments.
	/// </summary>
	string tempTargetFunc = string.Empty; // InitTableFromBundle 전용
	GameObject tempTargetObject = null; // InitTableFromBundle 전용

	/// <summary>
	/// 서버로 부터 데이터 테이블 받은 후 호출되는 버젼 체크 함수
	/// </summary>
	string m_recvCompleteTargetFunc = string.Empty;
	GameObject m_recvCompleteTargetObject = null;
	/// <summary>
	/// Cursor into m_aTableLoadOrderList for the server walk. RecvTableDataFromServer_Start sets it
	/// to -1 so the first Next call moves it to 0, and NProc_BaseTable checks each response type
	/// against the entry at the cursor.
	/// </summary>
	int m_iCurrTableLoadOrderListIndex = 0;


	/// <summary>
	/// Created lazily on first access as a GameObject named "_P3TableMgr" carrying this component,
	/// marked DontDestroyOnLoad so the loaded tables outlive scene changes.
	/// </summary>
	public static P3TableMgr Instance
	{
		get 
		{ 
			if (instance == null)
			{
				GameObject tempGO = new GameObject();

				tempGO.name = "_P3TableMgr";
				instance = tempGO.AddComponent<P3TableMgr>();
				DontDestroyOnLoad(tempGO);
			}
			
			return instance; 
		}
	}
	P3TableMgr()
	{

	}

	~P3TableMgr() 
	{
	}

	/// <summary>
	/// 테이블 데이터가 Language Specific 인지 확인하는 함수
	/// </summary>
	public static bool IsTableNeedLSData(eTableType tableType)
	{
		// Linear scan of the 14 language-specific types: for example, type 21 returns true and
		// type 10 returns false.
		int index = (int)tableType;
		for (int i = 0; i < m_aTableNeedLS.Length; ++i)
		{
			if (m_aTableNeedLS[i] == index)
				return true;
		}
		return false;
	}
	/// <summary>
	/// 테이블 파일 불러오기
	/// </summary>
	public static string GetDataTableFilePathForOriginalJson(int iTableType)
	{
		return Application.dataPath + "/!Datatable/" + iTableType + ".json";
	}

	public static string GetDataTableDirectoryPathInPersistent()
	{
		return Application.persistentDataPath + "/DataTable";
	}
	public static string GetDataTableFilePathInPersistentForBin(int iTableType)
	{
		return Application.persistentDataPath + "/Datatable/" + iTableType + ".bytes";
	}
	public static string GetDataTableFilePathInResourceForBin(int iTableType)
	{
		return Application.dataPath + "/Resources_Bundle_Backup/Datatable/" + iTableType + ".bytes";
	}
	/// <summary>
	/// Resources.Load path without an extension, relative to a Resources folder; for example, table
	/// 8 gives "DataTable/8".
	/// </summary>
	public static string GetDataTableFilePathForResourceLoad(int iTableType)
	{
		return string.Format("DataTable/{0}", iTableType);
	}

	/******
	* 모든 Table로드 / 테이블 버젼 체크 부터 시작
	******/
	/// <summary>
	/// 테이블 초기화
	/// </summary>
	public void Init()
	{
	}
	/// <summary>
	/// File에서 Table로드
	/// </summary>
	public bool InitTablesFromFile()
	{
		// Only Co_InitTablesFromFile sets _isLoadStart, so this synchronous path can run
		// repeatedly until a coroutine load has started, and it returns true from then on.
		if (_isLoadStart == true)
			return true;

		bool bResult = true;
		int var_start = System.Environment.TickCount;
		// Loads every listed table in a single frame. A failed table marks the result false, but
		// the loop goes on with the next table.
		for (int i = 0; i < m_aTableLoadOrderList.Length; ++i)
		{
			int iTableIndex = m_aTableLoadOrderList[i];
			// A fresh dictionary here makes LoadTableFromFile take its Clear branch instead of
			// allocating again.
			m_dicTables[iTableIndex] = new Dictionary<int,object>();


				try
				{
					if (LoadTableFromFile((eTableType)iTableIndex) == false)
					{
						Debug.LogError(string.Format("@@@ LoadTableFromFile fail. A ({0}){1}", iTableIndex, (eTableType)iTableIndex));
						bResult = false;
						_isLoadSucc = false;
						continue;
					}
				}
				catch (Exception e)
				{
					// Exceptions from any source or parser (for example File.OpenRead or a JSON
					// shape mismatch) land here and count as a failed table.
					Debug.LogError(e.ToString());
					bResult = false;
					_isLoadSucc = false;
				}
	
		}

		// Dependent setup runs only when every table in the list loaded; a partial load leaves
		// P3Constant and the summon lists uninitialised.
		if (bResult == true) // 무사히 로딩 성공
		{
			_isLoadSucc = true;
			P3Constant.Init();
			P3GameMgr.Instance.InitSummonLists();
		}

		// TickCount is in milliseconds, so the log shows the whole pass's duration in ms.
		int var_end = System.Environment.TickCount - var_start;
		Debug.Log("### TIME : " + var_end);

		return bResult;
	}
	/// <summary>
	/// Bundle Load후 Table로드
	/// </summary>
	public void InitTablesFromBundle(GameObject targetObject = null, string targetFunc = null)
	{
		// Once a load has started, the caller gets its callback at once, whatever state that load
		// has reached.
		if (_isLoadStart == true)
		{
			if (targetObject != null && targetFunc != null)
				targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);
			return;
		}

		tempTargetObject = targetObject;
		tempTargetFunc = targetFunc;

		// Hands this object and the method name to the bundle manager so it can call
		// BundleLoadCompleted when the bundle is ready; the saved target is used then.
		P3BundleMgr.Instance.Init(gameObject, "BundleLoadCompleted");
	}
	void BundleLoadCompleted()
	{
		StartCoroutine(Co_InitTablesFromFile(tempTargetObject, tempTargetFunc));
	}
	System.Collections.IEnumerator Co_InitTablesFromFile(GameObject targetObject, string targetFunc)
	{
		bool bResult = true;
		if (_isLoadStart == false)
		{
			// Set before the first yield, so a second coroutine started during loading skips the
			// load and only sends its callback.
			_isLoadStart = true;
			// Yields once so the current frame, with its loading UI, finishes before the first
			// table is parsed.
			yield return new WaitForEndOfFrame();

			int var_start = System.Environment.TickCount;
			for (int iIndex = 0; iIndex < m_aTableLoadOrderList.Length; ++iIndex)
			{
				int iTableIndex = m_aTableLoadOrderList[iIndex];
				m_dicTables[iTableIndex] = new Dictionary<int, object>();

					try
					{
						if (LoadTableFromFile((eTableType)iTableIndex) == false)
						{
							Debug.LogError(string.Format("@@@ LoadTableFromFile fail. A ({0}){1}", iTableIndex, (eTableType)iTableIndex));
							bResult = false;
							_isLoadSucc = false;
							continue;
						}
					}
					catch (Exception e)
					{
						Debug.LogError(e.ToString());
						bResult = false;
						_isLoadSucc = false;
					}

				// 로딩 Progress 처리
				float fPercentage = (float)iIndex / (float)(m_aTableLoadOrderList.Length - 1);
				// Progress runs from 0 to 1 over indices 0..36 of the 37-entry list: for example,
				// iIndex 18 gives 18/36 = 0.5 and the text "18/36".
				string strUpdateMessage = string.Format(Util.NSL("데이터 읽는 중... {0}/{1}", ""), iIndex, m_aTableLoadOrderList.Length - 1);
				PanelBorderMgr.Instance.UpdateLoadingMessage(strUpdateMessage, fPercentage);
				// One table per frame keeps the loading screen updating between tables.
				yield return new WaitForEndOfFrame();
			}

			int var_end = System.Environment.TickCount - var_start;
			Debug.Log("### TIME : " + var_end);

			if (bResult == true) // 무사히 로딩 성공
			{
				_isLoadSucc = true;
				P3Constant.Init();
				P3GameMgr.Instance.InitSummonLists();
			}
		}
		// The callback fires whether or not loading succeeded, so the receiver must check
		// isLoadSucc.
		if (targetObject != null && targetFunc != null)
			targetObject.SendMessage(targetFunc, SendMessageOptions.DontRequireReceiver);
		

		if (bResult)
		{
			// After the callback, the coroutine stays alive while any threaded table load is still
			// counted in _iLeftLoadCount.
			while (_iLeftLoadCount > 0)
			{
				yield return new WaitForEndOfFrame();
			}
		}
	}

	/// <summary>
	/// Table File을 읽는 함수
	/// </summary>
	bool LoadTableFromFile(eTableType tableType)
	{
		// DateTime ticks are 100-nanosecond units, used only for the duration in the success log.
		long lStartTicks = System.DateTime.Now.Ticks;

		// 로드할 파일경로
		string strFilePathInPersistent = GetDataTableFilePathInPersistentForBin((int)tableType);
		// Source priority is the data-table bundle, then a .bytes file in persistent storage, then
		// a Resources asset. Whichever is found fills _aStream for this type.
		string strFilePathForResource = GetDataTableFilePathForResourceLoad((int)tableType);
		string strFilePathLog = string.Empty;

		// 로드할 파일 Stream 선언
		if (P3BundleMgr.Instance.m_DataTableBundle)
		{
			// Inside the bundle the asset name is the bare type number, such as "8" for table 8.
			string strFilePath = string.Format("{0}", (int)tableType);
			_aTextAsset[(int)tableType] = P3BundleMgr.Instance.m_DataTableBundle.Load(strFilePath, typeof(TextAsset)) as TextAsset;
			if (_aTextAsset[(int)tableType] == null)
			{
				Debug.LogError("@@@ LoadTableFromFile fail. file open fail. (" + strFilePath + ")");
				return false;
			}
			_aStream[(int)tableType] = new System.IO.MemoryStream(_aTextAsset[(int)tableType].bytes);
		}
		else if (File.Exists(strFilePathInPersistent))
		{
			strFilePathLog = strFilePathInPersistent;
			// File.OpenRead throws when the file cannot be opened, and that exception reaches the
			// catch in the init loops.
			_aStream[(int)tableType] = File.OpenRead(strFilePathInPersistent);
			if (_aStream[(int)tableType] == null)
			{
				Debug.LogError("@@@ LoadTableFromFile fail. file open fail. (" + strFilePathInPersistent + ")");
				// -1 makes the later server version comparison for this table fail.
				m_aTableVersions[(int)tableType] = -1;
				return false;
			}
		}
		else
		{
			strFilePathLog = strFilePathForResource;
			_aTextAsset[(int)tableType] = Resources.Load(strFilePathForResource, typeof(TextAsset)) as TextAsset;
			if (_aTextAsset[(int)tableType] == null)
			{
				Debug.LogError("@@@ LoadTableFromFile fail. file open fail. (" + strFilePathForResource + ")");
				m_aTableVersions[(int)tableType] = -1;
				return false;
			}
			_aStream[(int)tableType] = new System.IO.MemoryStream(_aTextAsset[(int)tableType].bytes);
		}

		// ObjectArrayToDic writes into this dictionary, so it must exist. Clearing old rows keeps
		// a reload from hitting the duplicate-index failure.
		if (m_dicTables[(int)tableType] == null)
		{
			m_dicTables[(int)tableType] = new Dictionary<int, object>();
		}
		else
		{
			m_dicTables[(int)tableType].Clear();
		}

		string strJson;
		bool bResult = true;

		// Only the stream argument is given, so DatatableDeserialize reads the whole stream as
		// JSON text.
		bResult = LoadDataTable(tableType, _aStream[(int)tableType], null, null, false);
		if (_aStream[(int)tableType] != null)
		{
			// The stream and asset are released even when parsing failed, so the slots are empty
			// for the next load or for DisposeAllStreamAndTA.
			_aStream[(int)tableType].Close();
			_aStream[(int)tableType].Dispose();
			_aStream[(int)tableType] = null;
		}

		if (_aTextAsset[(int)tableType] != null)
		{
			// Unloading the TextAsset frees its bytes; the parsed row objects are separate from
			// it.
			Resources.UnloadAsset(_aTextAsset[(int)tableType]);
			_aTextAsset[(int)tableType] = null;
		}

		if (bResult == false)
		{
			Debug.LogError ("@@@ LoadTableFromFile fail. : " + tableType);
		}
		else
		{
			// The overlay runs only after the base rows parse, because it matches language rows to
			// base rows by index.
			if (P3TableMgr.IsTableNeedLSData (tableType)) 
			{
				bResult = LoadDataTable_LS (tableType);
			}
		}

		if (bResult == true)
		{
			// {0:D02} pads the type number to two digits, so table 8 logs as "08".
			Debug.Log(string.Format("Load DataTable{0:D02}.{1} Ver:{2} ( {3} : {4} ) {5}", (int)tableType, tableType, m_aTableVersions[(int)tableType], m_dicTables[(int)tableType].Count, strFilePathLog, System.DateTime.Now.Ticks - lStartTicks));
		}

		return bResult;
	}

	/// <summary>
	/// Input precedence is trJson, then a non-empty strJson, then streamBin. With none of them
	/// given the result is default(T), which is null for the array types used here. When bSaveBin
	/// is true, the result is also written to the persistent .bytes path for this table type.
	/// </summary>
	public static object DatatableDeserialize<T>(eTableType tableType, System.IO.Stream streamBin, string strJson, TextReader trJson, bool bSaveBin)
	{
		T obj = default(T);
		if (trJson != null)
		{
			obj = JsonConvert.DeserializeObject<T>(trJson.ReadToEnd());
		}
		else if (!string.IsNullOrEmpty(strJson))
		{
			obj = JsonConvert.DeserializeObject<T>(strJson);
		}
		else if (streamBin != null)
		{
			// The table files are JSON text here: .NET has no BinaryFormatter to read binary ones.
			obj = JsonConvert.DeserializeObject<T>(new StreamReader(streamBin).ReadToEnd());
		}
		
		if (bSaveBin == true)
			SaveObjectToBin(obj, GetDataTableFilePathInPersistentForBin((int)tableType));
		
		return obj;
	}

	/// <summary>
	/// 서버에서 받은 data나 파일에서 불러옴 : filepath, strJson, trJson 중 하나는 null이여야 한다.
	/// </summary>
	bool LoadDataTable(eTableType tableType, System.IO.Stream streamBin, string strJson, TextReader trJson, bool bSaveBin)
	{

		// A typed row array can be stored in object[] through array covariance. A type with no
		// case below leaves this null going into ObjectArrayToDic.
		object[] objArray = null;
		try
		{
			// Each case fixes the concrete row class that the JSON for that table is parsed into,
			// so a new table type needs a case here as well as an entry in the load order list.
			switch (tableType)
			{
			case eTableType.CharacterStat:
				objArray = (P3TICharacterStat[])DatatableDeserialize<P3TICharacterStat[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.CharacterPropensity:
				objArray = (P3TICharacterPropensity[])DatatableDeserialize<P3TICharacterPropensity[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Character:
				objArray = (P3TICharacter[])DatatableDeserialize<P3TICharacter[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Skill:
				objArray = (P3TISkill[])DatatableDeserialize<P3TISkill[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Level:
				objArray = (P3TILevel[])DatatableDeserialize<P3TILevel[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Monster:
				objArray = (P3TIMonster[])DatatableDeserialize<P3TIMonster[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Dungeon:
				objArray = (P3TIDungeon[])DatatableDeserialize<P3TIDungeon[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Item:
				objArray = (P3TIItem[])DatatableDeserialize<P3TIItem[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.ItemDrop:
				objArray = (P3TIItemDrop[])DatatableDeserialize<P3TIItemDrop[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Shop:
				objArray = (P3TIShop[])DatatableDeserialize<P3TIShop[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.UserLevel:
				objArray = (P3TIUserLevel[])DatatableDeserialize<P3TIUserLevel[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Constant:
				objArray = (P3TIConstant[])DatatableDeserialize<P3TIConstant[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Quest:
				objArray = (P3TIQuest[])DatatableDeserialize<P3TIQuest[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Achievement:
				objArray = (P3TIAchievement[])DatatableDeserialize<P3TIAchievement[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.DungeonSuperBoss:
				objArray = (P3TIDungeonSuperBoss[])DatatableDeserialize<P3TIDungeonSuperBoss[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.MapTile:
				objArray = (P3TIMapTile[])DatatableDeserialize<P3TIMapTile[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.CharacterEnchant:
				objArray = (P3TICharacterEnchant[])DatatableDeserialize<P3TICharacterEnchant[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Help:
				objArray = (P3TIHelp[])DatatableDeserialize<P3TIHelp[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.PVPLeague:
				objArray = (P3TIPVPLeague[])DatatableDeserialize<P3TIPVPLeague[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.ItemEnchant:
				objArray = (P3TIItemEnchant[])DatatableDeserialize<P3TIItemEnchant[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.ItemEnchantUpStat:
				objArray = (P3TIItemEnchantUpStat[])DatatableDeserialize<P3TIItemEnchantUpStat[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.EtherConvert:
				objArray = (P3TIEtherConvert[])DatatableDeserialize<P3TIEtherConvert[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.SkillEnchant:
				objArray = (P3TISkillEnchant[])DatatableDeserialize<P3TISkillEnchant[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.CharacterAwaken:
				objArray = (P3TICharacterAwaken[])DatatableDeserialize<P3TICharacterAwaken[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.SkillLearnEffect:
				objArray = (P3TISkillLearnEffect[])DatatableDeserialize<P3TISkillLearnEffect[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.CharacterEvolution:
				objArray = (P3TICharacterEvolution[])DatatableDeserialize<P3TICharacterEvolution[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.SkillLearn:
				objArray = (P3TISkillLearn[])DatatableDeserialize<P3TISkillLearn[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.SkillLearnMsg:
				objArray = (P3TISkillLearnMsg[])DatatableDeserialize<P3TISkillLearnMsg[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.LanguageBan:
				objArray = (P3TILanguageBan[])DatatableDeserialize<P3TILanguageBan[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.Attendance:
				objArray = (P3TIAttendance[])DatatableDeserialize<P3TIAttendance[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.UserSkill:
				objArray = (P3TIUserSkill[])DatatableDeserialize<P3TIUserSkill[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.BattleTip:
				objArray = (P3TIBattleTip[])DatatableDeserialize<P3TIBattleTip[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.ShopGroup:
				objArray = (P3TIShopGroup[])DatatableDeserialize<P3TIShopGroup[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.GiantBossReward:
				objArray = (P3TIGiantBossReward[])DatatableDeserialize<P3TIGiantBossReward[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.DevilCastleLevel:
				objArray = (P3TIDevilCastleLevel[])DatatableDeserialize<P3TIDevilCastleLevel[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.DevelCastleGuard:
				objArray = (P3TIDevilCastleGuard[])DatatableDeserialize<P3TIDevilCastleGuard[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			case eTableType.KakaoInviteReward:
				objArray = (P3TIKakaoInviteReward[])DatatableDeserialize<P3TIKakaoInviteReward[]>(tableType, streamBin, strJson, trJson, bSaveBin);
				break;
			default:
				break;
			}
		}
		catch (JsonReaderException e)
		{
			// Only JsonReaderException (malformed JSON) is turned into false here. Other
			// exceptions, such as Newtonsoft's JsonSerializationException for a shape mismatch,
			// propagate to the caller's catch.
			Debug.LogError(e.ToString());
			return false;
		}

		// ### aTIBase 를 Dictionary 에 등록 ###
		return ObjectArrayToDic(tableType, objArray);
	}

	/// <summary>
	/// 테이블 데이터 변경점 데이터 읽어서 반영
	/// </summary>
	bool LoadDataTable_LS(eTableType tableType)
	{
		// Tables read without a bundle keep the text already in their base rows, and that counts
		// as success.
		if (P3BundleMgr.Instance.m_DataTableBundle == null)
			return true;	// 번들 없이 읽은 테이블은 자체 문자열 사용

		if(m_dicTables[(int)tableType] == null)
			return false;

		if (IsTableNeedLSData (tableType) == false)
			return true;

		// Bundle Load & truncation
		string strFilePath = string.Format("{0}_{1}", (int)tableType, SystemSettingMgr.language);
		var _aTextAssetTmp = P3BundleMgr.Instance.m_DataTableBundle.Load(strFilePath, typeof(TextAsset)) as TextAsset;
		
		// Bundle 파일이 정상적으로 열렸는지 체크
		if (_aTextAssetTmp == null)
		{
			Debug.LogError ("@@@ LoadDataTable_LS fail. file open fail. (" + strFilePath + ")");
			return false;
		}
		// The using block disposes the temporary memory stream even when parsing throws.
		using (System.IO.Stream streamTmp = new System.IO.MemoryStream(_aTextAssetTmp.bytes))
		{
			// Deserialize LanguageSpecific Table From Stream
			P3TILSBase[] allPtLS = (P3TILSBase[])DatatableDeserialize<P3TILSBase[]>(tableType, streamTmp, null, null, false);
			// Get And Set TILSBase class
			for (int lsIdx = 0; lsIdx < allPtLS.Length; ++lsIdx)
			{
				// Language rows whose index has no base row are ignored; matched rows take their
				// text through GetFromLS.
				if (m_dicTables[(int)tableType].ContainsKey(allPtLS[lsIdx].index))
				{
					P3TIBase tiBase = (P3TIBase)m_dicTables[(int)tableType][allPtLS[lsIdx].index];
					// A null stored row stops the overlay with false, and rows already updated
					// before it keep their new text.
					if (tiBase == null)
					{
						Debug.LogError ("@@@ LoadDataTable_LS fail. tiBase is null. " + tableType + " : " + allPtLS[lsIdx].index);
						return false;
					}
					tiBase.GetFromLS (allPtLS [lsIdx]);
				}
			}
		}
		_aTextAssetTmp = null;
		
		Debug.Log(string.Format("Load DataTable LS{0:D02}.{1} {2}", (int)tableType, tableType, strFilePath));
		
		return true;
	}

	/// <summary>
	/// LS Thread
	/// </summary>
	bool Thread_LoadDataTable_LS(eTableType tableType)
	{
		// Same overlay as LoadDataTable_LS, but it reads a stream prepared earlier in _aStreamLS
		// and makes no bundle calls, since Unity asset APIs are not available off the main thread.
		if(m_dicTables[(int)tableType] == null)
			return false;
		
		if (IsTableNeedLSData (tableType) == false)
			return true;

		System.IO.Stream stream = _aStreamLS[(int)tableType];
		if (stream == null)
		{
			Debug.LogError("@@@ Thread_LoadDataTable_LS. streamLS is null. " + tableType);
			return false;
		}

		// Deserialize LanguageSpecific Table From Stream
		P3TILSBase[] allPtLS = (P3TILSBase[])DatatableDeserialize<P3TILSBase[]>(tableType, stream, null, null, false);
		// Get And Set TILSBase class
		for (int lsIdx = 0; lsIdx < allPtLS.Length; ++lsIdx)
		{
			if (m_dicTables[(int)tableType].ContainsKey(allPtLS[lsIdx].index))
			{
				P3TIBase tiBase = (P3TIBase)m_dicTables[(int)tableType][allPtLS[lsIdx].index];
				if (tiBase == null)
				{
					Debug.LogError ("@@@ LoadDataTable_LS fail. tiBase is null. " + tableType + " : " + allPtLS[lsIdx].index);
					return false;
				}
				tiBase.GetFromLS (allPtLS [lsIdx]);
			}
		}

		Debug.Log(string.Format("Load DataTable LS{0:D02}.{1}_{2}", (int)tableType, tableType, SystemSettingMgr.language));

		return true;
	}
		
	/// <summary>
	/// 모든 Table LS 다시 읽기
	/// </summary>
	public bool ReloadAllDataTable_LS()
	{
		// Without a bundle this returns false, unlike LoadDataTable_LS. It re-reads the overlays
		// for the current language and stops at the first failure, leaving the earlier tables
		// already updated.
		if (P3BundleMgr.Instance.m_DataTableBundle == null)
			return false;

		for (int i = 0; i < m_aTableNeedLS.Length; ++i) 
		{
			if (LoadDataTable_LS ((eTableType)m_aTableNeedLS [i]) == false) 
			{
				return false;
			}
		}

		return true;
	}
	
	bool ObjectArrayToDic(eTableType tableType, object[] aTableDatas)
	{
		/// index = 1 부터 Dictionary 에 입력
		int nDicIndex = 1;
		// Rows with index 0 are skipped. Load_Late runs on each kept row before it is stored, and
		// each row must be a P3TIBase.
		P3TIBase pBase = null;
		for (int i = 0; i < aTableDatas.Length; ++i)
		{
			pBase = (P3TIBase)aTableDatas[i];
			if(pBase.index == 0)
				continue;

			pBase.Load_Late();

			// A duplicate index fails the whole table, and the rows stored before it remain in the
			// dictionary.
			if(m_dicTables[(int)tableType].ContainsKey(pBase.index))
			{
				Debug.LogError("@@@ TBLLOAD fail. Init error. (" + tableType + ", " + i + ")");
				return false;
			}
			m_dicTables[(int)tableType][pBase.index] = pBase;

			// The table version comes only from the row with index 1; a table without such a row
			// keeps its previous version value.
			if (pBase.index == 1)
			{ 
				m_aTableVersions [(int)tableType] = pBase.version;
			}
			
			// Indices are expected to be 1, 2, 3 and so on; a gap only logs. For rows 1, 2, 4, 5
			// the log shows "3 != 4" and then "4 != 5", because the counter advances by one per
			// row. The lookup helpers loop over 1..Count, so with such a gap they never reach
			// index 5.
			if(nDicIndex != pBase.index)
			{
				Debug.LogError(string.Format("@@@ Table index inc error!!! {0} : {1} != {2}", tableType, nDicIndex, pBase.index));		
			}
			nDicIndex ++;
		}
		return true;
	}



	/// <summary>
	/// 
	/// Table 유틸
	/// 
	/// </summary>





	void OnDestroy()
	{
		// Threads and streams outlive scene changes, so they are released here when this object is
		// destroyed.
		DisposeAllStreamAndTA();
	}
	public void DisposeAllStreamAndTA()
	{
		// Live loader threads are aborted before the streams they read are closed in the next
		// loop.
		for (int i = 0; i < _aThread.Length; ++i)
		{
			if (_aThread[i] != null && _aThread[i].IsAlive)
			{
				_aThread[i].Abort();
			}
		}

		// All per-type arrays have 50 slots, so the thread array length bounds the stream and
		// asset arrays too.
		for (int i = 0; i < _aThread.Length; ++i)
		{
			if (_aStream[i] != null)
			{
				_aStream[i].Close();
				_aStream[i].Dispose();
				_aStream[i] = null;
			}

			if(_aTextAsset[i] != null)
			{
				Resources.UnloadAsset(_aTextAsset[i]);
				_aTextAsset[i] = null;
			}

			if (_aStreamLS[i] != null)
			{
				_aStreamLS[i].Close();
				_aStreamLS[i].Dispose();
				_aStreamLS[i] = null;
			}

			if(_aTextAssetLS[i] != null)
			{
				Resources.UnloadAsset(_aTextAssetLS[i]);
				_aTextAssetLS[i] = null;
			}

		}

	}
	
	/// <summary>
	/// Data 파일 불러오기
	/// </summary>
	public void Thread_LoadDataTable(object obj)
	{
		// The argument is the boxed int table type, which matches a ParameterizedThreadStart-style
		// entry point.
		int iTableType = (int)obj;
		eTableType tableType = (eTableType)iTableType;

		// This method does not open the stream, so the caller must fill _aStream for this type
		// before starting the thread.
		System.IO.Stream stream = _aStream[iTableType];

		Debug.Log(string.Format("{2:D02} Thread Load Start. DataTable{0:D02}.{1}", iTableType, tableType, _iLeftLoadCount));

		// Every exception is caught and logged so that the counter decrement below still runs.
		try
		{
			bool bResult = LoadDataTable(tableType, stream, null, null, false);
			if(bResult == false)
			{
				Debug.LogError ("@@@ Thread_LoadDataTable fail. : " + tableType);
			}
			else
			{
				if (P3TableMgr.IsTableNeedLSData (tableType)) 
				{
					bResult = Thread_LoadDataTable_LS (tableType);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogError(e.ToString());
		}

		// The decrement is atomic because the coroutine reads the counter from the main thread. It
		// happens on both success and failure, and the outcome is not recorded.
		System.Threading.Interlocked.Decrement(ref _iLeftLoadCount);

		Debug.Log(string.Format("{5:D02} Thread Load Finished. DataTable{0:D02}.{1} Ver:{2} ( {3} : {4} )", iTableType, tableType, m_aTableVersions[iTableType], m_dicTables[(int)tableType].Count, "?", _iLeftLoadCount));
	}

	/// <summary>
	/// 
	/// 
	/// 인터페이스 함수
	/// 
	/// 
	/// </summary>

	void CheckTableLoad(eTableType tableType)
	{
		// The check only logs; callers go on and treat a null table as empty.
		if (m_dicTables[(int)tableType] == null)
			Debug.LogError(string.Format("@@@ CheckTableLoad. fail. ({0}){1} is null", (int)tableType, tableType));
	}
	/// <summary>
	/// 해당 Table 개수 구함
	/// </summary>
	public int GetCount(eTableType tableType)
	{
		CheckTableLoad(tableType);

		if (m_dicTables[(int)tableType] != null)
			return m_dicTables[(int)tableType].Count;
		return 0;
	}
	/// <summary>
	/// tabletype에 해당하는 index(1, 123)의 데이터를 리턴한다.
	/// </summary>
	/// <returns>code-index table의 dictionary 에 값이 없으면 null 을 반환</returns>
	public object GetData(eTableType tableType, int iIndex, int iSubIndex = 0)
	{
		CheckTableLoad(tableType);

		// Returns null when the table slot is null or empty, or when the index has no row.
		if (m_dicTables.Length < (int)tableType || m_dicTables[(int)tableType] == null)
			return null;

		if (m_dicTables[(int)tableType].Count <= 0)
			return null;

		object result = null;
		m_dicTables[(int)tableType].TryGetValue(iIndex, out result);
		return result;
	}

	/// <summary>
	/// towertype에 해당하는 floor를 가진 p3tidungeon의 포인터를 리턴한다.
	/// </summary>
	public P3TIDungeon GetDungeonData(eTowerType towerType, int iFloor, int iWeek)
	{
		// SuperBoss towers read the DungeonSuperBoss table, and other towers read the Dungeon
		// table. Rows are scanned by index from 1 to Count and the first match is returned. Tower
		// type 1 matches on floor alone, and other tower types must also match the week. The cast
		// below requires the superboss rows to be P3TIDungeon instances.
		CheckTableLoad(eTableType.Dungeon);

		int iTowerType = (int)towerType;

		P3TIDungeon pTID = null;
		eTableType eTableTemp = eTableType.Dungeon;

		if (towerType == eTowerType.SuperBoss)
			eTableTemp = eTableType.DungeonSuperBoss;
		int iTotalCount = instance.GetCount(eTableTemp);
		for (int i = 1; i <= iTotalCount; ++i)
		{
			pTID = (P3TIDungeon)GetData(eTableTemp, i);
			if (pTID == null)
				continue;

			if (pTID.tower_type == iTowerType && pTID.floor == iFloor)
			{
				if (pTID.tower_type == 1)
				{
					return pTID;
				}
				else if (pTID.week == iWeek)
				{
					return pTID;
				}
			}
		}
		return null;
	}
	/// <summary>
	/// Returns -1 when no row matches. For example, tower 2 with week 3 floors 1..5 and week 4
	/// floors 1..7 gives 7 for iWeek 4. Tower type 1 ignores the week.
	/// </summary>
	public int GetMaxTowerFloor(eTowerType towerType, int iWeek)
	{
		CheckTableLoad(eTableType.Dungeon);
		
		int iTowerType = (int)towerType;
		
		P3TIDungeon pTID = null;
		eTableType eTableTemp = eTableType.Dungeon;
		
		if (towerType == eTowerType.SuperBoss)
			eTableTemp = eTableType.DungeonSuperBoss;
		
		int iMax = -1;
		int iTotalCount = instance.GetCount(eTableTemp);
		for (int i = 1; i <= iTotalCount; ++i)
		{
			pTID = (P3TIDungeon)GetData(eTableTemp, i);
			if (pTID == null)
				continue;
			
			if (pTID.tower_type == iTowerType)
			{
				if (pTID.tower_type == 1)
				{
					if (iMax < pTID.floor)
						iMax = pTID.floor;
					continue;
				}

				if (pTID.week != iWeek)
					continue;

				if (iMax < pTID.floor)
					iMax = pTID.floor;
			}
		}
		return iMax;
	}
	/// <summary>
	/// skill의 등급과 type에 해당하는 P3TISkillEnchant 포인터를 리턴한다.
	/// </summary>
	public P3TISkillEnchant GetSkillEnchantData(P3TISkill tiSkill)
	{
		if (tiSkill == null)
			return null;
		// The match uses the skill's grade and its first effect type (effect1_type).
		return GetSkillEnchantData(tiSkill.grade, tiSkill.effect1_type);
	}

	/// <summary>
	/// The first row, in index order, whose grade and effect_type both match wins; null if none
	/// does.
	/// </summary>
	private P3TISkillEnchant GetSkillEnchantData(int iSkillGrade, int iSkillEffectType)
	{
		P3TISkillEnchant pTISkillEnchant = null;
		
		int iTotalCount = instance.GetCount(eTableType.SkillEnchant);
		
		for (int i = 1; i <= iTotalCount; ++i)
		{
			pTISkillEnchant = (P3TISkillEnchant)instance.GetData(eTableType.SkillEnchant, i);
			if (pTISkillEnchant == null)
				continue;
			
			if (pTISkillEnchant.grade == iSkillGrade && pTISkillEnchant.effect_type == iSkillEffectType)
			{
				return pTISkillEnchant;
			}
		}
		
		return null;
	}
	/// <summary>
	/// skill의 등급과 type에 해당하는 P3TISkillLearn 포인터를 리턴한다.
	/// </summary>
	public P3TISkillLearn GetSkillLearnData(P3TISkill tiSkill)
	{
		if (tiSkill == null)
			return null;
		// Uses the same grade and effect1_type key as GetSkillEnchantData, but against the
		// SkillLearn table.
		return GetSkillLearnData(tiSkill.grade, tiSkill.effect1_type);
	}
	
	private P3TISkillLearn GetSkillLearnData(int iSkillGrade, int iSkillEffectType)
	{
		P3TISkillLearn pTISkillLearn = null;
		
		int iTotalCount = instance.GetCount(eTableType.SkillLearn);
		
		for (int i = 1; i <= iTotalCount; ++i)
		{
			pTISkillLearn = (P3TISkillLearn)instance.GetData(eTableType.SkillLearn, i);
			if (pTISkillLearn == null)
				continue;
			
			if (pTISkillLearn.grade == iSkillGrade && pTISkillLearn.effect_type == iSkillEffectType)
			{
				return pTISkillLearn;
			}
		}
		
		return null;
	}

	public P3TISkillLearnEffect GetSkillLearnEffect(int effect_type)
	{
		P3TISkillLearnEffect skillLearn = null;
		
		// Linear search for the first row with this effect_type, which returns null when nothing
		// matches.
		int iTotalCount = instance.GetCount(eTableType.SkillLearnEffect);
		
		for (int i = 1; i <= iTotalCount; ++i)
		{
			skillLearn = (P3TISkillLearnEffect)instance.GetData(eTableType.SkillLearnEffect, i);

			if (skillLearn == null)
				continue;


			if (skillLearn.effect_type == effect_type)
			{
				return skillLearn;
			}
		}
		
		return null;
	}

	public  string GetSkillLearnMsg(int effect_type)
	{
		P3TISkillLearnMsg skillLearn = null;
		
		// On a match the row's localized speech-bubble text from NSL_speech_bubble is returned,
		// not the row itself; null if nothing matches.
		int iTotalCount = instance.GetCount(eTableType.SkillLearnMsg);

		for (int i = 1; i <= iTotalCount; ++i)
		{
			skillLearn = (P3TISkillLearnMsg)instance.GetData(eTableType.SkillLearnMsg, i);
			
			if (skillLearn == null)
				continue;
			
			
			if (skillLearn.effect_type == effect_type)
			{
				return skillLearn.NSL_speech_bubble();
			}
		}
		
		return null;
	}

	public P3TICharacterEvolution GetTICharacterEvolution(int iGrade, bool isFixedEvo)
	{
		P3TICharacterEvolution pTIEvo = null;
		// is_fixed_evo is stored as an int, so the flag is mapped to 1 or 0 for the comparison.
		int iFixedEvo = isFixedEvo ? 1 : 0;
		
		int iTotalCount = GetCount(eTableType.CharacterEvolution);
		for(int i = 1; i <= iTotalCount; ++i)
		{
			pTIEvo = (P3TICharacterEvolution)instance.GetData(eTableType.CharacterEvolution, i);
			if (pTIEvo == null)
				continue;
			
			if(pTIEvo.grade == iGrade && pTIEvo.is_fixed_evo == iFixedEvo)
			{
				return pTIEvo;
			}
		}
		return null;
	}
	/// <summary>
	/// 리그 점수에 해당하는 P3TIPVPLeague의 포인터를 리턴한다.
	/// </summary>
	public P3TIPVPLeague GetP3TIPVPLeague(int iScore)
	{
		P3TIPVPLeague pTIPVPLeague = null;
		// Returns the first row, in index order, whose min_rs is at most the score, so rows are
		// expected in descending min_rs. With 3000, 2000, 1000, 0 a score of 2500 returns the
		// second row. When nothing matches, the last row examined is returned, and an empty table
		// gives null.
		int iTotalCount = Instance.GetCount(eTableType.PVPLeague);
		for(int i = 1; i <= iTotalCount; ++i)
		{
			pTIPVPLeague = (P3TIPVPLeague)Instance.GetData(eTableType.PVPLeague, i);
			if (iScore >= pTIPVPLeague.min_rs)
				return pTIPVPLeague;
		}
		return pTIPVPLeague;
	}
	/// <summary>
	/// sku에 해당하는 P3TIShop의 포인터를 리턴한다.
	/// </summary>
	public P3TIShop GetP3TIShopBySKU(string sku)
	{
		if (string.IsNullOrEmpty(sku))
			return null;

		P3TIShop pTIData = null;
		int iTotalCount = Instance.GetCount(eTableType.Shop);
		for(int i = 1; i <= iTotalCount; ++i)
		{
			pTIData = (P3TIShop)Instance.GetData(eTableType.Shop, i);
			// string.Equals here is an ordinal, case-sensitive comparison.
			if (sku.Equals( pTIData.sku ))
				return pTIData;
		}
		return null;
	}
	/// <summary>
	/// 
	/// 
	/// 서버 관련 함수
	/// 
	/// 
	/// </summary>
	public static void SaveObjectToBin<T>(T obj, string binfilePath)
	{
		// Ensures the persistent table directory exists before the file is written.
		if (!Directory.Exists(GetDataTableDirectoryPathInPersistent()))
			Directory.CreateDirectory(GetDataTableDirectoryPathInPersistent());
		
		System.Runtime.Serialization.Formatters.Binary.BinaryFormatter binaryFormatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
		// Serializing into memory first means the target file is created, and truncated by
		// FileMode.Create, only after Serialize has succeeded.
		using (MemoryStream stream = new MemoryStream())
		{
			binaryFormatter.Serialize(stream, obj);
			using (FileStream fs = new FileStream(binfilePath, FileMode.Create, FileAccess.Write))
			{
				stream.WriteTo(fs);
			}
		}
	}

	/// <summary>
	/// 서버에서 테이블 데이터 받기
	/// </summary>
	public void RecvTableDatasFromServer(List<dralelor.TableVersion> listServerTableVersion, GameObject recvCompleteTargetObject, string recvCompleteTargetFunc)
	{
		// Stays false until the version walk reaches its end in RecvTableDataFromServer_Complete.
		_isCheckTableVersionFromServer = false;
		
		// 로컬과 서버의 버젼비교
		for (int i = 0; i < listServerTableVersion.Count; ++i)
		{
			// Server entries whose type does not fit the 50-slot array are ignored.
			if(m_aTableVersionsFromServer.Length <= (int)listServerTableVersion[i].type)
				continue;
			m_aTableVersionsFromServer[(int)listServerTableVersion[i].type] = listServerTableVersion[i].version;
		}
		// Server versions are recorded even when the callback arguments are missing, but no walk
		// starts then.
		if (recvCompleteTargetObject == null || recvCompleteTargetFunc == null)
		{
			Debug.Log ("@@@ TBLCheck fail. arg is missing");
			return ;
		}

		// SetProtocol
		if (m_NetworkMgr == null)
		{
			// Registration with the network manager happens once, and later calls reuse it.
			m_NetworkMgr = P3NetworkMgr.Instance;
			m_NetworkMgr.SetNetworkObject( eNetworkObjectType.DataTable, this.RecvEvent );
		}
		
		// 서버에서 테이블 데이터 받기 완료 함수에 보낼 정보 설정
		m_recvCompleteTargetObject = recvCompleteTargetObject;
		m_recvCompleteTargetFunc = recvCompleteTargetFunc;
		// 서버에서 테이블 데이터 받기 시작
		RecvTableDataFromServer_Start();
	}

	/// <summary>
	/// 테이블 데이터 서버에서 받아오기
	/// </summary>
	void RecvTableDataFromServer_Start()
	{
		// -1 makes the first Next call start at list index 0.
		m_iCurrTableLoadOrderListIndex = -1; // 시작을 알림
		RecvTableDataFromServer_Next(); // First Table Request
	}

	/// <summary>
	/// 테이블 데이터 서버에서 받아오기
	/// </summary>
	void RecvTableDataFromServer_Next()
	{

		++m_iCurrTableLoadOrderListIndex; // Next

		// Past the last list entry, the walk ends and the caller's callback is sent.
		if (m_iCurrTableLoadOrderListIndex >= m_aTableLoadOrderList.Length)
		{
			// 로딩이 완료됨을 알림
			RecvTableDataFromServer_Complete();
			return;
		}

		int iTableIndex = m_aTableLoadOrderList[m_iCurrTableLoadOrderListIndex];
		// A mismatch stops the walk: a message is shown whose button targets ApplicationQuitOk on
		// the global event object, and the completion callback is not sent.
		if (m_aTableVersions[iTableIndex] != m_aTableVersionsFromServer[iTableIndex])
		{
			Debug.LogError(string.Format("@@@ DataTable version error. {0} {1} != {2}", (eTableType)iTableIndex, m_aTableVersions[iTableIndex], m_aTableVersionsFromServer[iTableIndex]));
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림"), Util.NSL("데이터 테이블에서 문제가 발생했습니다.") + "\n" + Util.NSL("잠시후에 다시 시도해주세요."), P3GlobalEventMgr.Instance.gameObject, "ApplicationQuitOk");
			return;
		}

		// Each matching table recurses into the next, so the call depth is at most the 37 list
		// entries.
		RecvTableDataFromServer_Next();
	}

	/// <summary>
	/// 데이터 테이블 로딩 완료
	/// </summary>
	void RecvTableDataFromServer_Complete()
	{
		_isCheckTableVersionFromServer = true;

		// Send
		m_recvCompleteTargetObject.SendMessage(m_recvCompleteTargetFunc, SendMessageOptions.DontRequireReceiver);
		// Cleared so a finished walk cannot message the same target again.
		m_recvCompleteTargetObject = null;
		m_recvCompleteTargetFunc = null;
	}

	/// <summary>
	/// 테이블에서 baseTable 을 받아옴
	/// </summary>
	void NProc_BaseTable(dralelor.ResBaseTable res)
	{
		// The response must be for the table at the current cursor; otherwise an error is shown
		// and the walk does not advance.
		eTableType eTableType = res.type;

		// 요청한 tableType과 일치하지 않는다. 
		if ((int)eTableType != m_aTableLoadOrderList[m_iCurrTableLoadOrderListIndex])
		{
			Debug.Log("@@@ DataTable load from server fail!!!. type error");
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("서버에서 데이터 테이블 받기 실패"), Util.NSL("테이블 데이터 오류입니다."), SystemMsgMgr.Instance.gameObject, "CloseMessage");
			return;
		}

		// JSON Text를 추출
		string strJson = string.Empty;
		// The payload bytes are decoded as UTF-8 JSON text.
		strJson = System.Text.Encoding.UTF8.GetString(res.data);
		// \0x0017(ETB) control character를 ' '(공백 문자)로 바꾸어 준다.
		strJson = strJson.Replace ('\x0017', ' ');
		// ETB characters have already become spaces, so Trim removes any at the ends. Ones between
		// JSON tokens are read as whitespace.
		strJson = strJson.Trim();


		// 테이블 종류와 JSON text를 P3TableDefine의 해당 테이블로 옮김
		if (m_dicTables[(int)eTableType] == null)
		{
			m_dicTables[(int)eTableType] = new Dictionary<int, object>();
		}
		else
		{
			m_dicTables[(int)eTableType].Clear();
		}
		
		// bSaveBin true also writes the parsed table to the persistent .bytes path for this type.
		bool bResult = LoadDataTable(eTableType, null, strJson, null, true);
		if (bResult == true)
		{
			Debug.Log ("DataTable load from server complete. " + eTableType.ToString() + " ( " + m_dicTables[(int)eTableType].Count + " )");
			// Loading updated m_aTableVersions from row 1, so Next compares this table's new
			// version before moving on.
			RecvTableDataFromServer_Next();
		}
		else
		{
			Debug.Log (  "@@@ DataTable load from server fail!!!. " +eTableType.ToString());
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("서버에서 데이터 테이블 받기 실패"), Util.NSL("테이블 데이터 오류입니다."), SystemMsgMgr.Instance.gameObject, "CloseMessage");
			return;
		}
	}
	
	#region // Protocol Utility
	
	public void RecvEvent(OperationResponse response)
	{
		// The Response parameter holds protobuf bytes, and the SubProtocol parameter picks the
		// message type to decode them as.
		System.IO.MemoryStream stream = new System.IO.MemoryStream((byte[])response.Parameters[(byte)NetFrontCommon.Param.Response]);
		switch ((int)response.Parameters[(byte)NetFrontCommon.Param.SubProtocol])
		{
		case (int)dralelor.ResBaseTable.ID.SUB_PROTOCOL_ID:
		{
			dralelor.ResBaseTable res = P3ProtoBufSerializer.Deserialize<dralelor.ResBaseTable>(stream);
			Debug.Log("RES_BASE_TABLE result =[" + res.result + "]");
			// Only SUCCESS goes on to table processing; every other result shows a network error
			// and the walk stops.
			if (res.result == dralelor.ResBaseTable.ResultCode.SUCCESS)
			{
				NProc_BaseTable(res);
			}
			else
			{
				String errorMessage = string.Empty;
				// Result codes other than the two listed leave the error message empty.
				if (res.result == dralelor.ResBaseTable.ResultCode.ERROR_UNKNOWN)
					errorMessage = Util.NSL("알려지지 않은 문제가 발생했습니다.");
				else if(res.result == dralelor.ResBaseTable.ResultCode.ERROR_INVALID_TABLE_TYPE)
					errorMessage = Util.NSL("데이터 테이블 종류가 잘못되었습니다.");
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(Util.NSL("데이터 테이블 받기 실패"), errorMessage, false);
			}
		}break;
		default:
		{
			// Unknown sub-protocols are only logged, and the response is dropped.
			Debug.Log("Error : Unknown Protocol["+(int)response.Parameters[(byte)NetFrontCommon.Param.SubProtocol]+"]");
		}break;
		}
	}
	
	#endregion

}
