using UnityEngine;

/// <summary>
/// Lazily created singleton that survives scene loads and shows a pop-up of a gained resource's
/// icon and amount.
/// </summary>
public class P3ShowForGainMgr : MonoBehaviour {

	static private P3ShowForGainMgr instance	= null;
	static private GameObject Clone				= null;

	public static GameObject prefObj;

	static private string [] icon_names				= new string[(int)eIconType.iconMax];	// 아이콘 호출 변수

	public enum eIconType
	{
		iconDP	= 0,	// 체력회복제 Icon
		iconBP,			// 보스용기포  Icon
		iconGold,		// 골드 Icon
		iconJewel,		// 보석 Icon
		iconSuperBossKey,	// 최강의 보스용 열쇠
		iconTexture,	// xml에 지정된 texture를 찾아온다.
		iconCPP,
		iconMax,
	};
	
	private P3ShowForGainMgr() { }

	static public bool Exists
	{
		get
		{
			return instance != null;
		}
	}

	static public P3ShowForGainMgr Instance
	{
		get 
		{
			if(instance == null)
			{
				GameObject g = new GameObject();
				g.name = "_P3ShowForGainMgr";
				instance	= g.AddComponent<P3ShowForGainMgr>();
				DontDestroyOnLoad (g);

				// Init runs after instance is set because LoadPrefab parents the prefab under
				// instance.
				Init();
			}
			return instance;
		}
	}
		
	void Start()
	{
		LoadPrefab();
	}

	private static void Init()
	{
		LoadPrefab();
		
		icon_names[(int)eIconType.iconDP]		= "Icon_DP01";
		icon_names[(int)eIconType.iconBP]		= "Icon_BP01";	
		icon_names[(int)eIconType.iconGold]		= "Icon_Gold01";
		icon_names[(int)eIconType.iconJewel]	= "Icon_Jewel01";
		icon_names[(int)eIconType.iconSuperBossKey] = "Icon_BossCrystal00";
		icon_names[(int)eIconType.iconTexture]	= string.Empty;	// 필요시 update texture name을 요청해야함.	
		icon_names[(int)eIconType.iconCPP] = "pp";
	}
	
	public static void LoadPrefab()
	{
		if(prefObj != null)
		{
			// An existing prefab is only re-parented under the current instance, never reloaded.
			prefObj.transform.parent = instance.gameObject.transform;
		}
		else
		{
			prefObj = Util.AddPrefabsObject("UI/prefShowForGain", instance.gameObject.transform);
			if(prefObj != null)
				prefObj.SetActive(false);
			else
				Debug.Log("ShowForGainMgr");
		}
	}
	
	public void ReLoadPrefab()
	{
		// 최초 한번 로딩을 해놓으면 계속 들고 있다가 Instantiate만 시킴으로써 메모리 등의 낭비를 줄인다.
		prefObj = Util.AddPrefabsObject("UI/prefShowForGain", instance.gameObject.transform);
		if(prefObj != null)
		{	
			prefObj.GetComponent<ShowGainResourceMgr>().Init(eIconType.iconBP, "Icon_DP00", "+0", instance.transform, 0);
			prefObj.SetActive(false);
		}
	}
	
	// 아이콘 종류와 보이는 텍스트를 입력받아 화면에 보임 (단, 종류보다는 텍스트가 인자에서 중요)
	public void ShowForGain(eIconType type, int gain_value, Transform trans, int layer = 0)
	{
		string str = string.Empty;
		if(prefObj != null)
		{	
			// Zero shows as "0" without a plus, and negatives keep their own minus sign.
			if(gain_value > 0)
				str = "+" + gain_value.ToString();
			else
				str = gain_value.ToString();

			GameObject inst = null;

			// Only the first call ever instantiates; once Clone is set inst stays null, so later
			// calls show nothing.
			if(Clone == null)
			{

				// 최초 한번 로딩을 해놓으면 계속 들고 있다가 Instantiate만 시킴으로써 메모리 등의 낭비를 줄인다.
				inst = Instantiate(prefObj) as GameObject;
				Clone = inst;
			}
			if(inst != null)
			{	
				inst.GetComponent<ShowGainResourceMgr>().Init(type, icon_names[(int)type], str, trans, layer);
			}
		}
	}
	
	// 아이콘 종류와 보이는 텍스트를 입력받아 화면에 보임 (단, 종류보다는 텍스트가 인자에서 중요)
	public void ShowForTexture(eIconType type, string texture_name, string str, Transform trans, int layer)
	{
		if(prefObj != null)
		{	
			// Unlike ShowForGain, this makes a new instance on every call and takes the icon name
			// directly.
			GameObject inst = Instantiate(prefObj) as GameObject;
			if(inst != null)
			{	
				inst.GetComponent<ShowGainResourceMgr>().Init(type, texture_name, str, trans, layer);
			}
		}
	}
}
