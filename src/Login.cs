/*
 * A test screen built on Unity's immediate-mode GUI drives a P3NetworkController through buttons
 * and text fields. Start attaches a Photon engine, creates the controller, registers a
 * ServerResponseHandler on it, and fills funcDic with button labels mapped to methods. Each OnGUI
 * frame draws the buttons that menuByStatus lists for the current status and runs the matching
 * funcDic method on a click. Most methods parse the shared text-field strings into ints or longs
 * at click time and forward them to one controller request. The In* methods and GotoBack only
 * change status, which swaps the visible menu on the next frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

using UnityEngine;

using ExitGames.Client.Photon;

using Assets.Handlers;

using dralelor;

public class Login : View
{
	/// <summary>
	/// Selects the button list from menuByStatus. Init and Connected cover connecting and signing
	/// in, Login is the hub, and every other value is a submenu whose list ends with GotoBack.
	/// </summary>
	public enum Status
	{
		Init,
		Connected,
		Login,
		InShop,
		InBag,
		InDungeon,
		InHero,
		InForge,
		InEnchant,
		InTransfer,
		InSummon,
		InFriend,
		InPostBox,
		InBoss,
	}

	public string ServerAddress;	// 접속할 서버의 IP
	public string ApplicationName;	// 접속 ApplicationName

	/// <summary>
	/// These strings are bound to text fields and reused by many requests. They are parsed only
	/// when a button is clicked, so a non-numeric value throws FormatException inside that click.
	/// </summary>
	public string 	ID 		= string.Empty;
	public string 	PW 		= string.Empty;
	public string 	Email 	= string.Empty;
	public string 	Name	= string.Empty;	// 캐릭터 명
	public string	StarSign= "1";			// 캐릭터 생성시 성좌, 제우스 전사인 1 성좌로 생성
	public string	CreateStatIndex = "1";	// 캐릭터 생성시 스탯, 1 근력으로 생성
	public string 	Type	= "1";			// 테이블 타입, 1 HeroItemTable	
	public string	Element	= "1";			// 속성
	public string 	HeroItemCode	= "1";	// 용사 갑옷
	public string 	ItemSN	= "1";			// 1 인벤토리 ItemSN
	public string 	HeroSN	= "1";			// 1 용사
	public string 	ItemCount = "1";		// 갯수	
	public string	IsCash	= "1";			// 캐쉬 여부
	public string	Slot	= "1";			// 슬롯 번호(파티, 장착 중 1 은 벡터슬롯, 1은 싱글슬롯임)
	public string	Member1	= "1";			// 파티원 용사 시리얼
	public string	Member2	= "1";			// 파티원 용사 시리얼
	public string	Member3	= "1";			// 파티원 용사 시리얼

	/// <summary>
	/// According to the labels drawn in OnGUI, CraftCode also supplies the floor and block number
	/// for dungeon requests, and ItemCode supplies the sub-floor.
	/// </summary>
	public string	CraftCode = "1";		// CraftTable_Code
	public string	ItemCode = "0";			// ItemTable_Code
	public string	Material1 = "0";
	public string	Material2 = "0";
	public string	FriendSN = "0";			// 친구 시리얼
	public string	FriendHeroSN = "0";		// 친구 용사 시리얼

	/// <summary>
	/// The first menu button sits at this rect, and each later button moves down by
	/// BUTTON_INTERVAL. For example, the third button's top is 30 + 2 * 25 = 80.
	/// </summary>
	private Rect DEFAULT_BUTTON_FRAME = new Rect(200, 30, 150, 20);
	private float BUTTON_INTERVAL = 25.0f;
	/// <summary>
	/// Every Status value has an entry here, and every label here has a key in funcDic. A missing
	/// status would make AvailableBehaviours throw, and a label without a key would throw
	/// KeyNotFoundException when its button is clicked.
	/// </summary>
	private Dictionary< Status, List< string > > menuByStatus = new Dictionary< Status, List< string > >() 
	{
		{ Status.Init, 		new List< string >() {"Connect", "PlugConnect" } },
		{ Status.Connected, new List< string >() {"ReqCreateUser", "Login", "PlugLogin", "GenCreateUser"} },
		
		{ Status.Login, new List< string >() {"ReqBaseTable", 
											 "ReqUserInfo", 
											 "ReqUserLevelUp", 
											 "ReqDpUp", 
											 "ReqBpUp", 
											 "InShop", 
											 "InBag", 
											 "InDungeon", 
											 "InBoss", 
											 "InHero",
											 "InForge", 
											 "InEnchant", 
											 "InTransfer", 
											 "InSummon", 
											 "InFriend", 
											 "InPostBox", 
											 "ReqGMTool", 
											 "ReqGMCommand",
											 "ReqPpUp" 
											 }},
		
		{ Status.InShop, new List< string >() { "ReqShopList", "ReqShopBuy", "ReqShopSell", "GotoBack" } },
		{ Status.InBag, new List< string >() { "ReqInventoryList", "ReqInventoryItemUse", "ReqItemEquip", "ReqItemUnEquip", "GotoBack"} },
		{ Status.InDungeon, new List< string >() { "ReqPartyInfo", 
												   "ReqSetParty", 
												   "ReqSelectParty", 
												   "ReqDungeonFloorList", 
												   "ReqDungeonFloorIn", 
												   "ReqDungeonBattleStart", 
												   "ReqDungeonBlockOpen",
												   "ReqDungeonBattleEnd", 
												   "ReqDungeonFloorUp", 
												   "ReqDungeonFloorResult", 
												   "ReqDungeonItemUse",
												   "ReqDungeonGetItem", 
												   "ReqDungeonMemberStatus", 
												   "ReqDungeonMonsterStatus", 
												   "ReqHeroLevelUp", 
												   "ReqTryHeroLevelUp", 
												   "GotoBack" } },
		{ Status.InHero, new List< string >() { "ReqHeroList", "ReqChangeHero", "GotoBack" } },
		{ Status.InForge, new List< string >() { "ReqCraft", "ReqEnchant" , "GotoBack"} },
		{ Status.InEnchant, new List< string >() { "ReqHeroElementEnchant" , "GotoBack"} },
		{ Status.InTransfer, new List< string >() { "ReqHeroEnchant", "ReqSkillSupport","ReqHeroEvolution", "GotoBack" } },
		{ Status.InSummon, new List< string >() { "ReqElementSummon", "GotoBack" } },
		{ Status.InFriend, new List< string >() { "ReqFriendList", "ReqFriendSendDP", "ReqFriendVisit", "ReqFriendHeroInfo", "ReqFriendPartyInfo", "GotoBack" } },
		{ Status.InPostBox, new List< string >() { "ReqPostCount", "ReqPostList", "ReqPostTake", "GotoBack" } },
		{ Status.InBoss, new List< string >() { "ReqBossList", "ReqSummonBoss", "ReqAssistList", "ReqAssistFriend","GotoBack" } },
	};	
	/// <summary>
	/// A parameterless callback type, so each menu button maps to one no-argument method.
	/// </summary>
	private delegate void	MenuFuc();
	/// <summary>
	/// Filled in Start and looked up by button label in OnGUI.
	/// </summary>
	private Dictionary< string, MenuFuc >	funcDic;
	/// <summary>
	/// Typed backing field for Controller, which the request methods call directly.
	/// </summary>
	private P3NetworkController _controller;
	public bool loggingIn;
	
	public Login()
	{
	}
	
	public override void Awake()
	{		
	}

	// Use this for initialization
	private void Start()
	{
		
		// Starting in Init means the first menu offers only the connect buttons.
		status = Status.Init;
		// A Photon engine is attached only when no instance exists yet, using the ServerAddress
		// and ApplicationName set on the component.
		if (PhotonEngine.Instance == null) {
			PhotonEngine.UseExistingOrCreateNewPhotonEngine(ServerAddress, ApplicationName);
		}
		
		// The Controller setter stores the value through an `as` cast. The cast on the next line
		// gives a typed reference for handler registration.
		Controller = new P3NetworkController( this, 2 );
		P3NetworkController network = Controller as P3NetworkController;

		// The response handler wraps the same controller it is registered on.
		ServerResponseHandler serverResponseHandler = new ServerResponseHandler( network );		
		network.RegisterHandler( serverResponseHandler );						

		// The "Login" label maps to Login2 because C# forbids a member named after its enclosing
		// class, Login.
		funcDic = new Dictionary< string, MenuFuc >
		{
			{ "Connect", 				new MenuFuc(Connect) },
			{ "PlugConnect", 			new MenuFuc(PlugConnect) },
			{ "Login", 					new MenuFuc(Login2) },
			{ "PlugLogin", 				new MenuFuc(PlugLogin) },
			{ "ReqBaseTable", 			new MenuFuc(ReqBaseTable) },
			{ "ReqCreateUser", 			new MenuFuc(ReqCreateUser) },
			{ "GenCreateUser", 			new MenuFuc(GenCreateUser) },
			{ "ReqUserInfo", 			new MenuFuc(ReqUserInfo) },
			{ "ReqDpUp", 				new MenuFuc(ReqDpUp) },
			{ "ReqBpUp", 				new MenuFuc(ReqBpUp) },
			{ "ReqShopList", 			new MenuFuc(ReqShopList) },
			{ "ReqShopBuy", 			new MenuFuc(ReqShopBuy) },
			{ "ReqShopSell", 			new MenuFuc(ReqShopSell) },
			{ "ReqInventoryList", 		new MenuFuc(ReqInventoryList) },
			{ "ReqInventoryItemUse", 	new MenuFuc(ReqInventoryItemUse) },
			{ "ReqItemEquip", 			new MenuFuc(ReqItemEquip) },
			{ "ReqItemUnEquip", 		new MenuFuc(ReqItemUnEquip) },

			{ "ReqPartyInfo", 			new MenuFuc(ReqPartyInfo) },
			{ "ReqSetParty", 			new MenuFuc(ReqSetParty) },
			{ "ReqSelectParty",			new MenuFuc(ReqSelectParty) },
			{ "ReqDungeonFloorList", 	new MenuFuc(ReqDungeonFloorList) },
			{ "ReqDungeonFloorIn", 		new MenuFuc(ReqDungeonFloorIn) },
			{ "ReqDungeonBattleStart", 	new MenuFuc(ReqDungeonBattleStart) },
			{ "ReqDungeonBlockOpen", 	new MenuFuc(ReqDungeonBlockOpen) },
			{ "ReqDungeonBattleEnd", 	new MenuFuc(ReqDungeonBattleEnd) },
			{ "ReqDungeonFloorUp", 		new MenuFuc(ReqDungeonFloorUp) },
			{ "ReqDungeonFloorResult",	new MenuFuc(ReqDungeonFloorResult) },
			{ "ReqDungeonGetItem", 		new MenuFuc(ReqDungeonGetItem) },
			{ "ReqDungeonItemUse", 		new MenuFuc(ReqDungeonItemUse) },

			{ "ReqDungeonMemberStatus", new MenuFuc(ReqDungeonMemberStatus) },
			{ "ReqDungeonMonsterStatus", new MenuFuc(ReqDungeonMonsterStatus) },

			{ "ReqHeroLevelUp", 		new MenuFuc(ReqHeroLevelUp) },
			{ "ReqTryHeroLevelUp", 		new MenuFuc(ReqTryHeroLevelUp) },

			{ "ReqHeroList", 			new MenuFuc(ReqHeroList) },
			{ "ReqChangeHero", 			new MenuFuc(ReqChangeHero) },

			{ "ReqCraft", 				new MenuFuc(ReqCraft) },
			{ "ReqEnchant", 			new MenuFuc(ReqEnchant) },

			{ "ReqHeroElementEnchant", 	new MenuFuc(ReqHeroElementEnchant) },
			{ "ReqHeroEnchant",			new MenuFuc(ReqHeroEnchant) },
			{ "ReqSkillSupport",		new MenuFuc(ReqSkillSupport) },
			{ "ReqHeroEvolution", 		new MenuFuc(ReqHeroEvolution) },

			{ "ReqElementSummon", 		new MenuFuc(ReqElementSummon) },

			{ "InShop", 				new MenuFuc(InShop) },
			{ "InBag", 					new MenuFuc(InBag) },
			{ "InDungeon", 				new MenuFuc(InDungeon) },
			{ "InHero", 				new MenuFuc(InHero) },
			{ "InForge", 				new MenuFuc(InForge) },
			{ "InEnchant", 				new MenuFuc(InEnchant) },
			{ "InTransfer", 			new MenuFuc(InTransfer) },
			{ "InSummon", 				new MenuFuc(InSummon) },
			{ "InFriend", 				new MenuFuc(InFriend) },

			{ "ReqFriendList", 			new MenuFuc(ReqFriendList) },
			{ "ReqFriendSendDP", 		new MenuFuc(ReqFriendSendDP) },
			{ "ReqFriendVisit", 		new MenuFuc(ReqFriendVisit) },
			{ "ReqFriendHeroInfo", 		new MenuFuc(ReqFriendHeroInfo) },
			{ "ReqFriendPartyInfo",		new MenuFuc(ReqFriendPartyInfo) },

			{ "InPostBox", 				new MenuFuc(InPostBox) },
			{ "ReqPostCount", 			new MenuFuc(ReqPostCount) },
			{ "ReqPostList", 			new MenuFuc(ReqPostList) },
			{ "ReqPostTake", 			new MenuFuc(ReqPostTake) },
			{ "ReqGMTool", 				new MenuFuc(ReqGMTool) },
			{ "ReqGMCommand", 			new MenuFuc(ReqGMCommand) },
			{ "ReqUserLevelUp", 		new MenuFuc(ReqUserLevelUp) },
			{ "InBoss", 				new MenuFuc(InBoss) },
			{ "ReqBossList", 			new MenuFuc(ReqBossList) },
			{ "ReqSummonBoss", 			new MenuFuc(ReqSummonBoss) },
			{ "ReqAssistList", 			new MenuFuc(ReqAssistList) },
			{ "ReqAssistFriend", 		new MenuFuc(ReqAssistFriend) },
			{ "GotoBack", 				new MenuFuc(GotoBack) },
			{ "ReqPpUp", 				new MenuFuc(ReqPpUp) },
		}; 
	}

	// Update is called once per frame
	void Update () 
	{	
	}

	/// <summary>
	/// Public and read on every OnGUI pass. Any assignment, here or elsewhere, changes the button
	/// list on the next frame.
	/// </summary>
	public Status status;
	void OnGUI()
	{
		// Rect is a struct, so this copy lets frame.y advance without moving DEFAULT_BUTTON_FRAME.
		Rect frame = new Rect(DEFAULT_BUTTON_FRAME);
		GUI.Label(new Rect(5, 15, 300, 30), 
			status.ToString()
			);
		
		List< string > behaviours = AvailableBehaviours();
		foreach (string label in behaviours)
		{
			// GUI.Button returns true during the event that completes a click, so the mapped
			// method runs inside OnGUI. The frame still advances afterward, which keeps the
			// remaining buttons in place.
			if (GUI.Button(frame, label))
				funcDic[label]();
			frame.y += BUTTON_INTERVAL;
		}
		
		// 서버 요청마다 다른 파라미터를 입력하기 위해, 재활용되는 Item컨텍스트에 조건에 맞게 텍스트 필드를 제공
		{
			// Each field is read back into its string every frame and capped at 64 characters.
			// Inputs sit in a left column at x=5, with labels at x=110.
			ID = GUI.TextField ( new Rect (5, 40, 100, 20), ID, 64);
			GUI.Label(new Rect(110, 40, 100, 30), "ID");
			
			PW = GUI.TextField (new Rect (5, 70, 100, 20), PW, 64);
			GUI.Label(new Rect(110, 70, 100, 30), "PW");
			
			Email = GUI.TextField (new Rect (5, 100, 100, 20), Email, 64);
			GUI.Label(new Rect(110, 100, 100, 30), "e-mail");

			Name = GUI.TextField (new Rect (5, 130, 100, 20), Name, 64);
			GUI.Label(new Rect(110, 130, 100, 30), "Name");
			
			StarSign = GUI.TextField (new Rect (5, 160, 100, 20), StarSign, 64);	
			GUI.Label(new Rect(110, 160, 100, 30), "StarSign");

			CreateStatIndex = GUI.TextField (new Rect (5, 190, 100, 20), CreateStatIndex, 64);	
			GUI.Label(new Rect(110, 190, 100, 30), "CreateStatIndex");

			Type = GUI.TextField (new Rect (5, 220, 100, 20), Type, 64);
			GUI.Label(new Rect(110, 220, 100, 30), "BaseTableType");

			HeroSN = GUI.TextField (new Rect (5, 250, 100, 20), HeroSN, 64);
			GUI.Label(new Rect(110, 250, 100, 30), "HeroSN");
			
			Element = GUI.TextField (new Rect (5, 280, 100, 20), Element, 64);
			GUI.Label(new Rect(110, 280, 100, 30), "Element");

			HeroItemCode = GUI.TextField (new Rect (5, 310, 100, 20), HeroItemCode, 64);
			GUI.Label(new Rect(110, 310, 100, 30), "HeroItemCode");
			
			ItemSN = GUI.TextField (new Rect (5, 340, 100, 20), ItemSN, 64);
			GUI.Label(new Rect(110, 340, 100, 30), "ItemSN");
					
			// The second input column sits at x=305, with labels at x=410.
			ItemCount = GUI.TextField ( new Rect (305, 280, 100, 20), ItemCount, 64);
			GUI.Label(new Rect(410, 280, 100, 30), "ItemCount");
			
			IsCash = GUI.TextField(new Rect(305, 310, 100, 20), IsCash, 64);
			GUI.Label(new Rect(410, 310, 100, 30), "IsCash");
			
			Slot = GUI.TextField(new Rect(305, 340, 100, 20), Slot, 64);
			GUI.Label(new Rect(410, 340, 100, 30), "Slot");

			CraftCode = GUI.TextField(new Rect(5, 370, 100, 20), CraftCode, 64);
			GUI.Label(new Rect(110, 370, 100, 30), "CraftCode, Floor, BlockNo");

			ItemCode = GUI.TextField(new Rect(305, 370, 100, 20), ItemCode, 64);
			GUI.Label(new Rect(410, 370, 100, 30), "ItemCode, SubFloor");

			Member1 = GUI.TextField(new Rect(5, 400, 100, 20), Member1, 64);
			GUI.Label(new Rect(110, 400, 100, 30), "Member1");

			Member2 = GUI.TextField(new Rect(5, 430, 100, 20), Member2, 64);
			GUI.Label(new Rect(110, 430, 100, 30), "Member2");

			Member3 = GUI.TextField(new Rect(5, 460, 100, 20), Member3, 64);
			GUI.Label(new Rect(110, 460, 100, 30), "Member3");

			Material1 = GUI.TextField(new Rect(5, 490, 100, 20), Material1, 64);
			GUI.Label(new Rect(110, 490, 100, 30), "Material1");

			Material2 = GUI.TextField(new Rect(5, 520, 100, 20), Material2, 64);
			GUI.Label(new Rect(110, 520, 100, 30), "Material2");
			
			FriendSN = GUI.TextField(new Rect(5, 550, 100, 20), FriendSN, 64);
			GUI.Label(new Rect(110, 550, 100, 30), "FriendSN");

			FriendHeroSN = GUI.TextField(new Rect(5, 580, 100, 20), FriendHeroSN, 64);
			GUI.Label(new Rect(110, 580, 100, 30), "FriendHeroSN");
		}
		// The Photon state label is drawn at y=5, above the status label at y=15.
		GUI.Label(new Rect(5, 5, 300, 30), 
			PhotonEngine.Instance.State.ToString()
			);
	}
	
	
	// 서버에 응답을 요청하고 받아오기 위해 
	public override IViewController Controller
	{
		get {return _controller;}
		// A value that is not a P3NetworkController is stored as null.
		protected set {_controller = value as P3NetworkController;}
	}
	
	private List< string > AvailableBehaviours()
	{
		// Indexer access, so a status without a menu entry throws KeyNotFoundException.
		return menuByStatus[status];
	}

	public void Connect()
	{
		// The peer is initialized only when missing. Status becomes Connected right after the
		// engine call, without waiting for any connection result.
		if(PhotonEngine.Instance.Peer == null)
		{
			PhotonEngine.Instance.Initialize();
		}
		PhotonEngine.UseExistingOrCreateNewPhotonEngine(ServerAddress, ApplicationName);
		status = Status.Connected;
	}
	public void PlugConnect()
	{
		// 정상적으로 접속한 상태이므로 아무것도 안해도 됌
	}
	
	public void Login2()
	{
		// With an empty ID or PW nothing is sent and status stays unchanged. Within this class,
		// only GotoBack assigns Status.Login.
		if(ID != string.Empty && PW != string.Empty)
			_controller.ReqLogin(ID, PW);
	}
	
	public void PlugLogin()
	{
	}

	public void ReqCreateUser()
	{
		if(ID != string.Empty && PW != string.Empty)
			_controller.ReqCreateUser(ID, PW);		
	}
	
	public void GenCreateUser()
	{
		// Element and ItemCount serve as inclusive loop bounds. For example, Element "1",
		// ItemCount "3" and Name "bot" send bot1, bot2 and bot3, each with password "1234". No
		// request is sent when Element exceeds ItemCount.
		for(int i=int.Parse(Element); i<=int.Parse(ItemCount);i++)
			_controller.ReqCreateUser(Name + i, (1234).ToString());		
	}
	
	public void ReqUserInfo()
	{
		_controller.ReqUserInfo();
	}

	// enum 값과 대응되는 int 값을 기준으로 호출 한다
	public void ReqBaseTable()
	{
		// int.Parse either returns an int or throws FormatException first, so the request goes out
		// whenever Type parses.
		if(int.Parse(Type).GetType() == typeof(int))
			_controller.ReqBaseTable(int.Parse(Type));
	}

	// 소환
	public void ReqElementSummon()
	{
		// Only Element comes from the UI. The false and 1 arguments are fixed.
		_controller.ReqElementSummon(int.Parse(Element), false, 1);
	}
	
	// 인벤토리
	public void ReqInventoryList()
	{
		_controller.ReqInventoryList();
	}
	public void ReqInventoryItemUse()
	{
		// Both serials are parsed as long, so values above int.MaxValue are accepted here.
		_controller.ReqInventoryItemUse(long.Parse(ItemSN), long.Parse(HeroSN));
	}
	
	public void ReqHeroList()
	{
		_controller.ReqHeroList();
	}
	public void ReqChangeHero()
	{
		_controller.ReqChangeHero(long.Parse(HeroSN));
	}
	
	// 상점 
	public void ReqShopList()
	{
		_controller.ReqShopList();
	}

	// 상점에서 구매 또는 부활에 사용
	public void ReqShopBuy()
	{
		_controller.ReqShopBuy(int.Parse(ItemCode));
	}
	
	// 상점에서 판매
	public void ReqShopSell()
	{
		// ItemSN is parsed as int here but as long elsewhere. A serial such as 2147483648 works in
		// ReqInventoryItemUse but throws OverflowException here.
		_controller.ReqShopSell(int.Parse(ItemCode), int.Parse(ItemCount), int.Parse(ItemSN));
	}

	// 아이템 창
	public void ReqHeroItemList()
	{
		_controller.ReqHeroItemList();
	}
	public void ReqHeroItemUse()
	{
		_controller.ReqHeroItemUse(int.Parse(HeroItemCode));
	}

	// 단장실
	public void ReqCraft()
	{
		// IsCash "1" yields true, and any other integer yields false.
		_controller.ReqCraft(int.Parse(CraftCode), (int.Parse(IsCash) == 1 ? true : false), long.Parse(HeroSN), int.Parse(Slot));
	}

	public void ReqEnchant()
	{
		// The same IsCash rule applies: only the integer 1 counts as cash.
		_controller.ReqEnchant(long.Parse(HeroSN), long.Parse(ItemSN), int.Parse(Slot), (int.Parse(IsCash) == 1 ? true : false));
	}
	
	// 강화소
	public void ReqHeroElementEnchant()
	{
		_controller.ReqHeroElementEnchant(long.Parse(HeroSN), long.Parse(ItemSN));
	}
	public void ReqHeroEnchant()
	{
		// Member1 is parsed as int here but as long in ReqSkillSupport, so large serials fail only
		// here.
		_controller.ReqHeroEnchant(long.Parse(HeroSN), int.Parse(Member1));
	}
	public void ReqSkillSupport()
	{
		_controller.ReqSkillSupport(long.Parse(HeroSN), long.Parse(Member1));
	}
	
	// 파티
	public void ReqPartyInfo()
	{
		_controller.ReqPartyInfo(int.Parse(Slot));
	}
	public void ReqSetParty()
	{
		// Slot, the leader HeroSN and three member serials come from the fields. The four trailing
		// 1s are fixed.
		_controller.ReqSetParty(int.Parse(Slot), long.Parse(HeroSN), long.Parse(Member1), long.Parse(Member2), long.Parse(Member3), 1, 1, 1, 1);
	}
	public void ReqSelectParty()
	{
		_controller.ReqSelectParty(int.Parse(Slot));
	}

	// 마계 던전
	public void ReqDungeonFloorList()
	{
		// Slot picks the party, and CraftCode is read as the floor.
		_controller.ReqDungeonFloorList(int.Parse(Slot), int.Parse(CraftCode));
	}

	public void ReqDungeonFloorIn()
	{
		// Uses the party slot, floor (CraftCode) and sub-floor (ItemCode). The 0 and false
		// arguments are fixed.
		_controller.ReqDungeonFloorIn(int.Parse(Slot), int.Parse(CraftCode), int.Parse(ItemCode), 0, false);
	}

	public void ReqDungeonBattleStart()
	{
		ArrayList slots = new ArrayList();
		slots.Add(1);
		ArrayList BlockNo = new ArrayList();
		BlockNo.Add(2);
		
		// Only CraftCode, read as the block number, reaches the request.
		_controller.ReqDungeonBattleStart(int.Parse(CraftCode));
	}
	
	public void ReqDungeonBlockOpen()
	{
		ArrayList slots = new ArrayList();
		slots.Add(1);
		
		_controller.ReqDungeonBlockOpen(int.Parse(CraftCode));
	}

	public void ReqDungeonBattleEnd()
	{
		// The battle is always reported with true.
		_controller.ReqDungeonBattleEnd(true);
	}

	public void ReqDungeonFloorUp()
	{
		_controller.ReqDungeonFloorUp(int.Parse(CraftCode), int.Parse(ItemCode));
	}

	public void ReqDungeonFloorResult()
	{
		// Passes null rather than a result object.
		_controller.ReqDungeonFloorResult(null);
	}
 
	public void ReqDungeonGetItem()
	{
		ArrayList slots = new ArrayList();
		slots.Add(1);
		
		// Uses CraftCode, a fixed 1, ItemCode and a list holding slot 1.
		_controller.ReqDungeonGetItem(int.Parse(CraftCode), 1, int.Parse(ItemCode), slots);
	}
	public void ReqDungeonItemUse()
	{
		// Casting an int to an enum does not check range, so any integer in ItemCode reaches the
		// request.
		_controller.ReqDungeonUseItem((eDungeonUseItemType)(int.Parse(ItemCode)));
	}
	
	public void ReqDungeonMemberStatus()
	{
		ArrayList bss = new ArrayList();
		BattleStateSimple bs = new BattleStateSimple();
		bss.Add(bs);
		// Sends one default-constructed BattleStateSimple, false, and default(DateTime), which is
		// DateTime.MinValue.
		_controller.ReqDungeonMemberStatus(bss, false, default(DateTime));
	}
	public void ReqDungeonMonsterStatus()
	{
		ArrayList bss = new ArrayList();
		BattleStateSimple bs = new BattleStateSimple();
		bss.Add(bs);
		// Same fixed arguments as ReqDungeonMemberStatus, sent to the monster status request.
		_controller.ReqDungeonMonsterStatus(bss, false, default(DateTime));
	}

	// 각종 승급    
	public void ReqBpUp()
	{
		_controller.ReqBpUp();
	}
	public void ReqDpUp()
	{
		_controller.ReqDpUp();
	}
	public void ReqPpUp()
	{
		_controller.ReqPpUp();
	}
	public void ReqHeroLevelUp()
	{
		ArrayList heroItemSns = new ArrayList();
		// A single ItemSN is wrapped in the list the request expects.
		heroItemSns.Add(long.Parse(ItemSN));
		
		_controller.ReqHeroLevelUp(long.Parse(HeroSN), heroItemSns);
	}

	public void ReqTryHeroLevelUp()
	{
		_controller.ReqTryHeroLevelUp(long.Parse(HeroSN));
	}

	public void ReqItemEquip()
	{
		_controller.ReqItemEquip(long.Parse(HeroSN), long.Parse(ItemSN), int.Parse(Slot));
	}

	public void ReqItemUnEquip()
	{
		_controller.ReqItemUnEquip(long.Parse(HeroSN), int.Parse(Slot));
	}

	public void ReqHeroEvolution()
	{
		// Only HeroSN is supplied. The second argument is null.
		_controller.ReqHeroEvolution(long.Parse(HeroSN), null);
	}
	
	// 친구
	public void ReqFriendList()
	{
		// Always requests with 0.
		_controller.ReqFriendList(0);
	}
	public void ReqFriendSendDP()
	{
		_controller.ReqFriendSendDP(long.Parse(FriendSN));
	}
	public void ReqFriendVisit()
	{
		// FriendSN with a fixed false.
		_controller.ReqFriendVisit(long.Parse(FriendSN), false);
	}
	public void ReqFriendHeroInfo()
	{
		_controller.ReqFriendHeroInfo(long.Parse(FriendSN), long.Parse(FriendHeroSN));
	}
	public void ReqFriendPartyInfo()
	{
		_controller.ReqFriendPartyInfo(long.Parse(FriendSN), int.Parse(Slot));
	}
	
	// Contents button
	public void InShop()
	{
		// The In* methods send nothing. They only switch the menu shown on the next frame.
		status = Status.InShop;
	}
	public void InBag()
	{
		status = Status.InBag;
	}
	public void InDungeon()
	{
		status = Status.InDungeon;
	}
	public void InHero()
	{
		status = Status.InHero;
	}
	public void InForge()
	{
		status = Status.InForge;
	}
	public void InEnchant()
	{
		status = Status.InEnchant;
	}
	public void InTransfer()
	{
		status = Status.InTransfer;
	}
	public void InSummon()
	{
		status = Status.InSummon;
	}
	public void InFriend()
	{
		status = Status.InFriend;
	}

	// 우편함
	public void InPostBox()
	{
		status = Status.InPostBox;
	}
	public void ReqPostCount()
	{
		_controller.ReqPostCount();
	}
	public void ReqPostList()
	{
		// Reuses FriendSN and Slot as the two parameters of the post list request.
		_controller.ReqPostList(long.Parse(FriendSN), int.Parse(Slot));
	}
	public void ReqPostTake()
	{
		// Reuses FriendSN with a fixed 0.
		_controller.ReqPostTake(long.Parse(FriendSN), 0);
	}

	public void ReqGMTool()
	{
		// Four fields are parsed as int, while Material2 and FriendSN pass through as raw strings.
		_controller.ReqGMTool(int.Parse(Member1), int.Parse(Member2), int.Parse(Member3), int.Parse(Material1), Material2, FriendSN);
	}

	public void ReqGMCommand()
	{
		// Slot is passed unparsed, so any text up to the field's 64-character limit is sent.
		_controller.ReqGMCommand(Slot);
	}

	public void ReqUserLevelUp()
	{
		_controller.ReqUserLevelUp();
	}

	// 보스전
	public void InBoss()
	{
		status = Status.InBoss;
	}
	public void ReqBossList()
	{
		_controller.ReqBossList();
	}

	public void ReqSummonBoss()
	{
		_controller.ReqSummonBoss();
	}

	public void ReqAssistList()
	{
		// The tower type is fixed to Normal.
		_controller.ReqAssistList(eTowerType.Normal);
	}

	public void ReqAssistFriend()
	{
		_controller.ReqAssistFriend(long.Parse(FriendSN), false);
	}

	public void GotoBack()
	{
		// Returns to the Login hub menu without sending any request.
		status = Status.Login;
	}
}
