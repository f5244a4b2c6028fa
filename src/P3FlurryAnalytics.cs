/*
 * Sends the game's analytics events to Flurry through a lazily created singleton. The first read
 * of Instance opens a Flurry session, records a page view and turns on SDK logging. Each reporting
 * method turns its arguments into a string-to-string dictionary with string.Format and passes it,
 * with a fixed event name, to the private logEvent, which forwards it to FlurryAgent.logEvent.
 * Several dungeon, Supermon and Gain reports split their data into a main event and a Detail event
 * sent right after it. OnApplicationPause and OnApplicationQuit end the session and, on resume,
 * start it again with the same key.
 */
using UnityEngine;
using System.Collections.Generic;

public class P3FlurryAnalytics {
    /// <summary>
    /// Shared instance, null until Instance is first read; Init and OnApplicationPause read the key
    /// through this field, so it must be set before they run.
    /// </summary>
    private static P3FlurryAnalytics _instance;
    /// <summary>
    /// Key passed to onStartSession twice: when the singleton is first built, and again each time
    /// the app resumes from pause.
    /// </summary>
    private string FLURRY_API = "YOUR_FLURRY_API_KEY";
        
    /// <summary>
    /// Building an instance here starts no Flurry session; only the Instance getter does that.
    /// </summary>
    public P3FlurryAnalytics(){}
	
