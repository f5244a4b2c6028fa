/*
 * Provides a developer cheat panel in the main scene. Start clones the buttonCheat template into a
 * grid of buttons, each bound by method name to a handler, and a text box runs typed commands.
 * With bUseServer set, the currency and item cheats go to the server through NSend_ReqCheat.
 * RecvEvent, registered with P3NetworkMgr only while the component is enabled, then applies the
 * returned value and shows a message. Offline, the handlers change P3GameMgr fields directly and
 * clamp some of them. Typed input other than "puzzle" is forwarded as a GM command online and
 * parsed locally only offline.
 */
using UnityEngine;
using Assets.Handlers;
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using System.IO;
using ExitGames.Client.Photon;

public class PanelCheatMgr : MonoBehaviour
{	
	public GameObject buttonCheat;
	public UILabel	  labelInputCommand;
	public GameObject goPanelViewCommandExplain;
	
	P3NetworkMgr _networkMgr;
	
	SystemMsgMgr _SMMgr;
	
	string		_inputCommand;
	
	/// <summary>
	/// Per-click amounts; Start also builds the button captions from these values.
	/// </summary>
	int iGoldValue = 10000;
	int iJewelValue = 100;
	int iBPValue = 10;
	int iDPValue = 100;
	int iElementValue = 999;
	int iMaterialValue = 999;
	int iHeroEnchantStoneValue = 999;

	void Awake()
	{
		_networkMgr = P3NetworkMgr.Instance;
		_SMMgr = SystemMsgMgr.Instance.Init (null);
		
		if(goPanelViewCommandExplain.activeSelf) goPanelViewCommandExplain.SetActive(false);
		
		// 그냥 예전 구버전에서 안보이게하자.
		buttonCheat.transform.localPosition = new Vector3(9999f, 0f, 0f);
		
		return;
	} // end Awake()
	
	// On
	void OnEnable()
	{
		if(_networkMgr != null) {
			// Registering on enable and clearing on disable means server responses reach RecvEvent
			// only while this panel is active.
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Cheat, new P3NetworkServerResponseHandler.PacketFunc(this.RecvEvent));
		}
		
