/*
 * Drives the scripted puzzle-map and battle tutorials as chains of timed steps, with each step
 * showing a text or touch box on the tutorial panel and handing over the next step by method name.
 * A step moves on either through Invoke after a delay or through the method name passed to the
 * panel with this object when a select box is shown. The battle code outside this class reads
 * battle_index through GetBattleIndex and IsBattlePause and calls OnBattleEnd, which uses the same
 * index to choose the step that follows a fight. Several steps also write shared globals:
 * Time.timeScale, P3GlobalDatas.MonsterSkillAuto, the auto settings and the floor-ready flag of
 * the puzzle auto manager.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PuzzleTutorialMgr : MonoBehaviour
{
    /// <summary>
    /// Stage the tutorial has reached. SetPuzzleTutorialType only moves it forward, while
    /// ShowTutorial overwrites it and plays the matching chain.
    /// </summary>
    public ePuzzleTutorialType currTutorialType;

    private bool isRunning = false;

    /// <summary>
    /// Set to 1 or 2 by the HP-shortage chains just before CreateMapItem runs, and read from
    /// outside through GetCreateItemIndex. Nothing in this class sets it back to 0.
    /// </summary>
    private int create_item_index = 0;
    /// <summary>
    /// Progress marker shared with the battle code. 1 and 2 mark the first-map fights, 3 to 11 mark
    /// later stages and 12 marks the floor-5 fight. OnBattleEnd sets it to 0 at once, and a delayed
    /// step then writes the next value.
    /// </summary>
    private int battle_index = 0;

    /// <summary>
    /// Holds one saved time scale, so each FootPrint start has to be followed by its end before the
    /// next start. A second start in between would save 0 and restore it later.
    /// </summary>
    float last_time_scale;

    /// <summary>
    /// Lazy singleton. The first read of Instance makes a new GameObject carrying this component,
    /// and OnDestroy clears the field so that a later read builds a new one.
    /// </summary>
    private static PuzzleTutorialMgr instance = null;
    public static PuzzleTutorialMgr Instance
    {
        get
        {
            if (instance == null && instance == null)
            {
                GameObject obj = new GameObject("_PuzzleTutorialMgr");
                instance = obj.AddComponent<PuzzleTutorialMgr>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Resolved again on every read from the current stage logic, and null when there is none.
    /// Every method here that uses it dereferences it directly, so they need a stage to be loaded.
    /// </summary>
    PanelTutorialMgr panel_tuto
    {
        get
        {
            if( P3GlobalBattleDatas._stagelogic != null)
            {
                return P3GlobalBattleDatas._stagelogic.panel_tutorial_mgr;
            }
            else
            {
                return null;
            }
        }
    }

    void OnDestroy()
    {
        instance = null;
    }

    /// <summary>
    /// Shows a timed message outside the scripted puzzle tutorial only, after first unblocking
    /// input and hiding the mode notice. Cancelling the pending HideTextBox before scheduling a new
    /// one means only the latest timer closes the box. Calls at t=0 and t=1 with time 3 close it at
    /// t=4, not at t=3.
    /// </summary>
    public void NotiMsg(string msg, float time)
    {
        if( IsPuzzleTutorial() == false)
        {
            TutorialOff();

            GameObject goObject = panel_tuto.transform.FindChild("TutorialModeNoti").gameObject;
            if (goObject != null)
                goObject.SetActive(false);

            panel_tuto.ShowTextBoxForPuzzle(0, 480, msg);
            CancelInvoke("HideTextBox");
            Invoke("HideTextBox", time);
        }
    }

    /// <summary>
    /// Unblocks panel input. Later steps also reach this method by name through Invoke, so it has
    /// to keep this name.
    /// </summary>
    public void TutorialOff()
    {
        panel_tuto.BlockInput(false);
    }

    public void TutorialBlockOn()
    {
        panel_tuto.BlockInput(true);
    }

    public int GetBattleIndex()
    {
        return battle_index;
    }

    public int GetCreateItemIndex()
    {
        return create_item_index;
    }

    /// <summary>
    /// Answers the battle code's pause query for the current stage. It returns true only for
    /// indexes 1, 2, 5, 8 and 9. Every other value, including 0 after OnBattleEnd, returns false.
    /// </summary>
    public bool IsBattlePause()
    {
        bool result = false;

        switch (battle_index)
        {
        case 1:
            result = true;
            break;
        case 2:
            result = true;
            break;
        case 3:
            result = false;
            break;
            // 주인공 스킬설명
        case 4:
            result = false;
            break;
        case 5:
            result = true;
            break;
        case 6:
            result = false;
            break;
        case 7:
            result = false;
            break;
        case 8:
            result = true;
            break;
        case 9:
            result = true;
            break;
        case 10:
            result = false;
            break;
        case 11:
            result = false;
            break;
        case 12:
            result = false;
            break;
        default:
            result = false;
            break;
        }

        return result;
    }

    /// <summary>
    /// True only while the panel-level static PanelTutorialMgr.isRunning is set (not this class's
    /// field), on a Normal tower, at floor 1 with Scenario1_Clear or at floor 2 with
    /// Scenario2_Clear passing TryOpenTutorial.
    /// </summary>
    public bool IsPuzzleTutorial()
    {
        bool result = false;
        if( PanelTutorialMgr.isRunning && P3GlobalDatas.currTowerType == eTowerType.Normal)
        {
            if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario1_Clear) && P3GlobalDatas.currTowerFloor == 1)
                result = true;
            else if (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario2_Clear) && P3GlobalDatas.currTowerFloor == 2)
                result = true;
        }

        // The global switch is checked last, so it overrides every case above and the result is
        // false whenever it is off.
        if( P3TutorialMgr.DEFINE_USE_TUTORIAL == false)
        {
            result = false;
        }

        return result;
    }

    /// <summary>
    /// Covers a wider set: Normal floors 1 to 3 and floor 1 of the Elite and Week towers, each tied
    /// to its own TryOpenTutorial check. Unlike IsPuzzleTutorial, it ignores the panel running flag
    /// and the global switch.
    /// </summary>
    public bool IsAllPuzzleTutorial()
    {
        bool result = false;
        if( (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 1)
            || (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario2_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 2) 
            || (P3TutorialMgr.TryOpenTutorial(eTutorialType.Scenario3_Clear) && P3GlobalDatas.currTowerType == eTowerType.Normal && P3GlobalDatas.currTowerFloor == 3) 
            || (P3TutorialMgr.TryOpenTutorial(eTutorialType.EliteTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Elite && P3GlobalDatas.currTowerFloor == 1)
            || (P3TutorialMgr.TryOpenTutorial(eTutorialType.WeekTower1_Clear) && P3GlobalDatas.currTowerType == eTowerType.Week && P3GlobalDatas.currTowerFloor == 1)
            )
        {
            result = true;
        }

        return result;
    }


    /// <summary>
    /// Only moves forward in enum order. If the stored stage already compares greater, it stays,
    /// and the ShowTutorial call that follows plays that later stage instead of the one asked for.
    /// </summary>
    public void SetPuzzleTutorialType(ePuzzleTutorialType puzzle_tutorial_type)
    {
        if (this.currTutorialType < puzzle_tutorial_type)
        {
            this.currTutorialType = puzzle_tutorial_type;
        }
    }

    /// <summary>
    /// The last two parameters are never read. Types without a case here only record the type and
    /// the running flag.
    /// </summary>
    void ShowTutorial(ePuzzleTutorialType tutorialType, GameObject targetObject = null, string targetFunc = null)
    {
        this.currTutorialType = tutorialType;
        this.isRunning = true;

        Debug.Log(string.Format("ShowTutorial : {0}", currTutorialType));

        switch (currTutorialType)
        {
            // 징검다리 던전 튜토리얼. (강제종료자튜토리얼)
            case ePuzzleTutorialType.Scenario1_Enter:
                Play_Scenario1_Enter();
                break;
            case ePuzzleTutorialType.Scenario1_Battle1:
                Play_Scenario1_Battle1();
                break;
            case ePuzzleTutorialType.Scenario1_Battle2:
                Play_Scenario1_Battle2();
                break;
            case ePuzzleTutorialType.Scenario2_Enter:
                Play_Scenario2_Enter();
                break;
            case ePuzzleTutorialType.Scenario2_Battle1:
                Play_Scenario2_Battle1();
                break;
            case ePuzzleTutorialType.Scenario2_Battle2:
                Play_Scenario2_Battle2();
                break;
            case ePuzzleTutorialType.Scenario2_Battle3:
                Play_Scenario2_Battle3();
                break;
        }
    }

    void HideTextBox()
    {
        panel_tuto.HideTextBoxForPuzzle();
    }

    /// <summary>
    /// Places a 1x1 touch box at (0,0) when the target is null. Otherwise the target has to carry a
    /// BoxCollider, because the cast throws for any other collider type.
    /// </summary>
    void ShowSelectBoxTile(GameObject goSelectBoxTarget, GameObject targetObject, string strTargetFunc, bool bFullScreenTouch = false)
    {
        Vector3 vSize = Vector3.one;
        Vector3 vPos = Vector3.zero;

        if (goSelectBoxTarget != null)
        {
            BoxCollider boxCollider = (BoxCollider)goSelectBoxTarget.GetComponent<Collider>();
            vSize.x = boxCollider.size.x;
            vSize.y = boxCollider.size.y;

            // The block's local position is shifted by a fixed (359, -84) into panel space. A
            // block at local (100, 50) gives a box at (459, -34), with the int casts then
            // truncating toward zero.
            vPos = new Vector3(goSelectBoxTarget.transform.localPosition.x, goSelectBoxTarget.transform.localPosition.y, 1);
            vPos.x += 352+7;
            vPos.y += -103+19;
        }

        panel_tuto.ShowSelectBoxForPuzzle(1, (int)vPos.x, (int)vPos.y, (int)vSize.x, (int)vSize.y, targetObject, strTargetFunc, bFullScreenTouch);
    }

    /// <summary>
    /// Same as ShowSelectBoxTile, but the position comes from the block's world transform instead
    /// of its local position plus a fixed offset.
    /// </summary>
    void ShowSelectBoxTile2(GameObject goSelectBoxTarget, GameObject targetObject, string strTargetFunc, bool bFullScreenTouch = false)
    {
        Vector3 vSize = Vector3.one;
        Vector3 vPos = Vector3.zero;

        if (goSelectBoxTarget != null)
        {
            BoxCollider boxCollider = (BoxCollider)goSelectBoxTarget.GetComponent<Collider>();
            vSize.x = boxCollider.size.x;
            vSize.y = boxCollider.size.y;

            // The negated translation column of worldToLocalMatrix equals the world position when
            // no rotation or scale is in the chain. A block at world (2, 3) gives m03 = -2, so
            // vPos.x = 2. With rotation or scale it is the position mapped through their inverse.
            vPos.x = -goSelectBoxTarget.transform.worldToLocalMatrix.m03;
            vPos.y = -goSelectBoxTarget.transform.worldToLocalMatrix.m13;
        }

        panel_tuto.ShowSelectBoxForPuzzle(1, (int)vPos.x, (int)vPos.y, (int)vSize.x, (int)vSize.y, targetObject, strTargetFunc, bFullScreenTouch);
    }

    /// <summary>
    /// Shows a 4800x4800 box at the origin with full-screen touch on by default, so a touch
    /// anywhere fires the named next step. The "read text, then tap" steps use this.
    /// </summary>
    void ShowSelectBoxNormal(GameObject targetObject, string strTargetFunc, bool bFullScreenTouch = true)
    {
        Vector3 vSize = new Vector3(480 * 10, 480 * 10, 1);
        Vector3 vPos = Vector3.zero;

        panel_tuto.ShowSelectBoxForPuzzle(1, (int)vPos.x, (int)vPos.y, (int)vSize.x, (int)vSize.y, targetObject, strTargetFunc, bFullScreenTouch);
    }

    void ShowSelectBox(int boxindex, int x, int y, int width, int height, GameObject targetObject, string strTargetFunc, bool bFullScreenTouch = false)
    {
        panel_tuto.ShowSelectBoxForPuzzle(boxindex, x, y, width, height, targetObject, strTargetFunc, bFullScreenTouch);
    }

    // 튜토리얼 시 자동탐색, 자동스킬 이식상황에 맞게 Off한다.
    void AutoOff()
    {
        // Only clicks the auto-puzzle button while the setting is on. Auto skill is switched off
        // by writing the setting directly and stopping the player's auto logic, without going
        // through the button.
        if (SystemSettingMgr.bAutoPuzzle == true)
        {
            PanelUIBattleTopMgr script = P3GlobalBattleDatas._puzzlelogic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>();
            if (script != null)
                script.ClickPuzzleAutoButton();
        }

        if (SystemSettingMgr.bAutoSkill == true)
        {
            // 테스트 중 튜토리얼이 더이상 진행 안되도는 문제 발생. 자동스킬은 시나리오를 막을 정도로 중요한 것은 아니니까 패스.
            SystemSettingMgr.bAutoSkill = false;
            NewBattleManager.Instance.PlayerAutoMgr.IsUpdateAutoLogic = false;
        }
    }

    // 시나리오 1
    public void Scenario1Start() // 현재 위치 전투 튜토리얼 시작
    {
        // The 3.5 s wait is in scaled time, like every Invoke here, so it takes longer at a slower
        // game speed and never fires while timeScale is 0.
        AutoOff();
        Invoke("Scenario1Start001", 3.5f);
    }

    /// <summary>
    /// The tile indexes used below (37, 50, 39, 63, 29, 53, 28) are fixed positions on the map of
    /// this tutorial floor. GetBlock has to return a block for each of them.
    /// </summary>
    void Scenario1Start001()
    {
        SetPuzzleTutorialType(ePuzzleTutorialType.Scenario1_Enter);
        ShowTutorial(this.currTutorialType);
    }

    /// <summary>
    /// First-map chain: each text step waits for a full-screen touch, and each tile step waits for
    /// a touch on the highlighted block. The move on the map is made only in the method named for
    /// that touch.
    /// </summary>
    void Play_Scenario1_Enter()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL(
             "이 곳은 탐험 맵 입니다. 보통은 우리가 있는 곳 주변 혹은 지나온 길만 볼 수 있답니다.",
             "(일본)자 주인님 여기가 탐험 맵입니다! 자신의 현재 위치 주변이나 통과해서 온 길을 확인 할 수 있습니다."
             ));
		
        ShowSelectBoxNormal(this.gameObject, "Play_Scenario1_Enter001", true);
    }
    void Play_Scenario1_Enter001() // 계속해서 ‘진행하기 위해서는 어쩌고.. 한 번 물음표 깔린 곳을 클릭해볼까요?
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL(
             "일단 물음표가 있는 바닥을 한번 터치해 보세요",
             "(일본)'?' 마크가 있는 곳을 탭하세요"
             ));
        // Play_ClickRandomItem is reached only through this name string, like the other steps, so
        // renaming one of these methods stops the chain without any compile error.
        ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(37).gameObject, this.gameObject, "Play_ClickRandomItem");
    }
    void Play_ClickRandomItem()
    {
        // The move is made here rather than by the player's own input, and the explanation waits 2
        // s so the move's result is on screen before the text appears.
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(37);
        Invoke("Play_ClickRandomItem000", 2.0f);
    }
    void Play_ClickRandomItem000() // 물음표 효과 설명
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL(
             "물음표 아이템은 무작위 버프를 걸어 준답니다. 방금 효과는 기록의 재생입니다. 맵의 모든 부분을 밝혀준답니다.",
             "(일본)'?'는 랜덤으로 아이템을 받거나, 특별한 효과가 발생합니다. 이번에는 던전 오픈이네요. 이것은 맵의 모든 부분을 밝혀주는 효과입니다."
             ));

        ShowSelectBoxNormal(this.gameObject, "Play_ClickRandomItem001", true);
    }
    void Play_ClickRandomItem001() // 무작위 버프지만 안 좋은 버프도 걸리니 유의하라고 알려줌.
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL(
             "무작위 버프 중에는 공격력 감소 등의 나쁜 효과도 나올 수 있으니 조심하세요.",
             "(일본)랜덤 효과에는 공격력 감소 등 나쁜 효과가 있기 때문에 주의하세요."
             ));

        ShowSelectBoxNormal(this.gameObject, "Play_ClickRandomItem002", true);
    }
    void Play_ClickRandomItem002() // 몬스터가 보이는데 공격해보라 하네요
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Right, Util.NSL(
             "앞에 보이는 몬스터가 길을 막고 있네요.\n몬스터를 터치해 공격해 보세요.",
             "(일본)으악! 몬스터가 길을 막고 있네요. 몬스터를 탭해서 공격 해보십시오!"
             ));
		
        ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(50).gameObject, this.gameObject, "Play_ClickMonster");
    }
    /// <summary>
    /// Starts the first scripted fight. Index 1 makes IsBattlePause return true, and enemy skills
    /// stop until OnBattleEnd turns MonsterSkillAuto back on.
    /// </summary>
    void Play_ClickMonster() // 몬스터 클릭
    {
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(50);
		panel_tuto.scriptUITutorialTextBoxMgr.Close();

        battle_index = 1;

        P3GlobalDatas.MonsterSkillAuto = false;
    }

    // 몬스터를 물리쳤음.
    void Play_BattleEnd()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "몬스터를 쓰러뜨리면 막힌 길을 열수 있습니다.\n앞에 보이는 물약을 터치해 보세요",
             "(일본)몬스터를 쓰러뜨리면 길을 통과 할 수 있게됩니다.\n아, 앞에 놓여있는 물약을 탭하세요!"
             ));

        ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(39).gameObject, this.gameObject, "Play_ClickPotion");
    }
    void Play_ClickPotion()
    {
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(39);
        Invoke("Play_ClickPotion000", 2.0f);
    }

    void Play_ClickPotion000() // 물약 설명 출력.
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "전투 이후에도 체력은 회복 되지 않으니 물약을 적절한 타이밍에 획득하는 것이 중요해요.",
             "(일본)전투가 끝나도 체력은 회복되지 않기 때문에, 물약을 적절한 타이밍에 획득 하는 것이 중요하다구요."
             ));

        ShowSelectBoxNormal(this.gameObject, "Play_ClickPotion001", true);
    }
    void Play_ClickPotion001() // 불랙-_-망확인 상자설명
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "하나의 맵에는 두개의 보물 상자가 있답니다.\n상자를 터치해 보세요.",
             "(일본)아, 하나의 맵에는 2개의 보물 상자가 있습니다.\n보물 상자를 눌러보세요."
             ));

        // This box waits 1 s and is not gated by a touch, so the player cannot skip the treasure
        // highlight.
        Invoke("Play_ClickPotion002", 1.0f);
    }

    void Play_ClickPotion002() // 상자를 깔아준다. "자, 한 번 상자를 눌러볼까요?"
    {
        ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(63).gameObject, this.gameObject, "Play_ClickBox1");
    }
    void Play_ClickBox1() // 상자 획득
    {
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(63);
        Invoke("Play_ClickBox1_000", 2.0f);
    }
    void Play_ClickBox1_000()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "보물상자는 모양에 따라 보상의 등급이 달라져요. 참고로 황금상자가 가장 좋답니다.",
             "(일본)보물 상자는 형태에 따라 보상의 레어도가 다릅니다. 참고로, 황금 상자에서 가장 좋은 보상을 얻을 수 있어요."
             ));

        Invoke("Play_ClickBox1_001", 1.0f);
    }
    void Play_ClickBox1_001() // 상자를 하나 더 까 준다.
    {
		ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(29).gameObject, this.gameObject, "Play_ClickBox2");
    }
    void Play_ClickBox2() // 두 번째 상자 획득
    {
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(29);
        Invoke("Play_ClickBox2_000", 2.0f);
    }
    void Play_ClickBox2_000()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "상자를 획득 했다고 하더라도 보스를 물리치지 못하면, 골드만 획득할 수 있습니다. 보물상자의 보상은 획득 할 수 없게 됩니다.",
             "(일본)보물 상자를 획득해도 보스를 쓰러뜨리지 못했을 경우, 보물 상자의 보상은 얻을 수 없게되므로, 주의하세요."
             ));

        ShowSelectBoxNormal(this.gameObject, "Play_ClickBox2_001", true);
    }
    void Play_ClickBox2_001() // '파워업 버프를 주니 보스를 물리치세요' 문구 출력과 함께 파워업 버프를 까 준다.
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "이제 파워업 버프를 획득하고 보스를 물리쳐 보세요",
             "(일본)그럼 파워업 효과를 획득하여 보스를 쓰러 뜨려 보세요."
             ));
		
        ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(53).gameObject, this.gameObject, "Play_ClickPowerUp");
    }
    void Play_ClickPowerUp() // 파워업 획득
    {
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(53);
        Invoke("Play_ClickPowerUp000", 2.0f);
    }
    void Play_ClickPowerUp000()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "파워도 올라 갔으니 보스를 공격해 보도록 하죠.",
             "(일본)자, 이제 파워가 올랐습니다!\n보스를 공격합시다!"
             ));

        ShowSelectBoxTile(P3GlobalBattleDatas._puzzlelogic.GetBlock(28).gameObject, this.gameObject, "Play_ClickBoss");
    }
	

    /// <summary>
    /// Starts the boss fight with index 2, which pauses like index 1. Scenario1_Battle2 later sets
    /// index 4 so that the end of this fight goes to Play_PuzzleEnd.
    /// </summary>
    void Play_ClickBoss() // 보스 클릭
    {
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(28);
		panel_tuto.scriptUITutorialTextBoxMgr.Close();

        battle_index = 2;

        P3GlobalDatas.MonsterSkillAuto = false;
    }

    // 보스를 물리쳤음.
    void Play_PuzzleEnd()
    {
        // Takes the panel out of battle mode, then unblocks input 1 s later through TutorialOff.
        panel_tuto.BattleModeForPuzzle(false);
        Play_PuzzleEnd001();
    }

    void Play_PuzzleEnd001()
    {
        Invoke("TutorialOff", 1.0f);
    }

    /// <summary>
    /// Called by the battle code when a fight ends, and maps the current index to the step that
    /// follows. For example, 3 schedules Play_BattleEnd and 10 schedules Play_Battle2nd3End, both 2
    /// s later. Indexes without a case schedule nothing.
    /// </summary>
    public void OnBattleEnd()
    {
        switch (battle_index)
        {
            case 3:
                Invoke("Play_BattleEnd", 2.0f);
                break;
            case 4:
                Invoke("Play_PuzzleEnd", 2.0f);
                break;
            case 6:
                Invoke("Play_Battle2nd1End", 2.0f);
                break;
            case 7:
                Invoke("Play_Battle2nd2End", 2.0f);
                break;
            case 10:
                Invoke("Play_Battle2nd3End", 2.0f);
                break;
            case 12:
                Invoke("Battle5End", 2.0f);
                break;
        }

        // Enemy auto skills come back after every fight, even for indexes without a case. The
        // scripted fights turn them off again when they start.
        P3GlobalDatas.MonsterSkillAuto = true;

        // The reset happens before any scheduled step runs, so during the 2 s wait the index is 0
        // and IsBattlePause is false. The scheduled step then writes the next index.
        battle_index = 0;
    }

    // 주인공 공격, 스킬설명.
    public void Scenario1_Battle1_Start() // 주인공 스킬 설명
    {
        // Hero skill demo inside the first fight. The skill buttons used are those of hero slot 2,
        // and the box coordinates are fixed screen positions of those buttons.
        SetPuzzleTutorialType(ePuzzleTutorialType.Scenario1_Battle1);
        ShowTutorial(this.currTutorialType);
    }



    public void Play_Scenario1_Battle1()
    {
        Invoke("Play_Scenario1_Battle1_001", 3.5f);
    }

    void Play_Scenario1_Battle1_001()
    {
        Play_Scenario1_Battle1_002();
    }

    void Play_Scenario1_Battle1_002()
    {
		panel_tuto.ShowTextBoxForPuzzle(0, 0, Util.NSL(
            "화면 아래의 스킬을 사용해보세요.",
            "(일본)화면 하단의 스킬을 사용해 보십시오."
            ));
        ShowSelectBox(1, 290, -458, 100, 100, this.gameObject, "Play_Battle1_SkillClick");
    }

    void Play_Battle1_SkillClick() // 스킬 사용 선택 후
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();
        // Fires skill button 2 of hero slot 2 for the player. Then, 1 s later, a scripted monster
        // attack runs, followed by a 6.3 s wait.
        NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[2].scriptSkillButtonMgr_2.ClickSkillReserved();

        HideTextBox();
        Invoke("Play_Battle1_SkillClick001", 1.0f);
    }

    void Play_Battle1_SkillClick001()
    {
        NewBattleManager.Instance.Monster1AttackForTuto();
        Invoke("Play_Battle1_SkillClick002", 6.3f);
    }

    /// <summary>
    /// Sets a cooldown for hero 2 (arguments 2, 1), then stops time. Because Invoke uses scaled
    /// time, nothing scheduled advances until the touch on the box runs SkillClick003.
    /// </summary>
    void Play_Battle1_SkillClick002() // 스킬 쿨타임 설명. "스킬은 일정시간이 지나야 쓸 수 있어요"
    {
        NewBattleManager.Instance.uiBattleBottomMgr.RefreshSkillCoolTimeForTutorial(2, 1);
        panel_tuto.ShowTextBoxForPuzzle(0, 0, Util.NSL(
             "스킬은 일정 시간이 지나야 다시 사용할 수 있어요.\n영웅의 스킬을 사용해 보세요.",
             "(일본)스킬은 일정 시간이 지나면 다시 사용할 수 있습니다. HERO의 스킬을 사용해 보십시오!"
             ));

        Time.timeScale = 0.0f;
        ShowSelectBox(1, 175, -458, 100, 100, this.gameObject, "Play_Battle1_SkillClick003");
    }

    void Play_Battle1_SkillClick003()
    {
        NewBattleManager.Instance.uiBattleBottomMgr.aScriptUIBattleHeroMgr[2].scriptSkillButtonMgr_1.ClickSkillReserved();

        HideTextBox();
        // Restores the battle speed taken from settings instead of the value before the pause.
        // Only after this can the 4.3 s Invoke below start counting.
        Time.timeScale = P3GlobalDatas.GetGameSpeedForBattle();

        Invoke("Play_Battle1_SkillClick004", 4.3f);
    }

    void NoAction()
    {

    }

    /// <summary>
    /// Index 3 is what later makes OnBattleEnd go to Play_BattleEnd, the post-fight part of the
    /// first-map chain.
    /// </summary>
    void Play_Battle1_SkillClick004()
    {
        battle_index = 3;
    }

    /// <summary>
    /// Boss-fight stage. It turns auto off again, puts the panel into battle mode after 3.5 s, and
    /// sets index 4 a further 1 s later.
    /// </summary>
    public void Scenario1_Battle2_Start() // 주인공 스킬 설명
    {
        AutoOff();
        SetPuzzleTutorialType(ePuzzleTutorialType.Scenario1_Battle2);
        ShowTutorial(this.currTutorialType);
    }

    public void Play_Scenario1_Battle2()
    {
        Invoke("Play_Scenario1_Battle2_001", 3.5f);
    }

    void Play_Scenario1_Battle2_001()
    {
        panel_tuto.BattleModeForPuzzle(true);
        Invoke("Play_Scenario1_Battle2_002", 1.0f);
    }

    /// <summary>
    /// Index 4 routes the end of the boss fight to Play_PuzzleEnd. Enemy skills stay off until
    /// then.
    /// </summary>
    void Play_Scenario1_Battle2_002()
    {
        HideTextBox();
        battle_index = 4;
        P3GlobalDatas.MonsterSkillAuto = false;
    }

    /// <summary>
    /// Second-map entry. After 3.5 s it moves to Scenario2_Enter through the step named below, and
    /// does not call AutoOff first.
    /// </summary>
    public void Scenario2Start()
    {
        Invoke("Scenario1Start002", 3.5f);
    }

    void Scenario1Start002()
    {
        SetPuzzleTutorialType(ePuzzleTutorialType.Scenario2_Enter);
        ShowTutorial(this.currTutorialType);
    }


    void Play_Scenario2_Enter() // 두 번째 튜토리얼 시작시 대화 텍스트박스
    {
		panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "자동탐험을 사용하면 편리하지만 획득하지 못하는 버프나 보물상자가 생길 수 있으니 주의하세요.\n자동스킬을 활성화하면 전투에서 스킬을 자동으로 사용해요.",
             "(일본)AUTO 탐색을 사용하면 편리하지만 유용한 효과나 보물 상자를 획득 할 수 없는 경우도 있으므로, 유의하세요."
             ));	
        ShowSelectBoxNormal(this.gameObject, "Play_Scenario2_Enter001_JP1", true);
    }

    void Play_Scenario2_Enter001_JP1()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "AUTO 스킬을 사용하면 전투에서 스킬이 자동으로 발동합니다.",
             "(일본)전용"
             ));
        ShowSelectBoxNormal(this.gameObject, "Play_Scenario2_Enter001", true);
    }

    /// <summary>
    /// Dims the map with a half-transparent black cover pushed to z = -200, then highlights the
    /// auto-puzzle button at (4, 580). ClickPuzzleSkill001 later clears the cover and hides it.
    /// </summary>
    void Play_Scenario2_Enter001()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();

        P3GlobalBattleDatas._puzzlelogic.SpriteBlockBG.transform.localPosition = new Vector3(0, 0, -200.0f);
        UISprite uiSprite = P3GlobalBattleDatas._puzzlelogic.SpriteBlockBG.GetComponent<UISprite>();
        if (uiSprite)
        {
            uiSprite.color = new Color32(0, 0, 0, 128);
        }
        P3GlobalBattleDatas._puzzlelogic.SpriteBlockBG.SetActive(true);
        
        ShowSelectBox(1, 4, 580, 100, 100, this.gameObject, "ClickPuzzleAuto");
    }

    /// <summary>
    /// Clicks auto puzzle without checking its current state, then stops time until the auto-skill
    /// box at (104, 580) is touched.
    /// </summary>
    void ClickPuzzleAuto()
    {
        PanelUIBattleTopMgr script = P3GlobalBattleDatas._puzzlelogic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>();
        if (script != null)
            script.ClickPuzzleAutoButton();

        Time.timeScale = 0.0f;
        ShowSelectBox(1, 104, 580, 100, 100, this.gameObject, "ClickSkillAuto");
    }

    void ClickSkillAuto()
    {
        PanelUIBattleTopMgr script = P3GlobalBattleDatas._puzzlelogic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>();
        // The setting is checked first, so this click only turns auto skill on and never turns it
        // off.
        if (script != null && SystemSettingMgr.bAutoSkill == false)
            script.ClickAutoButton();

        ClickPuzzleSkill001();
    }

    void ClickPuzzleSkill001()
    {
        P3GlobalBattleDatas._puzzlelogic.SpriteBlockBG.transform.localPosition = new Vector3(0, 0, -200.0f);
        UISprite uiSprite = P3GlobalBattleDatas._puzzlelogic.SpriteBlockBG.GetComponent<UISprite>();
        if (uiSprite)
        {
            uiSprite.color = new Color32(0, 0, 0, 0);
        }
        P3GlobalBattleDatas._puzzlelogic.SpriteBlockBG.SetActive(false);

        // Index 5 pauses the next fight through IsBattlePause. When the battle code passes 5 to
        // Scenario2_Battle_Start, it picks the slime-fight stage.
        battle_index = 5;
        Time.timeScale = P3GlobalDatas.GetGameSpeedForBattle();
    }

    /// <summary>
    /// The parameter shadows the field, so this switches on the value the caller passes, not on the
    /// stored index. For 11 it shows nothing. For any other value without a case it replays the
    /// current stage.
    /// </summary>
    public void Scenario2_Battle_Start(int battle_index)
    {
        switch (battle_index)
        {
            case 5:
                SetPuzzleTutorialType(ePuzzleTutorialType.Scenario2_Battle1);
                break;
            case 7:
                SetPuzzleTutorialType(ePuzzleTutorialType.Scenario2_Battle2);
                break;
            case 8:
                SetPuzzleTutorialType(ePuzzleTutorialType.Scenario2_Battle3);
                break;
            case 11:
                return;
        }
        ShowTutorial(this.currTutorialType);
    }

    // 2번째 던전 몬스터(슬라임) 처치
    public void Play_Scenario2_Battle1()
    {
        // Turns enemy skills off before the intro, then waits 3.5 s and shows the text. After a
        // full-screen touch it sets index 6 and battle mode.
        P3GlobalDatas.MonsterSkillAuto = false;
        Invoke("Play_Scenario2_Battle1_001", 3.5f);
    }

    void Play_Scenario2_Battle1_001()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Standard, eTutorialHelperPosition.Left, Util.NSL(
             "이번 전투는 용병 없이 충분할 것 같아요.",
             "(일본)아, 이번 전투에서는 친구 HERO을 참전 시키지 않아도 괜찮을 것 같네요."
             ));
        ShowSelectBoxNormal(this.gameObject, "Play_Scenario2_Battle1_002", true);
    }

    void Play_Scenario2_Battle1_002()
    {
        Time.timeScale = P3GlobalDatas.GetGameSpeedForBattle();
        panel_tuto.scriptUITutorialTextBoxMgr.Close();
        battle_index = 6;
        P3GlobalDatas.MonsterSkillAuto = false;
        panel_tuto.BattleModeForPuzzle(true);
    }

    /// <summary>
    /// Sent here by OnBattleEnd for index 6. Index 7 makes the next Scenario2_Battle_Start choose
    /// the bat-fight stage and the next OnBattleEnd choose Play_Battle2nd2End.
    /// </summary>
    void Play_Battle2nd1End()
    {
        panel_tuto.BattleModeForPuzzle(false);
        battle_index = 7;
    }


    // 2번째 던전 몬스터(박쥐) 처치
    void Play_Scenario2_Battle2()
    {
        // Unlike the other scripted fights, this one keeps enemy skills on and leaves the index at
        // 7. No text is shown and nothing is scheduled.
        panel_tuto.BattleModeForPuzzle(true);
        P3GlobalDatas.MonsterSkillAuto = true;
    }

    /// <summary>
    /// Index 8 both pauses the next fight and selects the third battle stage in
    /// Scenario2_Battle_Start.
    /// </summary>
    void Play_Battle2nd2End()
    {
        panel_tuto.BattleModeForPuzzle(false);
        battle_index = 8;
    }


    // 2번째 던전 몬스터(Bigmouth?) 처치
    void Play_Scenario2_Battle3()
    {
        // Waits 7 s, then points at the helper area at (175, -575), 300x110. A touch there runs
        // Play_Click_Help.
        P3GlobalDatas.MonsterSkillAuto = false;
        Invoke("Play_Scenario2_Battle3_001", 7.0f);
    }
    void Play_Scenario2_Battle3_001()
    {
        panel_tuto.ShowTextBoxForPuzzle(0, 0, Util.NSL(
             "이번 전투는 쉽지 않을 것 같아요.\n용병을 사용해 볼까요?",
             "(일본)으악! 이번 전투는 적이 강할 것 같네요.\n 친구 HERO을 참전시켜 봅시다!"
             ));
        ShowSelectBox(1, 175, -575, 300, 110, this.gameObject, "Play_Click_Help");
    }

    /// <summary>
    /// Calls in the helper, then 4 s later sets index 10 and, after another 0.5 s, battle mode.
    /// OnBattleEnd then sends index 10 to Play_Battle2nd3End.
    /// </summary>
    void Play_Click_Help()
    {
        HideTextBox();
        NewBattleManager.Instance.UseFriend();

        Invoke("Play_Scenario_LastBattle_Start", 4.0f);
    }

    void Play_Scenario_LastBattle_Start()
    {
        HideTextBox();
        Time.timeScale = P3GlobalDatas.GetGameSpeedForBattle();
        battle_index = 10;
        P3GlobalDatas.MonsterSkillAuto = true;
        Invoke("Play_Scenario_LastBattle_Start001", 0.5f);
    }

    void Play_Scenario_LastBattle_Start001()
    {
        panel_tuto.BattleModeForPuzzle(true);
    }

    /// <summary>
    /// Index 11 makes Scenario2_Battle_Start return early, so no further stage plays. Input is
    /// unblocked 1 s later.
    /// </summary>
    void Play_Battle2nd3End()
    {
        panel_tuto.BattleModeForPuzzle(false);
        battle_index = 11;
        Invoke("TutorialOff", 1.0f);
    }


    /// <summary>
    /// Records the footstep flag through the panel first, so it is set even if this explanation is
    /// interrupted. Outside the puzzle tutorial the panel is shown, and inside it the panel only
    /// leaves battle mode.
    /// </summary>
    public void FootPrint_Tutorial_Start()
    {
        panel_tuto.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.FootStep, true);

        if(IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(true);
        }
        else
        {
            panel_tuto.BattleModeForPuzzle(false);
        }

        // Saved before time is stopped, so FootPrint_Tutorial_End can restore the speed the player
        // had, not the default battle speed.
        last_time_scale = Time.timeScale;

        Time.timeScale = 0.0f;
        panel_tuto.ShowTextBoxForPuzzle(0, 0, Util.NSL(
            "오른쪽 아래의 발자국 표시는 이동 제한 횟수 입니다.\n0이 되면 움직일 때마다 공격력과 방어력이 줄어드니 주의하세요.",
            "(일본)화면 우측 하단의 족적은 이동 제한 횟수입니다.\n0이되면 움직일 때마다 공격력과 방어력이 줄어들기 때문에 유의하세요."
            ));
        ShowSelectBox(1, 245, -360, 90, 90, this.gameObject, "FootPrint_Tutorial_End");
    }

    void FootPrint_Tutorial_End()
    {
        HideTextBox();

        if(IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(false);
        }

        // Restores the value saved by the start method. If this method runs without a start before
        // it, the value saved by an earlier run is used, which is 0 when nothing has been saved
        // yet.
        Time.timeScale = last_time_scale;
    }


    /// <summary>
    /// Same flow as FootPrint_Tutorial_Start, but records FootStep2 and passes an empty second
    /// string to Util.NSL.
    /// </summary>
    public void FootPrint_Tutorial_Start2()
    {
        panel_tuto.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.FootStep2, true);

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(true);
        }
        else
        {
            panel_tuto.BattleModeForPuzzle(false);
        }

        last_time_scale = Time.timeScale;

        Time.timeScale = 0.0f;
        panel_tuto.ShowTextBoxForPuzzle(0, 0, Util.NSL(
            "더 강한 영웅일 수록 이동력 부족을 많이 극복할 수 있답니다.",
            ""));
        ShowSelectBox(1, 245, -360, 90, 90, this.gameObject, "FootPrint_Tutorial_End");
    }

    void FootPrint_Tutorial_End2()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(false);
        }

        Time.timeScale = last_time_scale;
    }

    /// <summary>
    /// Only marks the floor-5 fight. OnBattleEnd sends index 12 to Battle5End 2 s after the fight
    /// ends.
    /// </summary>
    public void Enter_Floor5_Start()
    {
        battle_index = 12;
    }

    /// <summary>
    /// Index 13 has no case in OnBattleEnd or IsBattlePause, so later fights behave normally. The
    /// Floor5Enter flag is recorded through the panel.
    /// </summary>
    void Battle5End()
    {
        battle_index = 13;

        panel_tuto.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.Floor5Enter, true);

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(true);
        }

        Enter_Floor5_End();
    }

    void Enter_Floor5_End()
    {
    }

    /// <summary>
    /// HP-shortage help, first version. The floor-ready flag stays false from here until
    /// HpLeak1_StartEnd sets it back, and every delay is multiplied by timeScale.
    /// </summary>
    public void HpLeak1_Start()
    {
        P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady = false;

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(true);
        }

        // Invoke counts scaled seconds, so multiplying by timeScale keeps the wall-clock wait
        // fixed. At speed 2 this is 3 scaled seconds, which is 1.5 real seconds.
        Invoke("HpLeak1_Start000", 1.5f * Time.timeScale);
    }

    public void HpLeak1_Start000()
    {
        // The text box is given this object and the name of the next step, so the chain only
        // continues when the text box manager calls HpLeak1_Start0001.
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Sigh, eTutorialHelperPosition.Left, Util.NSL("바보같은 주인님, 체력이 부족하네요. 제가 보너스 물약을 하나 드리죠", ""), this.gameObject, "HpLeak1_Start0001");
    }

    public void HpLeak1_Start0001()
    {
        Invoke("HpLeak1_Start001", 0.5f * Time.timeScale);
    }

    public void HpLeak1_Start001()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();

        // Set before CreateMapItem, so anything that reads GetCreateItemIndex while the item is
        // created sees 1 for this version and 2 for HpLeak2.
        create_item_index = 1;

        int combat_pos = P3GlobalBattleDatas._puzzleController.combat_pos;

        P3GlobalBattleDatas._puzzlelogic.CreateMapItem(combat_pos);
        // The box sits on the block at the player's combat position and accepts a touch anywhere
        // on screen.
        ShowSelectBoxTile2(P3GlobalBattleDatas._puzzlelogic.GetBlock(combat_pos).gameObject, this.gameObject, "HpLeak1_Start002", true);
        // The timer makes the step advance after 0.5 s even without a touch. Whichever of the
        // touch or the timer comes first runs HpLeak1_Start002.
        Invoke("HpLeak1_Start002", 0.5f * Time.timeScale);
    }

    public void HpLeak1_Start002()
    {
        panel_tuto.HideSelectBoxForPuzzle();

        // Cancelling here stops the timed call from running the move a second time when a touch
        // arrived first. When the timer came first, it just clears nothing.
        CancelInvoke("HpLeak1_Start002");
        int combat_pos = P3GlobalBattleDatas._puzzleController.combat_pos;
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(combat_pos);

        Invoke("HpLeak1_StartEnd", 0.5f * Time.timeScale);
    }

    public void HpLeak1_StartEnd()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();

        // The HPLeak flag is recorded only at the end of the chain, so an interrupted run leaves
        // it unset.
        panel_tuto.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HPLeak, true);
        P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady = true;

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(false);
        }
    }








    public void HpLeak2_Start()
    {
        P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady = false;

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(true);
        }

        // Same start as HpLeak1. The item index differs, and this version adds a short ready
        // window before a closing remark.
        Invoke("HpLeak2_Start000", 1.5f * Time.timeScale);
    }

    public void HpLeak2_Start000()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Sigh, eTutorialHelperPosition.Left, Util.NSL("바보같은 주인님, 또 체력이 부족하네요. 이번에는 미지의 버프긴 한데..", ""), this.gameObject, "HpLeak2_Start0001");
    }

    public void HpLeak2_Start0001()
    {
        Invoke("HpLeak2_Start001", 0.5f * Time.timeScale);
    }

    public void HpLeak2_Start001()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();

        create_item_index = 2;

        int combat_pos = P3GlobalBattleDatas._puzzleController.combat_pos;

        P3GlobalBattleDatas._puzzlelogic.CreateMapItem(combat_pos);
        // Here full-screen touch is off, so only the timer or a touch inside the box advances the
        // step.
        ShowSelectBoxTile2(P3GlobalBattleDatas._puzzlelogic.GetBlock(combat_pos).gameObject, this.gameObject, "HpLeak2_Start002", false);
        Invoke("HpLeak2_Start002", 0.5f * Time.timeScale);
    }

    public void HpLeak2_Start002()
    {
        panel_tuto.HideSelectBoxForPuzzle();

        CancelInvoke("HpLeak2_Start002");
        int combat_pos = P3GlobalBattleDatas._puzzleController.combat_pos;
        P3GlobalBattleDatas._puzzlelogic.MovePosForIndex(combat_pos);

        // Lets the floor count as ready for 1 s after the move, then HpLeak2_Start003 sets it back
        // to false while the remark is shown.
        P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady = true;
        Invoke("HpLeak2_Start003", 1.0f * Time.timeScale);
    }

    /// <summary>
    /// Records HPLeak2 while the Surprise text is shown. The flag is sent before the final close,
    /// unlike HpLeak1, which sends its flag in the end step.
    /// </summary>
    public void HpLeak2_Start003()
    {
        P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady = false;

        panel_tuto.scriptUITutorialTextBoxMgr.Init(eTutorialHelperType.Surprise, eTutorialHelperPosition.Left, Util.NSL("이번에는 운이 좋았네요!", ""));
        panel_tuto.SetTutorialBoolTypeFlagAndSendToServer(eTutorialBoolType.HPLeak2, true);
        // Scaled in the same way as the other HP-shortage delays, so the remark stays for about
        // 1.5 real seconds at any game speed above 0.
        float leftTime = 1.5f * Time.timeScale;
        Invoke("HpLeak2_StartEnd", leftTime);
    }

    /// <summary>
    /// Sets the floor-ready flag back to true and hides the panel again outside the puzzle
    /// tutorial, which ends the chain.
    /// </summary>
    public void HpLeak2_StartEnd()
    {
        panel_tuto.scriptUITutorialTextBoxMgr.Close();

        P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsFloorInReady = true;

        if (IsPuzzleTutorial() == false)
        {
            panel_tuto.gameObject.SetActive(false);
        }
    }
}
