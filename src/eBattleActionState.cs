public enum eBattleActionState
{
	/// <summary>
	/// CHECK_TARGET_DEAD is zero, so a freshly created state field starts at the dead-target check.
	/// </summary>
	CHECK_TARGET_DEAD,				// CHECK! 타겟이 죽었는지? 죽었으면 바로 끝나야함ㅋㅋ
	
	MOVE_TO_TARGET_ACTION,			// 이동
	/// <summary>
	/// Each _For_Editor member sits right after its runtime twin and is one higher; inserting
	/// between them breaks that pairing.
	/// </summary>
	MOVE_TO_TARGET_ACTION_For_Editor,
	MOVE_TO_CENTER_ACTION, 			// 이동
	DISTANT_TARGET_ACTION,			// 원거리 쏙 하고 등장하는 연출
	
	ATTACK_ACTION,					// 공격 액션
	ATTACK_ACTION_For_Editor,
	
	SKILLSTART_ACTION,				// 스킬 집중 액션
	SKILLSTART_ACTION_FOR_EDITOR,
	
	SKILL_ACTION,					// 스킬 타격 액션
	SKILL_ACTION_FOR_EDITOR,
	SKILL_CHANCE_EFFECT_ACTION,		// 광역스킬 변환 - 타겟을 바꾸네!?

	DAMAGED_ACTION,					// 데미지 받는 모션
	DAMAGED_ACTION_For_Editor,
	NODAMAGE_HIT,					// 데미지 없는 모션
	NODAMAGE_HIT_For_Editor,
	DAMAGED_ACTION_NODELAY,			// 지연시간 없이 빠르게 증발데미지 받는 모션추가
	DAMAGED_EFFECT_ACTION,			// DAMAGED_ACTION에 이펙트추가
	DAMAGED_EFFECT_ACTION_NODELAY,
	NUCKBACK_ACTION,				// 넉백
	NUCKBACK_ACTION_For_Editor,
	SHORT_NUCKBACK_ACTION,			// 흔들림
	SHORT_NUCKBACK_ACTION_For_Editor,
	SHAKE_ACTION,					// 흔들림
	SHAKE_ACTION_For_Editor,
	SHORT_SHAKE_ACTION,				// 흔들림
	MOVE_BACK_ACTION,				// 후퇴
	MOVE_BACK_ACTION_For_Editor,
	MOVE_BACK_ACTION_For_Stand,
	DAMAGED_MOVE_BACK_ACTION,
	DAMAGED_MOVE_BACK_ACTION_For_Editor,

	DELAY_ACTION,					// 지연시간

	SKILL_ACTION_COMPLETE,			// 스킬 액션 완료 처리
	NORMAL_ACTION_COMPLETE,			// 일반 공격 액션 완료 처리
	NORMAL_ACTION_COMPLETE_For_Editor,

	MISS_ACTION,					// 회피함

	DEAD_ACTION,					// 죽는 모션
	DEAD_ACTION_COMPLETE,			// 죽는 모션 끝 - 완료 처리

	HIT_COMPLETE,					// 맞는 모션 끝 - 완료 처리

	/// <summary>
	/// MISS_MSG_ACTION is 39 here but 27 in eBattleActionType. Names shared between the two enums
	/// do not share values, so map them by name, not by cast.
	/// </summary>
	MISS_MSG_ACTION,				// Miss Msg

	HP_ACTION,						// Hp 바 처리
	HP_ACTION_COMPLETE,				// Hp 바 처리

	SKILL_ACTION_EFFECT,			// 스킬 연출 처리
	SKILL_ACTION_EFFECT_COMPLETE,

	SKILL_EFFECT_BUFF,				// 스킬 연출후 버프 처리
	SKILL_EFFECT_BUFF_COMPLETE,

	SKILL_VISUAL_FADE_OUT,
	SKILL_VISUAL_FADE_IN,
	SKILL_VISUAL_ANI_STOP,
	SKILL_VISUAL_ANI_RESUME,
	SKILL_NAME_MESSAGE,
	PLAY_STATE_ANI,
	ADD_SKILL_DATA,
	CLEAR_SKILL_DATA,
	
	CREATE_STATE_EFFECT,			// 상태이상 이펙트 생성
	
	ASSIST_PARTY_ENTER,				// 지원파티 등장
	ASSIST_ACTION_COMPLETE,			// 지원파티 완료 처리
	
	MOVE_OUT_ACTION,
	
	/// <summary>
	/// These also exist in eBattleActionType, but at different positions and so with other values.
	/// </summary>
	INIT_BATTLE_POSITION,			// 전투 시작 연출 선행 세팅
	INIT_PUZZLE_POSITION,			// 전투 시작 연출 선행 세팅

	SUMMON_BATTLE_POSITION,			// 전투 소환 연출 선행 세팅

	BATTLEBASE_HIDE,				// 배경 전투 연출 선행 세팅
	PLAYER_SCALE_UP,				// CamActorPlayer 를 키우는 코드
	MONSTER_SCALE_UP,				// CamActorMonster 를 키우는 코드

	PUZZLE_FADE_IN,					// 퍼즐 Fade In

	PUZZLE_FADE_OUT,				// 퍼즐 Fade Out

	LEADER_MOVE_BACK,				// Leader Move Back

	LEADER_DROP,					// Leader Drop

	LEADER_IN_PUZZLE,				// Leader Go In Puzzle

	HP_ON, 							// HP On

	HP_OFF, 						// HP Off

	INIT_LEADER_PING,				// Leader Init
	INIT_LEADER_PONG,				// Leader Init

	ANIOBJECT_FADE_IN,				// AniObject Fade In

	ANIOBJECT_FADE_OUT,				// AniObject Fade Out

	SET_LEADER_IN_PUZZLE,			// 전투 중 Leader의 위치만 변경한다. 연출으로 처리 하지 않는다.

	PALY_LEADER_WALK_ANI,			// Leader Walk Animation

	PALY_LEADER_IDLE_ANI,			// Leader Idel Animation

	SET_BATTLE_END,					// 전투 종료~			
	
	SKILLGROUP_LAYERCONTROL_BEGIN,	// Solo Skill Play 처리 오브젝트에 Layer 변경
	SKILLGROUP_LAYERCONTROL_END,	// 위의 것과 정 반대
	
	
/* Formation CharList -------------------------------------*/
	MOVE_FORMATION,					// 진형설정에 따른 캐릭터 배치
	ShOW_FORMATION_INFO,			// 기본진형 대표 필드정보 Show
	IGNORE_MOVE_FORMATION,			// 이동하지 않는 위치만 남겨두고 리셋 : 스킬쓰고 위치 보정할때 사용
	INIT_FORMATION,					// 캐릭터 리스트 초기화 : 마지막에 호출
	DROP_FRIEND,					// 친구 등장 남은 캐릭터 정리
	FRIEND_FORMATION,				// 친구의 진형에 맞춰서 Pos [Y]만 값 변경
	CALL_FRIEND_END,

	CAMERA_SKILL_ACTION,			// 각스킬 강도에 따른 카메라 액션 처리
	BG_SKILL_ACTION,				// 스킬 사용시 배경 또는 캐릭터만 그레이스케일
	UNBG_SKILL_ACTION,				// BG Gray Scale 되돌리기
	UNBG_NODELAY_SKILL_ACTION,
	
	SET_MELEE_CAMERA_SKILL_ACTION,	// 카메라가 Puzzle쪽으로 이동시킴 (카메라 연출)
	
	ZOOMIN_ACTION,					// 카메라 이펙트 처리 Zoom in
	ZOOMOUT_ACTION,					// 카메라 이펙트 처리 Zoom Out

	CAMERA_CRITICAL_ACTION,			// 크리티컬 효과 - Stage 연출 사항과 관련이 있음 스킬 변경 효과 해결

	RESET_CAMERA_ACTION,			// TargetActor 가 원위치 됨 SetMeleeAction 제거
	
	IGNORE_TURN_ACTION,				// Hero 커맨드 무시
	IGNORE_TURN_END_ACTION,			// Hero 커맨드 무시	해제
	
	DAMAGE_CUTSCENE_ACTION,			// 데미지 동영상

	HIT_STRIKE_ACTION,				// 타격 이펙트 효과 타격 시점에 발동
	HIT_UPPERCUT_ACTION,			// 타격 이펙트 효과 타격 시점에 발동
	HIT_CRITICAL_ACTION,			// 타격 이펙트 효과 타격 시점에 발동

	CLEAR_BUFF_EFFECT,				// ActorList의 Effect list 초기화한다.
	SKILL_CHANCE_TALK,				// 속성 변화 멘트

	UPDATE_SKILL_TURNCOUNT,
	STOP_MOTION,					// 슬로우 모션 잠시 동영상으로 강제 제거
	RESUME_MOTION,					// 슬로우 모션 재생

	PUZZLE_FREEZE,					// 퍼즐 봉쇄
	PUZZLE_SILENCE,					// 퍼즐 침묵
	PUZZLE_INVINCIBLE,				// 퍼즐 무적
	PUZZLE_BLIND,					// 퍼즐 흐림
	PUZZLE_HP_RECOVER,				// 퍼즐 회복
	START_GAME,						// 퍼즐 시작
	
	GIAINT_RETREAT_MOVE,			// 자이언트 몬스터 턴 끝으로 물러섬 - 이동
	GIAINT_RETREAT_RETURNOBJ,		// 자이언트 몬스터 턴 끝으로 물러섬 - Formation으로 다시 돌아옴
	
	RESET_RESIST,					// 곤륜 툴팁
/*--------------------------------------------------------------*/
	MOVE_FORMATION_FROM_SKILL,		// 스킬로 인한진형 변경
	BADSKILL_COPY_ACTION,			// 모방의두건 스킬카피 처리
	SKILL_STEAL,					// 스킬스틸
	SKILL_LOST,						// 스킬스틸해제

}