		return;
	} // end OnEnable()
	
	// Off
	void OnDisable()
	{
		if(_networkMgr != null) {
			_networkMgr.SetNetworkObject(eNetworkObjectType.MainScene_Cheat, null);
		}
		
		return;
	} // end OnDisable()
	
	// Use this for initialization
	void Start ()
	{
		// 버튼 치트 메뉴 추가.
		AddNewCheatButton("골드 +" + iGoldValue.ToString(), "goldPlus");
		AddNewCheatButton("골드 -" + iGoldValue.ToString(), "goldMinus");
		AddNewCheatButton("보석 +" + iJewelValue.ToString(), "jewelPlus");
		AddNewCheatButton("보석 -" + iJewelValue.ToString(), "jewelMinus");
		AddNewCheatButton("BP +" + iBPValue.ToString(), "BPPlus");
		AddNewCheatButton("BP -" + iBPValue.ToString(), "BPMinus");
		AddNewCheatButton("DP +" + iDPValue.ToString(), "DPPlus");
		AddNewCheatButton("DP -" + iDPValue.ToString(), "DPMinus");
		AddNewCheatButton("정수\n모두 " + iElementValue.ToString(), "ElementAll");
		AddNewCheatButton("영웅강화석\n모두 " + iHeroEnchantStoneValue.ToString(), "HeroEnchantStoneAll");
		
		// The floor, tutorial and scenario buttons are added only offline; the online branch adds
		// nothing.
		if(P3GlobalDatas.bUseServer) {
			// 온라인 모드에서는 서버 webapi로 처리하기 때문에 굳이 필요는 없지만.
		} else {
			AddNewCheatButton("모든층개방\n(오프라인)", "FloorAllClear");
			AddNewCheatButton("모든층닫기\n(오프라인)", "FloorAllClearReset");
			AddNewCheatButton("튜토리얼초기화", "ClearTutorial");
			AddNewCheatButton("시나리오초기화\n(오프라인)", "ClearScenario");
		}
		AddNewCheatButton("영웅애니테스트", "TestHeroAni");
		AddNewCheatButton("몹애니테스트", "TestMobAni");
		AddNewCheatButton("로그인씬으로", "ToLoginScene");
		
		// 과거 구버전 치트 버튼 프리팹은 이제 더이상 사용하지 않으므로 감춤.
		buttonCheat.SetActive(false);
		
		return;
	} // end Start()
	
	/// <summary>
	/// Running index of added buttons; AddNewCheatButton uses it for grid placement and increments
	/// it after each one.
	/// </summary>
	int cheatMenuCount = 0;
	private void AddNewCheatButton( string text, string callback ) {
		GameObject newbtn = Util.AddPrefabsObject(buttonCheat, buttonCheat.transform.parent);
		
		newbtn.GetComponentInChildren<UILabel>().text = text;
		newbtn.GetComponent<UIButton>().onClick.Clear();
		// The old click list is cleared and one delegate is bound by method name on this
		// component, so each callback string must match a method name here exactly.
		newbtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(this, callback));
		// Four columns 180 apart starting at x -270 and rows 86 apart going down from y 400. For
		// example, the sixth button (count 5) lands in column 1, row 1, at x -90, y 314.
		newbtn.transform.localPosition = new Vector3(-270 + 180 * (cheatMenuCount%4), 400 - (cheatMenuCount/4)*86, -1f);
		++cheatMenuCount;
	}

	public void Init ()
	{
		if (goPanelViewCommandExplain.activeSelf)
			goPanelViewCommandExplain.SetActive (false);
	} // end Init()
	
	void CloseMessage()
	{
		_SMMgr.CloseMessage (); 
	} // end CloseMessage()
	
	void none() {}

