/*
 * Runs linked tutorial chains for skill enchanting, user skill, hero evolution (normal, then
 * ether) and PVP, with reward steps between them. Each step shows a text box and a highlight
 * through ShowSelectBox, passing the next step's method name as a string, so renaming any step
 * method means updating every string that names it. Steps that act on another panel send it a
 * Unity message, then either wait a fixed delay with Invoke or register a continue step with
 * SetTutorialContinueInfo to resume when that panel's action completes. A chain ends by calling
 * CheckAndShowTutorial with the next tutorial type. Reward steps either ask the server or, when
 * bUseServer is off, build a mailbox letter locally.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using SmoothMoves;
using UnityEngine;
using Object = UnityEngine.Object;

public partial class PanelTutorialMgr : MonoBehaviour
{
	/// <summary>
	/// Entry of the skill-enchant chain; the text box and highlight are set up together, and the
	/// string names the step run when the highlight is acted on.
	/// </summary>
	private void Tutorial_SkillEnchant__Show_SkillEnchant1()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("모든 스킬은 SP와 골드를 소비하여 강화할 수 있어요. 단 해당 영웅의 레벨을 초과할 수는 없어요.", "일본: 모든 스킬은 SP (스킬 포인트)와 골드를 소비하여 강화합니다. 그러나 그 HERO의 레벨을 초과 할 수는 없습니다. "));
		ShowSelectBox(0, -78, 560, 100, base.gameObject, "Tutorial_SkillEnchant__Show_SP");
	}
	private void Tutorial_SkillEnchant__Show_SP()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("강화에 사용되는 SP는 이 곳에 표시됩니다. 이번엔 골드는 소모되지 않으니 강화하기를 눌러보세요.", "강화에 사용하는 SP (스킬 포인트)는 여기에 표시됩니다. 이번에는 특별히 골드가 소모되지 않기 때문에, 강화를 탭 해 보세요."));
		ShowSelectBox(-220, 568, 200, 80, base.gameObject, "Tutorial_SkillEnchant__Show_SkillEnchantButton");
	}
	private void Tutorial_SkillEnchant__Show_SkillEnchantButton()
	{
		// The text box is closed so that only the enchant-button highlight remains on screen.
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(0, -570, 240, 106, base.gameObject, "Tutorial_SkillEnchant__Click_SkillEnchantButton", false);
	}
	private void Tutorial_SkillEnchant__Click_SkillEnchantButton()
	{
		// The continue step is registered before the click is forwarded, so it is already in place
		// when the enchant manager reports completion; RequireReceiver makes Unity log an error if
		// no receiver for OnClicked_SkillEnchant exists.
		SetTutorialContinueInfo(base.gameObject, "Tutorial_SkillEnchant__Continue_SkillEnchantComplete");
		P3GlobalDatas.scriptPanelSkillMgr.scriptUISkillEnchantMgr.SendMessage("OnClicked_SkillEnchant", SendMessageOptions.RequireReceiver);
	}
	private void Tutorial_SkillEnchant__Continue_SkillEnchantComplete()
	{
		// The enchant tutorial is flagged as done as soon as the enchant completes, before the
		// half-second delay that leads to the result explanation.
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.SkillEnchant);
		Invoke("Tutorial_SkillEnchant__Show_SkillEnchantResult", 0.5f);
	}
	/// <summary>
	/// Public, unlike the steps: the caller supplies the target object and message, so the
	/// highlight reports back to the caller rather than to this manager, and it uses the variant
	/// shown over system messages.
	/// </summary>
	public void Tutorial_LastDungeon(GameObject go, string sendmessage)
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("플레이해 줘서 고마워！플레이 가능한 스토리는 아직 여기까지야. 다음은 비 정기적으로 경신되니 매일 체크 해야해~！",String.Empty));
		ShowSelectBoxOverSystemMsg(310, -600, 80, 80, go, sendmessage, false);
	}
	private void Tutorial_SkillEnchant__Show_SkillEnchantResult()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("강화로 인해 증가된 스킬 효과가 보이시죠? SP는 시간이 지나면 충전되니 틈틈이 확인하세요.", "스킬의 효과가 강화 된 것을 알 겠지요? SP (스킬 포인트)는 시간이 경과하면 보충되므로 때때로 체크해 주세요."));
		ShowSelectBox(156, 320, 300, 230, base.gameObject, "Tutorial_SkillEnchant__Show_BackButton");
	}
	private void Tutorial_SkillEnchant__Show_BackButton()
	{
		// The skip button moves down to y -560 while the back button near the top (274, 570) is
		// highlighted; Return_MainScene puts it back at y 560.
		goTextTutorialSkipButton.transform.localPosition = new Vector3(306, -560, 0);
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(274, 570, 100, 100, base.gameObject, "Tutorial_SkillEnchant__Click_BackButton", false);
	}
	private void Tutorial_SkillEnchant__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.RequireReceiver);
		// Half a second after the panel close is requested, the chain returns to the main scene
		// step.
		Invoke("Tutorial_SkillEnchant__Return_MainScene", 0.5f);
	}
	private void Tutorial_SkillEnchant__Return_MainScene()
	{
		goTextTutorialSkipButton.transform.localPosition = new Vector3(306, 560, 0);
		// The skill-enchant chain hands off to the Reward5 tutorial.
		CheckAndShowTutorial(eTutorialType.Reward5, null, null);
	}

	/// <summary>
	/// Alternate ending of the skill-enchant chain that skips the enchant itself, grants a reward
	/// and still leads to Reward5.
	/// </summary>
	private void Tutorial_SkillEnchant__NoHero()
	{
		scriptUITutorialTextBoxMgr.Close();
        // With a server the reward is requested and completion waits for the registered continue
        // step; without one a letter is built and completion is called at once.
        if (P3GlobalDatas.bUseServer)
		{
			_networkMgr.controller.ReqTutorialReward(801);
			SetTutorialContinueInfo(base.gameObject, "Tutorial_SkillEnchant__NoHero_Complete");
		}
		else
		{
			P3Letter p3Letter = new P3Letter();
			P3Letter p3Letter2 = p3Letter;
			P3GameMgr instance = P3GameMgr.Instance;
			// The letter takes the current serial, and the counter then advances: if iNextNewSN is
			// 40, the letter gets 40 and the counter becomes 41.
			int num = instance.iNextNewSN;
			instance.iNextNewSN = num + 1;
			p3Letter2.iLetterSN = num;
			p3Letter.iSendUserSN = 0L;
			p3Letter.strSendUserName = Util.NSL("도우미 올리브", String.Empty);
			p3Letter.strMessage = Util.NSL("스킬 강화 튜토리얼 보상", String.Empty);
			p3Letter.letterAttachType = eLetterAttachType.SummonStone;
			p3Letter.iLetterAttachType2 = 66;
			p3Letter.iLetterAttachValue = 1;
			// The letter expires three days after the device's current local time.
			p3Letter.dtDeleteTime = DateTime.Now.AddDays(3.0);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(p3Letter);
			// The new-letter count is raised here, separately from AddLetter.
			P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;
			// No reply exists to wait for locally, so the completion step runs directly.
			Tutorial_SkillEnchant__NoHero_Complete();
		}
	}
	private void Tutorial_SkillEnchant__NoHero_Complete()
	{
		CheckAndShowTutorial(eTutorialType.Reward5, null, null);
	}
	private void Tutorial_Reward5()
	{
        if (P3GlobalDatas.bUseServer)
		{
			// The continue step is registered before the reward request is sent, so it is in place
			// when the reply arrives.
			SetTutorialContinueInfo(base.gameObject, "Tutorial_Reward5__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(899);
		}
		else
		{
			P3Letter p3Letter = new P3Letter();
			P3Letter p3Letter2 = p3Letter;
			P3GameMgr instance = P3GameMgr.Instance;
			int num = instance.iNextNewSN;
			instance.iNextNewSN = num + 1;
			p3Letter2.iLetterSN = num;
			p3Letter.iSendUserSN = 0L;
			p3Letter.strSendUserName = Util.NSL("도우미 올리브", String.Empty);
			p3Letter.strMessage = Util.NSL("튜토리얼 보상", String.Empty);
			p3Letter.letterAttachType = eLetterAttachType.Gold;
			p3Letter.iLetterAttachType2 = 0;
			p3Letter.iLetterAttachValue = 1500;
			p3Letter.dtDeleteTime = DateTime.Now.AddDays(3.0);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(p3Letter);
			P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;
			// In local mode this step marks Reward5 done itself before continuing.
			P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.Reward5);
			Tutorial_Reward5__Continue_Complete();
		}
	}
	private void Tutorial_Reward5__Continue_Complete()
	{
		// Letters are refreshed before the completion message appears; dismissing that message
		// calls Tutorial_Reward5__Complete.
		P3GlobalDatas.UpdateLetter();
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료",String.Empty), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요",String.Empty), base.gameObject, "Tutorial_Reward5__Complete");
	}
	private void Tutorial_Reward5__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		// This closes the tutorial without requesting a further tutorial type.
		CloseTutorial();
	}

	/// <summary>
	/// Entry of the user-skill chain: the user level area is highlighted first, then the leader
	/// hero icon that opens the user skill panel.
	/// </summary>
	private void Tutorial_UserSkill()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("모험으로 상승시킨 유저레벨은 이 곳에 표시돼요. 이번에는 모든 영웅의 능력치나 던전에서 획득하는 보상을 증가시킬 수 있는 유저강화를 알려줄께요.", "플레이어의 레벨은 여기에 표시됩니다. 이번에는 모든 HERO의 능력치나 던전에서 획득 할 수 있는 보상을 증가 시키는, 플레이어 강화를 가르쳐 드리죠. "));
		ShowSelectBox(-205, 518, 130, 100, base.gameObject, "Tutorial_UserSkill__Show_UserIcon");
	}
	private void Tutorial_UserSkill__Show_UserIcon()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("대표 영웅의 아이콘을 선택해보세요.", "화면 왼쪽 상단의 HERO 아이콘을 탭하십시오. 여기 아이콘은 현재 리더인 HERO가 항상 표시됩니다. "));
		ShowSelectBox(-305, 518, 100, 100, base.gameObject, "Tutorial_UserSkill__Click_EquipItem_Complete", false);
	}
	private void Tutorial_UserSkill__Click_EquipItem_Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_UserSkill", SendMessageOptions.RequireReceiver);
		// This waits 0.8 seconds, longer than the other panel openings here, before explaining the
		// panel.
		Invoke("Tutorial_UserSkill__Show_UserSkillExplain", 0.8f);
	}
	private void Tutorial_UserSkill__Show_UserSkillExplain()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("유저 강화는 크게 공격, 방어, 보조로 나뉘어져 있어 원하는 방향을 자유롭게 선택하여 육성시킬 수 있어요.", "플레이어의 강화는 공격, 방어, 보조로 나뉘어 있기 때문에 육성 정책에 따라, 자유롭게 강화해 나갈 수 있습니다. "));
		ShowSelectBox(76, 378, 422, 90, base.gameObject, "Tutorial_UserSkill__Show_UserSkillExplain2");
	}
	private void Tutorial_UserSkill__Show_UserSkillExplain2()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("자유롭게 살펴보면서 한 가지 능력을 강화시켜보세요. 지금은 맨 윗줄의 능력만 강화할 수 있지만 강화를 진행할수록 아래 능력도 강화할 수 있게 돼요.", "우선 능력을 하나 강화 해 볼까요. 지금은 가장 상단의 능력만 강화 되지만, 강화를 진행시켜 나가면 결국 아래의 능력도 강화 수 있게되요."));
		ShowSelectBox(-230, 245, 120, 120, base.gameObject, "Tutorial_UserSkill__Wait_UserSkillUp", false);
	}
	/// <summary>
	/// The player levels up an ability on their own: the continue step is registered, the text box
	/// is hidden and input is released until that level-up completes.
	/// </summary>
	private void Tutorial_UserSkill__Wait_UserSkillUp()
	{
		SetTutorialContinueInfo(base.gameObject, "Tutorial_UserSkill__Continue_UserSkillLevelUpComplete");
		scriptUITutorialTextBoxMgr.Close();
		BlockInput(false);
	}
	private void Tutorial_UserSkill__Continue_UserSkillLevelUpComplete()
	{
		// Input is blocked again as soon as the level-up is reported, before the flag is set and
		// the next explanation is scheduled.
		BlockInput(true);
		P3TutorialMgr.SetTutorialTypeFlag(eTutorialType.UserSkill);
		Invoke("Tutorial_UserSkill__Show_UserSkillExplain3", 0.5f);
	}
	private void Tutorial_UserSkill__Show_UserSkillExplain3()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("잘 하셨어요. 앞으로 유저 레벨이 오를 때마다 유저 강화를 잊지 마세요.", "일본: 잘 했네요! 이제 플레이어의 레벨이 오를 때마다, 이 플레이어 강화를 잊지 마세요. "));
		// The box of 1100 by 1300 at the origin is far larger than the button targets and spans
		// the panel, so the step advances without pointing at a specific control.
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_UserSkill__Show_BackButton");
	}
	private void Tutorial_UserSkill__Show_BackButton()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("그럼 로비로 이동해볼까요?", "일본: 그럼 홈 화면으로 이동해 보죠."));
		ShowSelectBox(274, 478, 100, 100, base.gameObject, "Tutorial_UserSkill__Click_BackButton", false);
	}
	private void Tutorial_UserSkill__Click_BackButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.RequireReceiver);
		Invoke("Tutorial_UserSkill__Complete", 0.5f);
	}
	private void Tutorial_UserSkill__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		CheckAndShowTutorial(eTutorialType.Reward6, null, null);
	}

	/// <summary>
	/// Mirrors Tutorial_Reward5 in both modes, but registers the Reward6 steps and sets the Reward6
	/// flag.
	/// </summary>
	private void Tutorial_Reward6()
	{
        if (P3GlobalDatas.bUseServer)
		{
			SetTutorialContinueInfo(base.gameObject, "Tutorial_Reward6__Continue_Complete");
			_networkMgr.controller.ReqTutorialReward(999);
		}
		else
		{
			P3Letter p3Letter = new P3Letter();
			P3Letter p3Letter2 = p3Letter;
			P3GameMgr instance = P3GameMgr.Instance;
			int num = instance.iNextNewSN;
			instance.iNextNewSN = num + 1;
			p3Letter2.iLetterSN = num;
			p3Letter.iSendUserSN = 0L;
			p3Letter.strSendUserName = Util.NSL("도우미 올리브", String.Empty);
			p3Letter.strMessage = Util.NSL("튜토리얼 보상", String.Empty);
			p3Letter.letterAttachType = eLetterAttachType.Gold;
			p3Letter.iLetterAttachType2 = 0;
			p3Letter.iLetterAttachValue = 1500;
			p3Letter.dtDeleteTime = DateTime.Now.AddDays(3.0);
			P3GameMgr.Instance.letterBoxMgr.AddLetter(p3Letter);
			P3GameMgr.Instance.letterBoxMgr.iTotalNewLetterCount++;
			P3TutorialMgr.SetTutorialTypeFlag( eTutorialType.Reward6);
			Tutorial_Reward6__Continue_Complete();
		}
	}
	private void Tutorial_Reward6__Continue_Complete()
	{
		P3GlobalDatas.UpdateLetter();
		SystemMsgMgr.Instance.ShowMessage(Util.NSL("튜토리얼 완료",String.Empty), Util.NSL("튜토리얼 보상이 지급되었습니다.\n우편함을 확인해주세요",String.Empty), base.gameObject, "Tutorial_Reward6__Complete");
	}
	private void Tutorial_Reward6__Complete()
	{
		SystemMsgMgr.Instance.CloseMessage();
		CloseTutorial();
	}

	/// <summary>
	/// The shared evolution fields are cleared on entry; tempHeroCard01MgrForHeroEvolution1 and
	/// tempMaterialHeroCard01MgrForHeroEvolution1 must be assigned before the steps that message
	/// them run, or those calls throw NullReferenceException.
	/// </summary>
	private void Tutorial_HeroEvolution1()
	{
		tempCharacterForHeroEvolution1 = null;
		tempHeroCard01MgrForHeroEvolution1 = null;
		tempMaterialHeroCard01MgrForHeroEvolution1 = null;
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("영웅의 등급을 상승시킬 수 있는 영웅 진화를 알려줄게요. 진화시킬 영웅은 준비해두었으니 한번 해볼까요?", "일본: HERO를 진화 시키면 그 HERO의 레어도를 상승시킬 수 있어요! 진화시킬 수 있는 HERO를 준비 했으니, 시범적으로 해 볼까요? "));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_HeroEvolution1__Show_HeroMenu", false);
	}
	private void Tutorial_HeroEvolution1__Show_HeroMenu()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(-290, -578, 130, 130, base.gameObject, "Tutorial_HeroEvolution1__Click_HeroMenu", false);
	}
	private void Tutorial_HeroEvolution1__Click_HeroMenu()
	{
		// The hero tab is chosen before the menu message is sent, so the hero-and-bag panel opens
		// on the hero list.
		P3GlobalDatas.currHeroAndBagTabType = PanelMainHeroAndBagMgr.eTabType.Hero;
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroAndBag", SendMessageOptions.RequireReceiver);
		Invoke("Tutorial_HeroEvolution1__Show_Hero1", 0.5f);
	}
	private void Tutorial_HeroEvolution1__Show_Hero1()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("진화를 위해서는 30레벨 +5강화가 필수이고, 같은 등급의 영웅이 등급 수만큼 필요해요.", "일본: HERO는 레벨 30까지 키워 5회 강화 시키면 진화가 가능해 집니다. 진화에는 같은 레어도의 HERO가 레어도와 같은 인원수 만큼 필요합니다. "));
		ShowSelectBox(-234, 274, 130, 140, base.gameObject, "Tutorial_HeroEvolution1__Show_Hero1_001", false);
	}
	private void Tutorial_HeroEvolution1__Show_Hero1_001()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("예를 들어, 진화시키고 싶은 HERO가 ★3이면 재료가되는 HERO 3명 필요하고, ★5라면 ... 이렇게 5명이 필요 하죠!", String.Empty));
		ShowSelectBox(-234, 274, 130, 140, base.gameObject, "Tutorial_HeroEvolution1__Click_Hero1", false);
	}
	private void Tutorial_HeroEvolution1__Click_Hero1()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The hero card receives the click as if the player had tapped it, which opens that hero's
		// details before the evolution tab is highlighted.
		tempHeroCard01MgrForHeroEvolution1.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Invoke("Tutorial_HeroEvolution1__Show_HeroEvolutionTab", 0.5f);
	}
	private void Tutorial_HeroEvolution1__Show_HeroEvolutionTab()
	{
		ShowSelectBox(125, 50, 120, 90, base.gameObject, "Tutorial_HeroEvolution1__Click_HeroEvolutionTab", false);
	}
	private void Tutorial_HeroEvolution1__Click_HeroEvolutionTab()
	{
		// The tab is switched by a direct call rather than a message, and only 0.3 seconds pass
		// before the material step.
		P3GlobalDatas.scriptPanelMainHeroMgr.OnClicked_TabButton_HeroEvolution();
		Invoke("Tutorial_HeroEvolution1__Show_MaterialHero", 0.3f);
	}
	private void Tutorial_HeroEvolution1__Show_MaterialHero()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL("이번에는 특별히 재료와 골드가 무료예요! 진화하기 버튼을 터치해보세요.", "일본: 그럼 실제로 진화시켜 봅시다! 이번만 특별히 재료와 골드를 무료로 해 드릴테니, '진화'를 눌러보세요!"));
		ShowSelectBox(-260, -266, 116, 130, base.gameObject, "Tutorial_HeroEvolution1__Click_MaterialHero");
	}
	private void Tutorial_HeroEvolution1__Click_MaterialHero()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The evolve-button highlight is shown first, then the material card is passed as the
		// message argument so the evolution manager treats it as selected.
		ShowSelectBox(0, -564, 304, 100, base.gameObject, "Tutorial_HeroEvolution1__Click_EvoButton", false);
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEvolutionMgr.SendMessage("OnClicked_Selected", tempMaterialHeroCard01MgrForHeroEvolution1, SendMessageOptions.RequireReceiver);
	}
	private void Tutorial_HeroEvolution1__Click_EvoButton()
	{
		// As with enchanting, the continue step is set before the evolution is confirmed, so the
		// result step runs when the evolution finishes.
		SetTutorialContinueInfo(base.gameObject, "Tutorial_HeroEvolution1__Show_EvoResult");
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEvolutionMgr.SendMessage("OnClicked_HeroEvolutionOk", SendMessageOptions.RequireReceiver);
	}
	private void Tutorial_HeroEvolution1__Show_EvoResult()
	{
		// The shared fields are cleared once the evolution result arrives.
		tempCharacterForHeroEvolution1 = null;
		tempHeroCard01MgrForHeroEvolution1 = null;
		tempMaterialHeroCard01MgrForHeroEvolution1 = null;
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("진화로 1등급 높은 새로운 영웅을 획득했어요! 그럼 한 번으로는 아쉬우니 좀 더 특별한 에테르 진화를 알려줄게요.", "일본: 진화로 레어도가 ★하나 높은 새로운 HERO를 획득 할 수 있었네요! 그럼 다음은 에테르 진화에 대해 가르쳐 드리죠!"));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_HeroEvolution1__Show_EvoResult001");
	}
	private void Tutorial_HeroEvolution1__Show_EvoResult001()
	{
		tempCharacterForHeroEvolution1 = null;
		tempHeroCard01MgrForHeroEvolution1 = null;
		tempMaterialHeroCard01MgrForHeroEvolution1 = null;
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("에테르는 진화를 위한 재료로서 준비된 특별한 HERO입니다.",String.Empty));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_HeroEvolution1__Complete");
	}
	private void Tutorial_HeroEvolution1__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The normal-evolution chain hands off to the ether evolution tutorial.
		CheckAndShowTutorial(eTutorialType.HeroEvolution2, null, null);
	}

	/// <summary>
	/// Ether evolution can start from two places: if hero details are already open, the menu and
	/// hero-pick steps are skipped and the chain goes straight to the evolution tab.
	/// </summary>
	private void Tutorial_HeroEvolution2()
	{
		tempCharacterForHeroEvolution2 = null;
		tempHeroCard01MgrForHeroEvolution2 = null;
		if (P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode == eMainMode.HeroDetail)
		{
			Tutorial_HeroEvolution2__Show_HeroEvolutionTab();
		}
		else
		{
			ShowSelectBox(-290, -578, 130, 130, base.gameObject, "Tutorial_HeroEvolution2__Click_HeroMenu", false);
		}
	}
	private void Tutorial_HeroEvolution2__Click_HeroMenu()
	{
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_HeroAndBag", SendMessageOptions.RequireReceiver);
		Invoke("Tutorial_HeroEvolution2__Show_Hero1", 0.5f);
	}
	private void Tutorial_HeroEvolution2__Show_Hero1()
	{
		ShowSelectBox(-234, 274, 130, 140, base.gameObject, "Tutorial_HeroEvolution2__Click_Hero1", false);
	}
	private void Tutorial_HeroEvolution2__Click_Hero1()
	{
		// tempHeroCard01MgrForHeroEvolution2 is cleared at entry, so it must be assigned before
		// this step runs, or the call throws.
		tempHeroCard01MgrForHeroEvolution2.SendMessage("OnClick", SendMessageOptions.RequireReceiver);
		Invoke("Tutorial_HeroEvolution2__Show_HeroEvolutionTab", 0.5f);
	}
	private void Tutorial_HeroEvolution2__Show_HeroEvolutionTab()
	{
		ShowSelectBox(125, 50, 120, 90, base.gameObject, "Tutorial_HeroEvolution2__Click_HeroEvolutionTab", false);
	}
	private void Tutorial_HeroEvolution2__Click_HeroEvolutionTab()
	{
		P3GlobalDatas.scriptPanelMainHeroMgr.OnClicked_TabButton_HeroEvolution();
		// Only on the first pass is the selected character cached and raised to level 30 and
		// enchant level 5, with UpdateStat recomputing its stats; later passes reuse the cached
		// character untouched.
		if (tempCharacterForHeroEvolution2 == null)
		{
			tempCharacterForHeroEvolution2 = P3GlobalDatas.currSelectedCharacter;
			tempCharacterForHeroEvolution2.iLevel = 30;
			tempCharacterForHeroEvolution2.iEnchantLevel = 5;
			tempCharacterForHeroEvolution2.UpdateStat();
		}
		Invoke("Tutorial_HeroEvolution2__Show_EtherButton", 0.3f);
	}
	private void Tutorial_HeroEvolution2__Show_EtherButton()
	{
		ShowSelectBox(-58, -36, 150, 72, base.gameObject, "Tutorial_HeroEvolution2__Click_EtherButton", false);
	}
	private void Tutorial_HeroEvolution2__Click_EtherButton()
	{
		// This switches the evolution panel into ether mode before the explanation appears.
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEvolutionMgr.OnClicked_EtherMode();
		Invoke("Tutorial_HeroEvolution2__Show_Explain", 0.5f);
	}
	private void Tutorial_HeroEvolution2__Show_Explain()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("에테르를 재료로 진화하면 방어형, 공격형 등의 영웅의 특성이 유지돼요. 한번 해볼까요?", "일본: 에테르를 재료로 진화 시키면, 방어 타입, 공격 타입이라는 HERO의 특성이 유지 됩니다. 한 번 시험해 볼까요? "));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_HeroEvolution2__Show_EvoButton", false);
	}
	private void Tutorial_HeroEvolution2__Show_EvoButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(0, -564, 304, 100, base.gameObject, "Tutorial_HeroEvolution2__Click_EvoButton", false);
	}
	private void Tutorial_HeroEvolution2__Click_EvoButton()
	{
		SetTutorialContinueInfo(base.gameObject, "Tutorial_HeroEvolution2__Show_EvoResult");
		P3GlobalDatas.scriptPanelMainHeroMgr.scriptHeroEvolutionMgr.SendMessage("OnClicked_HeroEvolutionOk", SendMessageOptions.RequireReceiver);
	}
	private void Tutorial_HeroEvolution2__Show_EvoResult()
	{
		tempCharacterForHeroEvolution2 = null;
		tempHeroCard01MgrForHeroEvolution2 = null;
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("에테르는 스토리던전 10층 이후 오픈되는 PVP와 24층 이후 오픈되는 현상수배에서 획득할 수 있으니 더 강해져서 도전해보세요!", "일본: 에테르는 스토리를 진행시켜 나가는 것으로 입수 할 수 있게 되기 때문에, 열심히 도전해 보세요! "));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_HeroEvolution2__Back", true);
	}
	private void Tutorial_HeroEvolution2__Back()
	{
		scriptUITutorialTextBoxMgr.Close();
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_ClosePanel", SendMessageOptions.RequireReceiver);
		// One second passes after the close request, twice the delay used elsewhere, before the
		// next tutorial is checked.
		Invoke("Tutorial_HeroEvolution2__Complete", 1f);
	}
	private void Tutorial_HeroEvolution2__Complete()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The ether evolution chain hands off to the PVP tutorial.
		CheckAndShowTutorial(eTutorialType.PVP, null, null);
	}

	private void Tutorial_PVP()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("10층을 클리어하여 다른 유저들과 대전을 할 수 있게 되었어요. 열심히 성장시킨 영웅들로 한 번 도전해 볼까요?", "일본: PVP 기능이 개방되어 다른 플레이어와 대전할 수 있게 되었습니다! 싸움을 좋아하는 주인님에 딱 맞는 기능입니다! 꼭 도전해 봅시다!"));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_PVP__Show_PVPMenu");
	}
	private void Tutorial_PVP__Show_PVPMenu()
	{
		scriptUITutorialTextBoxMgr.Close();
		ShowSelectBox(235, -450, 200, 100, base.gameObject, "Tutorial_PVP__Click_PVPMenu", false);
	}
	private void Tutorial_PVP__Click_PVPMenu()
	{
		// The party at index 0 receives members from whichever party is current.
		P3PartyMgr p3PartyMgr = P3GameMgr.Instance.partyListMgr.aPartyMgrs[0];
		P3PartyMgr currentPartyMgr = P3GameMgr.Instance.partyListMgr.currentPartyMgr;
		// Only slots 1 to 4 are copied; slot 0 is untouched, and an empty slot in the current
		// party leaves the existing member of party 0 in that slot.
		for (int i = 1; i <= 4; i++)
		{
			if (currentPartyMgr.aMembers[i] != null)
			{
				p3PartyMgr.UpdateMember(i, currentPartyMgr.aMembers[i]);
			}
		}
        if (P3GlobalDatas.bUseServer)
		{
			// Each formation flag is sent as 1 when true and 2 otherwise; for example, flags true,
			// false, false, true become 1, 2, 2, 1.
			_networkMgr.controller.ReqSetParty(p3PartyMgr.iPartyIndex, p3PartyMgr.aMemberSNs[1], p3PartyMgr.aMemberSNs[2], p3PartyMgr.aMemberSNs[3], p3PartyMgr.aMemberSNs[4], (true == p3PartyMgr.Formation[1]) ? 1 : 2, (true == p3PartyMgr.Formation[2]) ? 1 : 2, (true == p3PartyMgr.Formation[3]) ? 1 : 2, (true == p3PartyMgr.Formation[4]) ? 1 : 2);
		}
		// The PVP panel opens right after the party request is sent, without waiting for a reply,
		// and the local copy above applies in both modes.
		P3GlobalDatas.scriptMainSceneMgr.SendMessage("OnClicked_MenuButton_TowerPVP", SendMessageOptions.RequireReceiver);
		Invoke("Tutorial_PVP__Show_PVPParty", 0.5f);
	}
	private void Tutorial_PVP__Show_PVPParty()
	{
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL("주력 파티 멤버를 미리 PVP 파티 멤버로 세팅해두었어요.", "일본: 주력 파티를 미리 PVP 파티에 넣어 두었습니다. "));
		ShowSelectBox(0, 232, 536, 350, base.gameObject, "Tutorial_PVP__Show_BP");
	}
	private void Tutorial_PVP__Show_BP()
	{
		// The cast binds before the division, so whole minutes are shown with any remainder
		// dropped: 600 seconds gives 10, and 630 also gives 10.
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, string.Format(Util.NSL("왼쪽 위에 표시된 BP를 1 사용하여 다른 유저들과 대결할 수 있어여. 사용한 BP는 {0}분마다 다시 채워져요. 그럼 얼마나 강해졌는지 한번 시험해볼까요?", "일본:왼쪽위에 표시된 BP (배틀 포인트)를 1 사용하면 다른 플레이어와 대결 할 수 있습니다. 덧붙여서, 사용한 BP는 시간과 함께 회복 됩니다. "), (int)P3Constant.DEFAULT_BP_RECHARGE_TIME / 60));
		ShowSelectBox(-240, 480, 200, 90, base.gameObject, "Tutorial_PVP__Show_BP001");
	}
	private void Tutorial_PVP__Show_BP001()
	{
		// The format string has no placeholder, so the minute argument passed here does not appear
		// in the text.
		scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, string.Format(Util.NSL("자아! 그럼, 얼마나 강해 졌는지, 한 번 시도해 봅시다!!", String.Empty), (int)P3Constant.DEFAULT_BP_RECHARGE_TIME / 60));
		ShowSelectBox(0, 0, 1100, 1300, base.gameObject, "Tutorial_PVP__Show_PVPButton");
	}
	private void Tutorial_PVP__Show_PVPButton()
	{
		scriptUITutorialTextBoxMgr.Close();
		// The last step here highlights the PVP start button, and the string names
		// Tutorial_PVP__Click_PVPButton as the step that follows.
		ShowSelectBox(0, -416, 200, 112, base.gameObject, "Tutorial_PVP__Click_PVPButton", false);
	}
}