    /// <summary>
    /// The first read creates the object and then, in order, starts the session with its key, logs
    /// a page view and enables SDK logging. Later reads return the same object without touching
    /// FlurryAgent. The object has to exist before onStartSession because the key is read from its
    /// field.
    /// </summary>
    public static P3FlurryAnalytics Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new P3FlurryAnalytics();
                FlurryAgent.Instance.onStartSession( _instance.FLURRY_API );                               
                FlurryAgent.Instance.onPageView();
                FlurryAgent.Instance.setLogEnabled(true);
			}
			return _instance;
		}
	}

	public void Init()
	{
		// Writes the key to the Unity log and nothing else. A call written as
		// P3FlurryAnalytics.Instance.Init() is what starts the session, because the getter runs
		// before Init.
		Debug.Log("P3FlurryAnalytics.Init() : " + _instance.FLURRY_API );
	}

    //----------Test-------------
	public void Test()
	{
		// Sends a fixed event name with no parameters straight to FlurryAgent, without going
		// through logEvent.
		FlurryAgent.Instance.logEvent("test update");
	}
	
    //----------Base-------------   
    private void logEvent( string eventName, Dictionary<string, string> dic)
	{
		// Every reporting method below ends here. The dictionary keys become the event's parameter
		// names, and eventName is the name it is logged under.
		FlurryAgent.Instance.logEvent( eventName, dic);
	}
	
    //------------------------------
	// Summon
	//------------------------------
	public void EventSummon(int UserLevel, long SummonType, int HeroRarity, string HeroName, int SpentGem, int isFree, int EventType, object OptionValue)
	{
		// EventType is cast to dralelor.eEventSummonType, and the switch picks both the event name
		// and the key that OptionValue is stored under. A value matching none of the four cases
		// keeps the defaults, so the event is named "Unknown Event Summon" and the option goes
		// under "NoneOption". Example: a STEPUP value gives the event "Event Summon : STEP UP"
		// with OptionValue stored under the key "STEP".
		string SummonName = "Unknown Event Summon";
		string OptionText = "NoneOption";

		switch( (dralelor.eEventSummonType)EventType )
		{
		case dralelor.eEventSummonType.SALE: SummonName = "Event Summon : SALE"; 		OptionText = "Button SEQ";		break;
		case dralelor.eEventSummonType.STEPUP: SummonName = "Event Summon : STEP UP"; 	OptionText = "STEP";			break;
		case dralelor.eEventSummonType.ROULETTE: SummonName = "Event Summon : ROULETE"; 	OptionText = "NEXT CHANCE SN";	break;
		case dralelor.eEventSummonType.THREE: SummonName = "Event Summon : 3X3";			OptionText = "OPEN SLOT";		break;
		}

        // OptionText is the only key that varies, and in every case it differs from the six fixed
        // keys. That matters because the collection initializer calls Add, and a repeated key
        // would throw ArgumentException. (long)OptionValue is an unboxing conversion, so
        // OptionValue must hold a boxed long. A boxed int throws InvalidCastException, and null
        // throws NullReferenceException, before anything is logged.
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "SummonType", string.Format("{0}", SummonType) },
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SpentGem", string.Format("{0}", SpentGem)},
            { "FreeSummon", string.Format("{0}", isFree)},
			{ OptionText, string.Format("{0}", (long)OptionValue)},
        };

		logEvent( SummonName, dic);
	}

    /// <summary>
    /// Same six fields as EventSummon, without the option entry, logged under one fixed name.
    /// isFree is sent as its integer text, so 1 becomes "1".
    /// </summary>
    public void CashSummon(int UserLevel, int SummonType, int HeroRarity, string HeroName, int SpentGem, int isFree)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "SummonType", string.Format("{0}", SummonType) },
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SpentGem", string.Format("{0}", SpentGem)},
            { "FreeSummon", string.Format("{0}", isFree)}
        };

		logEvent("Cash Summon", dic);
	}

    /// <summary>
    /// Matches CashSummon except that the cost goes under the key SpentEssense instead of SpentGem,
    /// so the two summon kinds report their cost under different parameter names.
    /// </summary>
    public void NormalSummon(int UserLevel, int SummonType, int HeroRarity, string HeroName, int SpentEssense, int isFree)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "SummonType", string.Format("{0}", SummonType) },
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SpentEssense", string.Format("{0}", SpentEssense)},
            { "FreeSummon", string.Format("{0}", isFree)}
        };

		logEvent("Normal Summon", dic);

	}
	
	//------------------------------
	// Growth
	//------------------------------
	public void HeroStrengthen(int UserLevel, int HeroRarity, string HeroName, int HeroStrengthen, int SpentGold, int StoneGrade, int SpentStone)
	{
        // Each value is the decimal text of its argument. HeroName also goes through
        // string.Format, which turns a null name into an empty string rather than throwing.
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName)},
            { "HeroStrengthen", string.Format("{0}", HeroStrengthen) },
            { "SpentGold", string.Format("{0}", SpentGold) },
            { "StoneGrade", string.Format("{0}", StoneGrade) },
            { "SpentStone", string.Format("{0}", SpentStone) }
        };

		logEvent("Hero Strengthen", dic);
	}
	
	/// <summary>
	/// isEther is a bool, so it is sent as "True" or "False". The integer flags elsewhere, such as
	/// isFree, Success and Clear, arrive as digits.
	/// </summary>
	public void HeroEvolve(int UserLevel, int HeroRarity, string HeroName, int SpentGold, bool isEther, string GetHeroName)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SpentGold", string.Format("{0}", SpentGold) },
            { "isEther", string.Format("{0}", isEther) },
            { "GetHeroName", string.Format("{0}", GetHeroName) }
        };

		logEvent("Hero Evolve", dic);

    }

    /// <summary>
    /// Reports the awakening value with the gold spent, as a single event with no Detail companion.
    /// </summary>
    public void HeroAwake(int UserLevel, int HeroRarity, int HeroAwaken, string HeroName, int SpentGold)
    {
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroAwaken", string.Format("{0}", HeroAwaken) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SpentGold", string.Format("{0}", SpentGold) }
        };

        logEvent("Hero Awake", dic);
    }
	
	
	/// <summary>
	/// Success is sent as whatever integer the caller passes, with no mapping to true or false; a
	/// caller using 0 and 1 gets "0" and "1" in the report.
	/// </summary>
	public void EquipGrowth(int UserLevel, int EquipRarity, int EquipGrowth, int EquipSlot, int Success, int SpentEquip, int SpentGold)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "EquipRarity", string.Format("{0}", EquipRarity) },
            { "EquipGrowth", string.Format("{0}", EquipGrowth) },
            { "EquipSlot", string.Format("{0}", EquipSlot) },
            { "Success", string.Format("{0}", Success) },
            { "SpentEquip", string.Format("{0}", SpentEquip) },
            { "SpentGold", string.Format("{0}", SpentGold) },
        };

		logEvent("Equip Growth", dic);
	}
	
	/// <summary>
	/// Uses the same equipment fields as EquipGrowth (rarity, growth, slot) but records a gem cost
	/// instead of gold and spent equipment.
	/// </summary>
	public void EquipRevalue(int UserLevel, int EquipRarity, int EquipGrowth, int EquipSlot, int SpentGem)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "EquipRarity", string.Format("{0}", EquipRarity) },
            { "EquipGrowth", string.Format("{0}", EquipGrowth) },
            { "EquipSlot", string.Format("{0}", EquipSlot) },
            { "SpentGem", string.Format("{0}", SpentGem) }
        };

		logEvent("Equip Revalue", dic);
	}

	/// <summary>
	/// The rarity of the hero the equipment leaves and of the hero it goes to are sent as
	/// HeroRarityFrom and HeroRarityTo.
	/// </summary>
	public void EquipTransfer(int UserLevel, int HeroRarityFrom, int HeroRarityTo, int EquipRarity, int EquipGrowth, int EquipSlot, int SpentGem)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarityFrom", string.Format("{0}", HeroRarityFrom) },
            { "HeroRarityTo", string.Format("{0}", HeroRarityTo) },
            { "EquipRarity", string.Format("{0}", EquipRarity) },
            { "EquipGrowth", string.Format("{0}", EquipGrowth) },
            { "EquipSlot", string.Format("{0}", EquipSlot) },
            { "SpentGem", string.Format("{0}", SpentGem) }
        };

		logEvent("Equip Transfer", dic);

    }

	/// <summary>
	/// Sends the hero rarity under the key HeroRarityFrom, the parameter's own name.
	/// </summary>
	public void SkillGrowth(int UserLevel, int HeroRarityFrom, string HeroName, int SkillLevel, int SkillGrowth, string SkillName, int SpentGold)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarityFrom", string.Format("{0}", HeroRarityFrom) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SkillLevel", string.Format("{0}", SkillLevel) },
            { "SkillGrowth", string.Format("{0}", SkillGrowth) },
            { "SkillName", string.Format("{0}", SkillName) },
            { "SpentGold", string.Format("{0}", SpentGold) }
        };

		logEvent("Skill Growth", dic);
	}
	
	/// <summary>
	/// AbsorbedSkillIndex is sent as a plain integer; the method checks it against no range.
	/// </summary>
	public void SkillRevalue(int UserLevel, int HeroRarity, string HeroName, int SkillLevel, string SkillName, int AbsorbedSkillIndex, int SpentGem)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SkillLevel", string.Format("{0}", SkillLevel) },
            { "SkillName", string.Format("{0}", SkillName) },
            { "AbsorbedSkillIndex", string.Format("{0}", AbsorbedSkillIndex) },
            { "SpentGem", string.Format("{0}", SpentGem) }
        };

		logEvent("Skill Revalue", dic);
	}
	
	/// <summary>
	/// Takes two hero and skill sets in one ten-parameter event: keys without a suffix describe the
	/// first set, and keys ending in 2 describe the second.
	/// </summary>
	public void SkillEnchant(int UserLevel, int HeroRarity, string HeroName, int SkillLevel, string SkillName, int HeroRarity2, string HeroName2, int SkillLevel2, string SkillName2, int SpentGold)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "HeroRarity", string.Format("{0}", HeroRarity) },
            { "HeroName", string.Format("{0}", HeroName) },
            { "SkillLevel", string.Format("{0}", SkillLevel) },
            { "SkillName", string.Format("{0}", SkillName) },
            { "HeroRarity2", string.Format("{0}", HeroRarity2) },
            { "HeroName2", string.Format("{0}", HeroName2) },
            { "SkillLevel2", string.Format("{0}", SkillLevel2) },
            { "SkillName2", string.Format("{0}", SkillName2) },
            { "SpentGold", string.Format("{0}", SpentGold) }
        };

		logEvent("Skill Enchant", dic);
	}
		
	
	//------------------------------
	// Game Play
	//------------------------------
    public void GiantBoss(int UserLevel, int BossLV, int Damage, int Clear, int SeasonTry, int Autoskill, int PlaySpeed, int PlayTime)
	{
		// GiantBoss and EventGiantBoss build identical dictionaries and differ only in event name.
		// A change to one set of keys has to be made in both to keep the two reports comparable.
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "BossLV", string.Format("{0}", BossLV) },
			{ "Damage", string.Format("{0}", Damage) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "SeasonTry", string.Format("{0}", SeasonTry) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "PlayTime", string.Format("{0}", PlayTime) }
		};

		logEvent("GiantBoss", dic);
	}

	/// <summary>
	/// Same eight keys as GiantBoss, logged under the name EventGiantBoss.
	/// </summary>
	public void EventGiantBoss(int UserLevel, int BossLV, int Damage, int Clear, int SeasonTry, int Autoskill, int PlaySpeed, int PlayTime)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "BossLV", string.Format("{0}", BossLV) },
			{ "Damage", string.Format("{0}", Damage) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "SeasonTry", string.Format("{0}", SeasonTry) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "PlayTime", string.Format("{0}", PlayTime) }
		};

		logEvent("EventGiantBoss", dic);
	}

	
	/// <summary>
	/// Sends play and reward fields together in one event, unlike the other dungeon reports. The
	/// auto-skill key here is AutoSkill, with a capital S.
	/// </summary>
	public void AbyssDungeon(int UserLevel, int ClearWave, int AutoSkill, int PlaySpeed, int GainGold, int GainEssense, int PlayTime)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "ClearWave", string.Format("{0}", ClearWave) },
			{ "AutoSkill", string.Format("{0}", AutoSkill) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainEssense", string.Format("{0}", GainEssense) },
			{ "PlayTime", string.Format("{0}", PlayTime) }
		};

		logEvent("AbyssDungeon", dic);
	}
	
	
	/// <summary>
	/// Splits the seventeen arguments into two events. The first carries play data (simulation,
	/// timing, auto settings, survivors, friend call) and the second carries rewards. UserLevel,
	/// DunLV and Clear are the only keys the two share.
	/// </summary>
	public void EventDungeon(int UserLevel, int DunLV, int Clear, int Simul, int Playtime, int Autoskill, int AutoExplore, int PlaySpeed, int SurviveHero, int FriendCall, int GainGold, int GainGem, int GainHero1, int GainHero2, int GainHero3, int GainHero4, int GainHero5)
	{
        var dic = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "DunLV", string.Format("{0}", DunLV) },
            { "Clear", string.Format("{0}", Clear) },
            { "Simul", string.Format("{0}", Simul) },
            { "Playtime", string.Format("{0}", Playtime) },
            { "Autoskill", string.Format("{0}", Autoskill) },
            { "AutoExplore", string.Format("{0}", AutoExplore) },
            { "PlaySpeed", string.Format("{0}", PlaySpeed) },
            { "SurviveHero", string.Format("{0}", SurviveHero) },
            { "FriendCall", string.Format("{0}", FriendCall) }
        };

        var dic2 = new Dictionary<string, string >()
        {
            { "UserLevel", string.Format("{0}", UserLevel)},
            { "DunLV", string.Format("{0}", DunLV) },
            { "Clear", string.Format("{0}", Clear) },
            { "GainGold", string.Format("{0}", GainGold) },
            { "GainGem", string.Format("{0}", GainGem) },
            { "GainHero1", string.Format("{0}", GainHero1) },
            { "GainHero2", string.Format("{0}", GainHero2) },
            { "GainHero3", string.Format("{0}", GainHero3) },
            { "GainHero4", string.Format("{0}", GainHero4) },
            { "GainHero5", string.Format("{0}", GainHero5) }
        };

		// The main event is sent first, immediately followed by its Detail event.
		logEvent("Event Dungeon", dic);
		logEvent("Event Dungeon Detail", dic2);
	}

	/// <summary>
	/// Same layout as EventDungeon; only the two event names differ.
	/// </summary>
	public void ScenarioDungeon(int UserLevel, int DunLV, int Clear, int Simul, int Playtime, int Autoskill, int AutoExplore, int PlaySpeed, int SurviveHero, int FriendCall, int GainGold, int GainGem, int GainHero1, int GainHero2, int GainHero3, int GainHero4, int GainHero5)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "Simul", string.Format("{0}", Simul) },
			{ "Playtime", string.Format("{0}", Playtime) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "AutoExplore", string.Format("{0}", AutoExplore) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "SurviveHero", string.Format("{0}", SurviveHero) },
			{ "FriendCall", string.Format("{0}", FriendCall) }
		};

		var dic2 = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainGem", string.Format("{0}", GainGem) },
			{ "GainHero1", string.Format("{0}", GainHero1) },
			{ "GainHero2", string.Format("{0}", GainHero2) },
			{ "GainHero3", string.Format("{0}", GainHero3) },
			{ "GainHero4", string.Format("{0}", GainHero4) },
			{ "GainHero5", string.Format("{0}", GainHero5) }
		};

		logEvent("Scenario Dungeon", dic);
		logEvent("Scenario Dungeon Detail", dic2);
	}

	/// <summary>
	/// Identifies the dungeon by the string DunName instead of a level; otherwise it uses the same
	/// two-event layout as EventDungeon.
	/// </summary>
	public void SoulDungeon(int UserLevel, string DunName, int Clear, int Simul, int Playtime, int Autoskill, int AutoExplore, int PlaySpeed, int SurviveHero, int FriendCall, int GainGold, int GainGem, int GainHero1, int GainHero2, int GainHero3, int GainHero4, int GainHero5)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunName", string.Format("{0}", DunName) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "Simul", string.Format("{0}", Simul) },
			{ "Playtime", string.Format("{0}", Playtime) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "AutoExplore", string.Format("{0}", AutoExplore) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "SurviveHero", string.Format("{0}", SurviveHero) },
			{ "FriendCall", string.Format("{0}", FriendCall) }
		};

		var dic2 = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunName", string.Format("{0}", DunName) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainGem", string.Format("{0}", GainGem) },
			{ "GainHero1", string.Format("{0}", GainHero1) },
			{ "GainHero2", string.Format("{0}", GainHero2) },
			{ "GainHero3", string.Format("{0}", GainHero3) },
			{ "GainHero4", string.Format("{0}", GainHero4) },
			{ "GainHero5", string.Format("{0}", GainHero5) }
		};

		logEvent("Soul Dungeon", dic);
		logEvent("Soul Dungeon Detail", dic2);
	}

	/// <summary>
	/// Logged under the names "Elite Dungeon" and "Elite Dungeon Detail". The Detail event lists
	/// six equipment values, GainEquip1 to GainEquip6, where the hero dungeons list heroes.
	/// </summary>
	public void EquipDungeon(int UserLevel, int DunLV, int Clear, int Simul, int Playtime, int Autoskill, int AutoExplore, int PlaySpeed, int SurviveHero, int FriendCall, int GainGold, int GainGem, int GainEquip1, int GainEquip2, int GainEquip3, int GainEquip4, int GainEquip5, int GainEquip6)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "Simul", string.Format("{0}", Simul) },
			{ "Playtime", string.Format("{0}", Playtime) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "AutoExplore", string.Format("{0}", AutoExplore) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "SurviveHero", string.Format("{0}", SurviveHero) },
			{ "FriendCall", string.Format("{0}", FriendCall) }
		};

		var dic2 = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainEquip1", string.Format("{0}", GainEquip1) },
			{ "GainEquip2", string.Format("{0}", GainEquip2) },
			{ "GainEquip3", string.Format("{0}", GainEquip3) },
			{ "GainEquip4", string.Format("{0}", GainEquip4) },
			{ "GainEquip5", string.Format("{0}", GainEquip5) },
			{ "GainEquip6", string.Format("{0}", GainEquip6) }
		};

		logEvent("Elite Dungeon", dic);
		logEvent("Elite Dungeon Detail", dic2);
	}

	/// <summary>
	/// Takes only GainEquip4 to GainEquip6, so its Detail event has eight keys, all of them sent.
	/// </summary>
	public void ElementDungeon(int UserLevel, int DunLV, int Clear, int Simul, int Playtime, int Autoskill, int AutoExplore, int PlaySpeed, int SurviveHero, int FriendCall, int GainGold, int GainGem, int GainEquip4, int GainEquip5, int GainEquip6)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "Simul", string.Format("{0}", Simul) },
			{ "Playtime", string.Format("{0}", Playtime) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "AutoExplore", string.Format("{0}", AutoExplore) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "SurviveHero", string.Format("{0}", SurviveHero) },
			{ "FriendCall", string.Format("{0}", FriendCall) }
		};

		var dic2 = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainGem", string.Format("{0}", GainGem) },
			{ "GainEquip4", string.Format("{0}", GainEquip4) },
			{ "GainEquip5", string.Format("{0}", GainEquip5) },
			{ "GainEquip6", string.Format("{0}", GainEquip6) },
		};

		logEvent("Element Dungeon", dic);
		logEvent("Element Dungeon Detail", dic2);
	}

	/// <summary>
	/// Class is a string and is sent as given; a null Class becomes an empty string through
	/// string.Format. There is no Detail event.
	/// </summary>
	public void PVP(int UserLevel, string Class, int Clear, int Playtime, int PlaySpeed, int SurviveHero)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "Class", string.Format("{0}", Class) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "Playtime", string.Format("{0}", Playtime) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "SurviveHero", string.Format("{0}", SurviveHero) },
		};

		logEvent("PVP", dic);
	}

	/// <summary>
	/// The GainHero2 to GainHero6 arguments are sent under the keys GainEther2 to GainEther6, so
	/// the Detail event carries Ether keys, not Hero keys. The play event has seven keys and no
	/// Simul, AutoExplore or FriendCall entries.
	/// </summary>
	public void Supermon(int UserLevel, int DunLV, int Clear, int Playtime, int Autoskill, int PlaySpeed, int SurviveHero, int GainGold, int GainHero2, int GainHero3, int GainHero4, int GainHero5, int GainHero6)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "Playtime", string.Format("{0}", Playtime) },
			{ "Autoskill", string.Format("{0}", Autoskill) },
			{ "PlaySpeed", string.Format("{0}", PlaySpeed) },
			{ "SurviveHero", string.Format("{0}", SurviveHero) },
		};

		var dic2 = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "DunLV", string.Format("{0}", DunLV) },
			{ "Clear", string.Format("{0}", Clear) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainEther2", string.Format("{0}", GainHero2) },
			{ "GainEther3", string.Format("{0}", GainHero3) },
			{ "GainEther4", string.Format("{0}", GainHero4) },
			{ "GainEther5", string.Format("{0}", GainHero5) },
			{ "GainEther6", string.Format("{0}", GainHero6) }
		};

		logEvent("Supermon", dic);
		logEvent("Supermon Detail", dic2);
	}

	//------------------------------
	// Plot
	//------------------------------
	public void Scenario(int UserLevel, string Scene, int SkipPage, int Status)
	{
		// Scene is the only text field; SkipPage and Status are sent as their integer text.
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "Scene", string.Format("{0}", Scene) },
			{ "SkipPage", string.Format("{0}", SkipPage) },
			{ "Status", string.Format("{0}", Status) }
		};

		logEvent("Scenario", dic);
	}

	/// <summary>
	/// The received and sent amounts go into one event, so a single call reports both directions.
	/// </summary>
	public void Friend(int UserLevel, int GetEssense, int SendEssense)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "GetEssense", string.Format("{0}", GetEssense) },
			{ "SendEssense", string.Format("{0}", SendEssense) }
		};

		logEvent("Friend", dic);
	}

	/// <summary>
	/// Logged under the name "Quest &amp; Achievement". Its reward keys run from GainHero1 to
	/// GainHero6, one more than the hero dungeon reports.
	/// </summary>
	public void QuestAchievement(int UserLevel, int Index, int GainGold, int GainGem, int GainHero1, int GainHero2, int GainHero3, int GainHero4, int GainHero5, int GainHero6)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "Index", string.Format("{0}", Index) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainGem", string.Format("{0}", GainGem) },
			{ "GainHero1", string.Format("{0}", GainHero1) },
			{ "GainHero2", string.Format("{0}", GainHero2) },
			{ "GainHero3", string.Format("{0}", GainHero3) },
			{ "GainHero4", string.Format("{0}", GainHero4) },
			{ "GainHero5", string.Format("{0}", GainHero5) },
			{ "GainHero6", string.Format("{0}", GainHero6) }
		};

		logEvent("Quest & Achievement", dic);
	}

	//------------------------------
	// Profit and Loss
	//------------------------------
	public void Gain(int UserLevel, string Event, int GainGold, int GainGem, int GainHero1, int GainHero2, int GainHero3, int GainHero4, int GainHero5, int GainHero6, int GainStoneGrade, int GainStoneCount)
	{
		// The main event holds ten keys. The stone grade and count go into a separate "Gain
		// Detail" event that carries neither UserLevel nor Event, so it has only those two keys.
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "Event", string.Format("{0}", Event) },
			{ "GainGold", string.Format("{0}", GainGold) },
			{ "GainGem", string.Format("{0}", GainGem) },
			{ "GainHero1", string.Format("{0}", GainHero1) },
			{ "GainHero2", string.Format("{0}", GainHero2) },
			{ "GainHero3", string.Format("{0}", GainHero3) },
			{ "GainHero4", string.Format("{0}", GainHero4) },
			{ "GainHero5", string.Format("{0}", GainHero5) },
			{ "GainHero6", string.Format("{0}", GainHero6) },
		};

		var dic2 = new Dictionary<string, string >()
		{
			{ "GainStoneGrade", string.Format("{0}", GainStoneGrade) },
			{ "GainStoneCount", string.Format("{0}", GainStoneCount) }
		};

		logEvent("Gain", dic);
		logEvent("Gain Detail", dic2);
	}

	/// <summary>
	/// Mirrors Gain for costs, with SpentHero1 to SpentHero6, but has no Detail event and no stone
	/// fields.
	/// </summary>
	public void Spent(int UserLevel, string Event, int SpentGold, int SpentGem, int SpentHero1, int SpentHero2, int SpentHero3, int SpentHero4, int SpentHero5, int SpentHero6)
	{
		var dic = new Dictionary<string, string >()
		{
			{ "UserLevel", string.Format("{0}", UserLevel)},
			{ "Event", string.Format("{0}", Event) },
			{ "SpentGold", string.Format("{0}", SpentGold) },
			{ "SpentGem", string.Format("{0}", SpentGem) },
			{ "SpentHero1", string.Format("{0}", SpentHero1) },
			{ "SpentHero2", string.Format("{0}", SpentHero2) },
			{ "SpentHero3", string.Format("{0}", SpentHero3) },
			{ "SpentHero4", string.Format("{0}", SpentHero4) },
			{ "SpentHero5", string.Format("{0}", SpentHero5) },
			{ "SpentHero6", string.Format("{0}", SpentHero6) },
		};

		logEvent("Spent", dic);
	}

    //--------------Application----------
    public void OnApplicationQuit()
    {
        // These two methods share Unity's message names, but the class is not a MonoBehaviour, so
        // Unity does not send them here; they run only when called explicitly. Quit closes the
        // session and does not reopen it.
        FlurryAgent.Instance.onEndSession();
    }

    /// <summary>
    /// When pause is true, the session ends. When it is false, a new session starts with the key
    /// read through _instance, so the singleton must already exist. The resume path does not repeat
    /// the getter's onPageView or setLogEnabled calls.
    /// </summary>
    public void OnApplicationPause(bool pause)
    {

        if (pause)
        {
            FlurryAgent.Instance.onEndSession();
        }
        else
        {
            FlurryAgent.Instance.onStartSession(_instance.FLURRY_API);
        }
    }

}