#region 커맨드
	//커맨드.
	void OnClicked_ViewCommand()
	{
		if (!goPanelViewCommandExplain.activeSelf)
			goPanelViewCommandExplain.SetActive (true);
	}
	
	//커맨드 패널 닫기
	void OnClicked_PanelViewCommandClose()
	{
		if (goPanelViewCommandExplain.activeSelf)
			goPanelViewCommandExplain.SetActive (false);
	}
	
	//커맨드 입력
	void OnClicked_RunCommand()
	{
		OnSubmit(labelInputCommand.text);
	}
	
	void OnSubmit(string inputString)
	{
		// Online, any input except exactly "puzzle" is sent to the server as-is, including an
		// empty string, and nothing is parsed locally.
		if (P3GlobalDatas.bUseServer && inputString.CompareTo("puzzle") != 0) {
			P3NetworkMgr.Instance.controller.ReqGMCommand(inputString);
			return;
		}
		
		_inputCommand = inputString;

		if (_inputCommand == string.Empty) return;

		// Splitting on single spaces means repeated spaces produce empty entries, and those count
		// toward the length checks below.
		string[] commands = _inputCommand.Split (' ');

		if (commands.Length < 1)
			return;

		switch (commands [0]) {
		case "summon":
			// Accepts an id and an optional count, e.g. "summon 105 3" summons id 105 three times.
			// A count that fails to parse becomes 0 through TryParse, so the loop never runs. A
			// bad id does nothing at all.
			if (commands.Length < 2 || commands.Length > 3)
				return;

			int testID = 0;					// 영웅의 id.
			if (int.TryParse(commands[1], out testID)) {
				int addCount = 1;
				if (commands.Length >= 3)
					int.TryParse(commands[2], out addCount);
								
				P3Character newHero = null;
				
				for(int addHeroNum = 1; addHeroNum <= addCount; ++addHeroNum)
				{
					newHero = P3GameMgr.Instance.SummonNewCharacter(testID, false);

					// 추가된 영웅을 파티리스트 UI에 보이도록.
					if(P3GlobalDatas.bShowPartyMemberOnlyInRoom) {
						// 방 꾸미기 씬에서는 여기서는 안하고 위임.
					} else {
						if(newHero != null) {
							if(P3GlobalDatas.scriptPanelRoomMgr!=null) {
								P3GlobalDatas.scriptPanelRoomMgr.AddNewRoomCharacter(newHero, false);
								RoomCharacterMgr roomCharMgr = P3GlobalDatas.scriptPanelRoomMgr.GetRoomCharacterMgr(newHero.iSN);
								roomCharMgr.AniObjectToMgr();
							}

							// 방금 새로 뽑힌 영웅을 자동으로 선택해줌.
							P3GlobalDatas.currSelectedCharacter = newHero;
						}
					}
				
					if(P3GlobalDatas.scriptUIPartyMgr!=null) {
						P3GlobalDatas.scriptUIPartyMgr.UpdatePartyInfo(0);
					}
				}

				// The message names only the last summoned hero; it is not shown when the last
				// summon returned null or the count was zero.
				if(newHero != null) {
					_SMMgr.ShowMessage(Util.NSL("영웅 소환 완료", string.Empty),
									   string.Format(Util.NSL("{0}의 소환이 완료되었습니다.", string.Empty), newHero.tiCharacter.NSL_name()),
					                   gameObject, "CloseMessage");
				}
			}
			break;
		case "resetquest":
			P3GameMgr.Instance.questMgr.Reset();
			_SMMgr.ShowMessage(Util.NSL("퀘스트 초기화 완료", string.Empty), Util.NSL("퀘스트 초기화가 완료되었습니다. 프로그램을 완전종료후 재실행하세요.", string.Empty), gameObject, "CloseMessage");
			break;

		case "puzzle":
			string message = Util.NSL("퍼즐 테스트가 활성화 되었습니다.", string.Empty);
			if (P3GlobalDatas.bPuzzleTest) {
				message = Util.NSL("퍼즐 테스트가 비활성화 되었습니다.", string.Empty);
			}
			// The message is picked before the flag flips, so it describes the new state.
			P3GlobalDatas.bPuzzleTest = !P3GlobalDatas.bPuzzleTest;

			_SMMgr.ShowMessage(Util.NSL("퍼즐 테스트", string.Empty), message, gameObject, "CloseMessage");
			break;

		case "resetassist":
		{
			foreach(P3AssistHero hero in P3GameMgr.Instance.listAssist)
			{
				// Marks every assist hero usable from the current local time.
				hero.dtUsableTime = DateTime.Now;
			}
		}
			break;
		case "resetsuperboss":
		{
			foreach(P3SuperBoss superBoss in P3GameMgr.Instance.superBossMgr.listSuperBosses)
			{
				// Each boss is reinitialized through SetInfo with its own dungeon index.
				superBoss.SetInfo((int)superBoss.iDungeonSuperBossIndex);
			}
			break;
		}
		default:
			break;
		}
	}
#endregion

