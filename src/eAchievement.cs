// 2015.05.12 도전과제 타입

public enum eAchievementState
{
	_None,

	/// <summary>
	/// Open, Complete and RewardComplete are 1, 2 and 3; _None at 0 and _End at 4 mark the bounds.
	/// </summary>
	Open,
	Complete,
	RewardComplete,

	_End
}

public enum eAchievementReqType
{
	_None,

	/// <summary>
	/// Each code in the trailing comments equals the member value plus ten: HeroSummon is 1 with
	/// H000011, and ClearEliteChapterAllMission is 26 with H000036. Inserting a member breaks that
	/// match.
	/// </summary>
	HeroSummon,					// H000011	특정 횟수만큼 소울 소환하기(경험치광석(영웅의서 범용 소환 언락 조건))
	UseSkillSlot1,				// H000012	"1" 슬롯에 스킬 조각"을 사용하는 누적 횟수
	UseSkillSlot2,				// H000013	"2" 슬롯에 스킬 조각"을 사용하는 누적 횟수
	GetTresureBox,				// H000014	탐색가능한 상자를 획득한 누적 횟수
	GetItem,					// H000015	누적 아이템 획득 횟수
	HeroLevelUp,				// H000016	소울 만렙을 누적 달성한 횟수
	HeroEnchant,				// H000017	영웅 강화를 누적 시도한 횟수
	AddFriend,					// H000018	친구 추가에 누적 성공한 횟수
	SendDPToFriend,				// H000019	드래곤 파워를 누적 친구에게 선물한 횟수
	HeroEvolution,				// H000020	영웅 진화를 누적 시도한 횟수
	Login,						// H000021	로그인을 누적 성공한 횟수
	BattleWin,					// H000022	전투 승리한 누적 횟수
	Battle,						// H000023	전투에 누적 도전한 횟수
	HeroLevelMax,				// H000024	소울 만렙 달성한 영웅 개수(등급별 구분 없이)
	CollectNewHero,				// H000025	소울 최초 획득한 영웅 개수(등급별 구분 없이)
	SuperMonster,				// H000026	초월의 방 누적 입장 횟수
	PVP,						// H000027	pvp(용사의 시련) 누적 참여 횟수
	ClearTowerWithFloor,		// H000028	N층 이상의 무한의 탑을 달성한 횟수
	ClearChapter,				// H000029	특정 챕터의 스테이지를 마지막까지 누적 클리어한 횟수
	ClearChapterAllMission,		// H000030	특정 챕터의 전체 미션을 누적 성공한 횟수
	ClearElementChapter,		// H000031	특정 엘리멘탈 챕터의 스테이지를 마지막까지 누적 클리어한 횟수
	ClearElementChapterAllMission,	// H000032	특정 엘리멘탈 챕터의 전체 미션을 누적 성공한 횟수
	ClearWeekChapter,			// H000033	특정 주말 챕터의 스테이지를 마지막까지 누적 클리어한 횟수
	ClearWeekChapterAllMission,	// H000034	특정 주말 챕터의 전체 미션을 누적 성공한 횟수
	ClearEliteChapter,			// H000035	특정 일반 챕터의 스테이지를 마지막까지 누적 클리어한 횟수
	ClearEliteChapterAllMission,// H000036	특정 일반 챕터의 전체 미션을 누적 성공한 횟수

	_End,

	ClearTowerWithFloorRange = ClearChapter,	// the chapter clear, looked up by the chapter's first and last floors
}
