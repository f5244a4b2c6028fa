public enum eBattleActionType
{
	/// <summary>
	/// MELEE_ATTACK is zero, the default for an unset action type.
	/// </summary>
	MELEE_ATTACK,				// 근접전
	RANGE_ATTACK,				// 원거리
	/// <summary>
	/// Editor variants come after both runtime attacks, unlike eBattleActionState where each one
	/// follows its twin: MELEE_ATTACK_FOR_EDITOR is 2, not 1.
	/// </summary>
	MELEE_ATTACK_FOR_EDITOR,	// 근접전
	RANGE_ATTACK_FOR_EDITOR,	// 원거리
	DOUBLE_MELEE_ATTACK,		// 연속 근접 공격
	DOUBLE_RANGE_ATTACK,		// 연속 원거리

	MELEE_SKILL,				// 스킬 근접
	STAND_SKILL,				// 멀리서 바로 날리는 스킬
	STAND_SELF_SKILL,			// 멀리서 자기 바로 날리는 힐 등
	STAND_FRIENDLY_SKILL,		// 멀리서 아군 바로 날리는 힐 등
	WIDE_SKILL,					// 광역스킬
	SKILL_FOR_EDITOR,
	
	DAMAGED,					// 맞는 사람 모션
	DAMAGED_FOR_EDITOR,			// 맞는 사람 모션
	DAMAGED_BEGIN,				// 맞는 사람 모션 처리 시작 [ 100% ]
	DAMAGED_BEGIN_NODELAY,		// 맞는 사람 모션 처리 시작 [ 100% ]
	DAMAGED_EFFECT,				// 맞는 사람 이펙트 추가 데미지 발동
	DAMAGED_EFFECT_NODELAY,		// 바로 데미지 발동
	DAMAGED_ADD,				// 맞는 사람 연타시에 처리
	DAMAGED_END,				// 맞는 사람 전투 끝
	DAMAGED_STEP1,				// 맞는 사람 스텝1
	DAMAGED_STEP2,				// 맞는 사람 스텝2

	DEATH_STEP1,				// 죽는 사람 모션 처리 [ 100% ]
	DEATH_STEP2,				// 죽는 사람 전투 끝 처리 [ 100% ]

	UPDATE_HP,					// HP 행동 액션
	
	MISSED,						// Miss 애니
	MISSED_NO_HP_ACTION,		// Miss 애니
	MISS_MSG_ACTION,			// Miss Msg 처리
	NODAMAGED_HIT,				// 데미지 없는 평타, 공격할 때 MISS_MSG_ACTION를 사용해서 따로 분리함.
	NODAMAGED_HIT_FOR_EDITOR,	// 게임옵젝한테 보내주는 콤보임

	SIMPLE_DEATH_ACTION,		// 간단한 사망 처리

	DEATH,						// 전투 불능 표시
	PLAYER_ALL_DEAD,			// 전투 불능 완료
	DELAY,
	
	PLAY_STATE_ANI,				// Play 특별 애니(상태이상처리)
	
	ENTER_ASSIST_PARTY,			// 지원파티 등장
	ATTACK_ASSIST_PARTY,		// 지원파티 액션실시
	ASSIST_ACTION_COMPLETE,		// 지원파티 완료 처리
	
	ADD_SKILL_DATA,				// 액터 Skill Effect에 연출 이펙트 추가
	CLEAR_SKILL_DATA,			// 액터 Skill Effect 리스트 지움
	
	START_BATTLE_FADE_ACTION,	// 액터 전투 전 Fade In 처리
	END_BATTLE_FADE_ACTON, 		// 액터 전투 후 Fade Out 처리
	
	INIT_BATTLE_POSITION, 		// 전투 시작 연출 선행 세팅
	INIT_PUZZLE_POSITION, 		// 전투 시작 연출 선행 세팅

	SUMMON_BATTLE_POSITION,		// 전투 소환 연출 선행 세팅

	PLAYER_SCALE,				// CamActorPlayer 를 키우는 코드
	MONSTER_SCALE,				// CamActorMonster 를 키우는 코드

	LEADER_PUZZLE_COMEBACK,			// 원래 위치로 돌아오는 연출

	HP_ON_ACTION, 					// HP Bar On	
	HP_OFF_ACTION, 					// HP Bar Off
	
	INIT_LEADER_BEGIN_ACTION,			// Leader Init
	INIT_LEADER_END_ACTION,				// Leader Init

	/// <summary>
	/// CHANGE_FORMATION, INIT_FORMATION and CALL_FRIEND_END have counterparts in
	/// eBattleActionState, but their values differ, so map them by name.
	/// </summary>
	CHANGE_FORMATION,				// 진형설정에 따른 캐릭터 배치
	INIT_FORMATION,					// 캐릭터 리스트 초기화 : 마지막에 호출
	CALL_FRIEND,					// 친구 등장
	CALL_FRIEND_END,				// 친구 등장 완료

	IGNORE_TURN,					// Hero 커맨드 무시
	IGNORE_TURN_END,				// Hero 커맨드 무시	해제

	CHANGE_FORMATION_FORSKILL,		// 광역스킬 변환에 의한 진형변경

	UPDATE_SKILL_TURNCOUNT,			// 스킬 속성 턴카운트 갱신

	STOP_MOTION,					// 슬로우 모션 잠시 동영상으로 강제 제거
	RESUME_MOTION,					// 슬로우 모션 재생

	PUZZLE_BUFF_PROCESS,			// 퍼즐 효과 스킬

	INITPOSITION_GIANTBOSS,			// 자이언트 보스는 위치가 다름

	GIAINT_RETREAT_ACTION,			// 자이언트 몬스터 턴 끝으로 물러섬
	RESET_RESIST,					// 저항력 wave시작하기전에 초기화
	BADSKILL_COPY,					// 모방의두건 스킬카피 처리
	/// <summary>
	/// SKILL_STEAL and SKILL_LOST end both this enum and eBattleActionState, yet their values
	/// differ because the enums differ in length.
	/// </summary>
	SKILL_STEAL,					// 스킬스틸
	SKILL_LOST,						// 스킬스틸 해제
}