#region 테스트
	void goldPlus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_Gold, iGoldValue);
		} else {
			// Offline gold is capped at 999999999 after adding and floored at 0 after subtracting.
			// Jewels are capped at 99999. BP and DP only have the floor at 0.
			P3GameMgr.Instance.iGold += iGoldValue;
			if ((int)P3GameMgr.Instance.iGold > 999999999)
			{
				P3GameMgr.Instance.iGold = 999999999;
			}
			P3GlobalDatas.UpdateGold ();
		}
		return;
	}

	void goldMinus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(false, dralelor.eCheat.eCheat_Gold, iGoldValue);
		} else {
			P3GameMgr.Instance.iGold -= iGoldValue;
			if ((int)P3GameMgr.Instance.iGold < 0)
			{
				P3GameMgr.Instance.iGold = 0;
			}
			P3GlobalDatas.UpdateGold ();
		}
	}
	
	void jewelPlus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_Jewel, iJewelValue);
		} else {
			P3GameMgr.Instance.iJewel += iJewelValue;
			if ((int)P3GameMgr.Instance.iJewel > 99999)
			{
				P3GameMgr.Instance.iJewel = 99999;
			}
			P3GlobalDatas.UpdateJewel ();
		}
	}

	void jewelMinus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(false, dralelor.eCheat.eCheat_Jewel, iJewelValue);
		} else {
			P3GameMgr.Instance.iJewel -= iJewelValue;
			if ((int)P3GameMgr.Instance.iJewel < 0)
			{
				P3GameMgr.Instance.iJewel = 0;
			}
			P3GlobalDatas.UpdateJewel ();
		}
	}

	void BPPlus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_BP, iBPValue);
		} else {
			P3GameMgr.Instance.iBP += iBPValue;
			P3GlobalDatas.UpdateBP ();
		}
	}
	
	void BPMinus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(false, dralelor.eCheat.eCheat_BP, iBPValue);
		} else {
			P3GameMgr.Instance.iBP -= iBPValue;
			if (P3GameMgr.Instance.iBP < 0)
			{
				P3GameMgr.Instance.iBP = 0;
			}
			P3GlobalDatas.UpdateBP ();
		}
	}

	void DPPlus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_DP, iDPValue);
		} else {
			P3GameMgr.Instance.iDP += iDPValue;
			P3GlobalDatas.UpdateDP ();
		}
	}
	
	void DPMinus()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(false, dralelor.eCheat.eCheat_DP, iDPValue);
		} else {
			P3GameMgr.Instance.iDP -= iDPValue;
			if (P3GameMgr.Instance.iDP < 0)
			{
				P3GameMgr.Instance.iDP = 0;
			}
			P3GlobalDatas.UpdateDP ();
		}
	}

	void ElementAll()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_Element, iElementValue);
		} else {
			for (int i = 1; i < 7; i++)
			{
				// Only indices 1 through 6 are set; index 0 is left as it was.
				P3GameMgr.Instance.aElements[i] = iElementValue;
			}
		}
	}

	void MaterialAll()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_Material, iMaterialValue);
		} else {
			for (int i = 1; i < 11; i++)
			{
				P3GameMgr.Instance.aMaterials[i] = iMaterialValue;
			}
		}
	}
	
	void HeroEnchantStoneAll()
	{
		if(P3GlobalDatas.bUseServer) {
			NSend_ReqCheat(true, dralelor.eCheat.eCheat_EnchantStone, iMaterialValue);
		} else {
			// Offline this covers index 1 to the end of the array, while the server response path
			// sets only indices 1 through 6.
			for (int i = 1; i < P3GameMgr.Instance.aHeroEnchantStones.Length; i++)
			{
				P3GameMgr.Instance.aHeroEnchantStones[i] = iMaterialValue;
			}
		}
	}
	
	void FloorAllClear()
	{
		if(P3GlobalDatas.bUseServer) {
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty),
					Util.NSL("온라인 모드에서는 커맨드 명령어를 사용하세요.", string.Empty),
					SystemMsgMgr.Instance.gameObject, "CloseMessage");
			return;
		}
			
		#region 무한의 탑 클리어
		// Highest floor among dungeon rows with tower_type 1, read through ids 1 to count; it
		// becomes the cleared floor for tower index 1 only.
		int iMax = 0;
		
		int count = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
		for (int i = 1; i <= count ; ++i)
		{
			P3TIDungeon tiDungeon = (P3TIDungeon)P3TableMgr.Instance.GetData( eTableType.Dungeon, i );
			if(tiDungeon.tower_type == 1) {
				if(iMax < tiDungeon.floor) {
					iMax = tiDungeon.floor;
				}
			}
		}
		
		// 파일 세이브 데이터 변경.
		P3GameMgr.Instance.aClearedMaxFloor[1] = iMax;
		
		#endregion
		
		#region 업적 클리어
		count = P3TableMgr.Instance.GetCount( eTableType.Achievement );
		for (int i = 1; i <= count ; ++i)
		{
			P3TIAchievement tiAchievement = (P3TIAchievement)P3TableMgr.Instance.GetData( eTableType.Achievement, i );
			// Only rows whose req_func equals 19 are changed, and each is set to RewardComplete
			// through its id in dicAchievement.
			if(tiAchievement.req_func != 19) {
				continue;
			}
			
			// 파일 세이브 데이터 변경.
			P3GameMgr.Instance.achievementMgr.dicAchievement[tiAchievement.id].state = eAchievementState.RewardComplete;
		}
		#endregion
		
		return;
	} // end FloorAllClear()
	
	void FloorAllClearReset()
	{
		if(P3GlobalDatas.bUseServer) {
			SystemMsgMgr.Instance.ShowMessage(Util.NSL("알림", string.Empty),
					Util.NSL("온라인 모드에서는 커맨드 명령어를 사용하세요.", string.Empty),
					SystemMsgMgr.Instance.gameObject, "CloseMessage");
			return;
		}
		
		#region 무한의 탑 초기화
		// All 16 entries are reset to floor 1, not just the one FloorAllClear sets.
		for(int i = 0; i < 16; ++i) {
			P3GameMgr.Instance.aClearedMaxFloor[i] = 1;
		}
		#endregion
		
		#region 업적 초기화
		// 업적은 무한의 탑 1층으로 초기화 뿐임.
		int count = P3TableMgr.Instance.GetCount( eTableType.Achievement );
		for (int i = 1; i <= count ; ++i)
		{
			P3TIAchievement tiAchievement = (P3TIAchievement)P3TableMgr.Instance.GetData( eTableType.Achievement, i );
			if(tiAchievement.req_func != 19) {
				continue;
			}
			
			// The same req_func filter as FloorAllClear, this time returning those achievements to
			// Open.
			P3GameMgr.Instance.achievementMgr.dicAchievement[tiAchievement.id].state = eAchievementState.Open;			
		}
		#endregion
		
		return;
	} // end FloorAllClearReset()
	
	void TestHeroAni()
	{
		PanelBorderMgr.Instance.ChangeScene("TestHeroSwapTexture", false);
		return;
	} // end TestHeroAni()
	
	void TestMobAni()
	{
		PanelBorderMgr.Instance.ChangeScene("TestMonsterSwapTexture", false);
		return;
	} // end TestMobAni()
	
	void ToLoginScene()
	{
		// 일단 저장.
		P3GameMgr.Instance.Save();
		
		PanelBorderMgr.Instance.ChangeScene("LoginScene", false);
		return;
	} // end ToLoginScene
	
	void ToWaveScene()
	{
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eWave;
		
		// 일단 저장.
		P3GameMgr.Instance.Save();
		
		PanelBorderMgr.Instance.ChangeScene("WaveScene", false);
		return;
	} // end ToWaveScene()
	
	void ToDevileCastleScene()
	{
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eCastle;
		
		// 일단 저장.
		P3GameMgr.Instance.Save();
		
		PanelBorderMgr.Instance.ChangeScene("CastleScene", false);
		return;
	} // end ToDevileCastleScene()
	
	void ToGaintScene()
	{
		P3GlobalDatas.BattleSceneType = BattleSceneDefine.cSceneType.eGiantBoss;
		
		// 일단 저장.
		P3GameMgr.Instance.Save();
		
		PanelBorderMgr.Instance.ChangeScene("GaintBossScene", false);
		return;
	} // end ToGaintScene()
	
	void ClearTutorial()
	{
		P3TutorialMgr.ClearAndSave();
		return;
	} // end ClearTutorial()
	
	void ClearScenario()
	{
		P3GameMgr.Instance.bScenarioProloguePlayed = false;
		// Both prologue and epilogue indices go back to -1, together with the played flag, so
		// scenario progress reads as not started.
		P3GameMgr.Instance.iLastScenarioPrologue = -1;
		P3GameMgr.Instance.iLastScenarioEpilogue = -1;
		return;
	} // end ClearScenario()
	
#endregion


#region 네트워크 통신
	private void NSend_ReqCheat( bool is_add, dralelor.eCheat cheatType, int iValue )
	{
		// Only sends the request; the new value arrives later through RecvEvent.
		_networkMgr.controller.ReqCheat(is_add, (int)cheatType, iValue);
		
		Debug.Log (string.Format("NSend : ReqCheat : isAdd:{0}, Type:{1}, Value:{2}", is_add, cheatType, iValue));
		return;
	} // end NSend_ReqCheat()

	public void RecvEvent( OperationResponse response )
	{
		// Parameter 1 holds the protobuf payload bytes and parameter 2 the operation code that
		// selects how to decode them.
		MemoryStream stream = new MemoryStream((byte[])response.Parameters[(byte)1]);
		
		switch((int)response.Parameters[(byte)2])
		{
		case (int)eNetworkOperCode.ResCheat:
		{
			dralelor.ResCheat res = P3ProtoBufSerializer.Deserialize<dralelor.ResCheat>(stream);
			Debug.Log("RES_CHEAT result =[" + res.result + "]");
			
			if(res.result == dralelor.ResCheat.ResultCode.eResult_OK) {
				switch(res.type) {
					case dralelor.eCheat.eCheat_Gold:
						// The server returns the resulting total, not the change, so it replaces
						// the local value; the completion message shows that total as current.
						P3GameMgr.Instance.iGold = res.value ;
						P3GlobalDatas.UpdateGold();								
						break;
				
					case dralelor.eCheat.eCheat_Jewel:
						P3GameMgr.Instance.iJewel = res.value ;
						P3GlobalDatas.UpdateJewel();						
						break;
				
					case dralelor.eCheat.eCheat_BP:
						// BP and DP go through the P3GameMgr update methods rather than direct
						// field writes.
						P3GameMgr.Instance.UpdateBP(res.value);						
						break;
				
					case dralelor.eCheat.eCheat_DP:
						P3GameMgr.Instance.UpdateDP(res.value);						
						break;
				
					case dralelor.eCheat.eCheat_Element:
						for (int i = 1; i < 7; i++)
						{
							P3GameMgr.Instance.aElements[i] = res.value;
						}
						break;
				
					case dralelor.eCheat.eCheat_Material:
						for (int i = 1; i < 11; i++)
						{
							P3GameMgr.Instance.aMaterials[i] = res.value;
						}
						break;
				
					case dralelor.eCheat.eCheat_EnchantStone:
						for(int i = 1; i < 7; i++)
						{
							P3GameMgr.Instance.aHeroEnchantStones[i] = res.value;
						}
						break;
					default:
						break;
				};
				
				_SMMgr.ShowMessage (Util.NSL("치트 명령 실행 완료", string.Empty),
					string.Format("{0}의 값이 변경되었습니다.\n\n현재 : {1}", P3String.GetCheatTypeNameString(res.type), res.value)
					, _SMMgr.gameObject, "CloseMessage");
			}
			else
			{
				// Only UnknownProblem gets explanatory text; any other failure code shows the
				// error with an empty message.
				string message = string.Empty;
				
				switch(res.result) 
				{
				case dralelor.ResCheat.ResultCode.eResult_UnknownProblem:
					message = Util.NSL("알려지지 않은 문제가 발생했습니다.", string.Empty);
					break;
				default:
					break;
				}
			
				P3GlobalEventMgr.Instance.ShowNetworkErrorMessage(
						Util.NSL("치트 실행 실패", string.Empty),
						message, false);
			}

			break;
		}
		default:
		{
			// Unrecognized operation codes are only logged.
			Debug.Log("Error : Unknown Protocol[" + (int)response.Parameters[(byte)2] + "]");
			break;
		}
		}
		
		return;
	} // end RecvEvent()
#endregion
	
} // end public class PanelCheatMgr : MonoBehaviour
