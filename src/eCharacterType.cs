public enum eCharacterType
{
	None,
	Kids,	// 어린이
	Boy,		// 소년
	Women,	// 여성
	Men,		// 남성

	/// <summary>
	/// The W_ block runs alphabetically from W_Alchemist at 5 to W_Yankee at 44.
	/// </summary>
	W_Alchemist,	// 연금술사 여
	W_Archangel,	// 블라디 여
	W_Archer,		// 아쳐 여
	W_Ari,			// 아리 여
	W_Artist,		// 아티스트 여
	W_Cannon,	// 대포순악 여
	W_Captain,	// 유디펠 여
	W_Chef,		// 셰르카 여
	W_Crossbow,	// 아몬드 여
	W_Death,		// 데스 여
	W_Firelock, // 말로디 여
	W_Gayageum,	// 가야금순악 여
	W_Ghost,		// 엘리마 여
	W_Guitarist,	// 하미 기타 여
	W_Hunter,	// 이안 여
	W_Idol,		// 아이돌 여
	W_Indian,	// 낸시 여
	W_Mafia,		// 발키리 여
	W_Magician,	// 블루마린 여
	W_Maid,		// 지아 여
	W_Ninja,		// 김자옥 여
	W_Otaku,		// 나루에 여
	W_Paladin,	// 니엘롯 여
	W_Pierrot,	// 피에로 여
	W_Priest,	// 라반 여
	W_Prophet,	// 샤누 여
	W_Racinggirl,// 레이싱 걸 여
	W_Robotics,	// 아리엘 여
	W_Sandninja,	// 가타리타 여
	W_Schemer,	// 자원 여
	W_Shaman,	// 코코 여
	W_Showgirl,	// 쇼걸 여
	W_Sister,	// 연회장 수녀 여
	W_Succubus,	// 레슬리 여
	W_Vampire,	// 암사디타 여
	W_Vishnu,	// 비르투오오소 여
	W_Witch,		// 카니마 여
	W_Wizard,	// 루이프 여
	W_Xiamen,	// 리리 여
	W_Yankee,	// 못이본 여

	/// <summary>
	/// The M_ block runs alphabetically from M_Angel at 45 to M_Wrestler at 85.
	/// </summary>
	M_Angel,		// 루미엘 남
	M_Anubis,	// 아누비스 남
	M_Archeologist,	// 아칼리오 남
	M_Baseballer,	// 베이벤스 남
	M_Berserker,	// 마크 남
	M_Blackknight,	// 블랙크르세이더 남
	M_Boxer,		// 제로 남
	M_Bum,		// 곽노숙남 남
	M_Butler,	// 마틴 남
	M_Cowboy,	// 노룡 남
	M_Crusader,	// 크르세이더 남
	M_Cyborg,	// 시비라 남
	M_Dcrusader,	// 다크크르세이더 남
	M_DJ,		// 테크론 남
	M_Doctor,	// 민길 남
	M_DollMaster,// 사이볼 남
	M_Exorcist,	// 엑소시스트 남
	M_Farmer,	// 카를로스 남
	M_Goblin,	// 고블린 남
	M_Hong,		// 홍범도 남 ( 독립군 )
	M_Jillian,	// 재리안 남
	M_Kamen,		// 강승기 남
	M_LesserPanda,	// LP맨 남
	M_Madman,	// 페일린 남
	M_Monk,		// 윤가 남
	M_Muaythai,	// 무아이살 남
	M_Musketeer,	// 뮤시드 남
	M_Necromancer,	// 무스 남
	M_Philomath,	// 아인 남
	M_Pope,		// 빅터 남
	M_Samurai,	// 아키라 남
	M_Satan,		// 사탄 남
	M_Shield,	// 리디아 남
	M_Smith,		// 슈트라우트 남
	M_Soldier,	// 레이드 남
	M_Spy,		// 스파이 남
	M_Taekwondo,	// 벤치킥왕 남
	M_Teemo,		// 티모 남
	M_Warrior,	// 이탄 남
	M_Werewolf,	// 볼프강 남
	M_Wrestler,	// 싸물v 남

	K_Detective,// 미남탐정
	K_MagicGirl,// 마법소녀

	M_Main, //남자 메인 캐릭터

	/// <summary>
	/// Entries from here on are appended after M_Main at 88, so W_ and M_ prefixes interleave and
	/// no prefix marks a value range past this point.
	/// </summary>
	M_Balthazar,	// 힘센스케일 남
	W_Maria,		// 마리아 여
	M_Faust,		// 파우스트 남
	M_Soldier1,	// 군대 남
	M_Soldier2,	// 군대 남
	W_Demon1,		// 악마 여
	W_Blue_Satan,	// 파랑 악마 여
	W_Brown_Satan,	// 갈색 악마 여
	M_Main2,		// 남자 메인 캐릭터 2
	W_Soul,			// 원령 여
	W_Lady,			// 숙녀 여 뱀파이어
	W_Princess,		// 공주 여 뱀파이어
	W_Girl,			// 그녀 여 뱀파이어
	W_Alice,		// 앨리스 여 뱀파이어
	M_Dninja,		// 무장입은 여자
	M_Saladin,		// 살라딘
	M_Frankenstein,	// 코잔듯 뚱뚱한 아저씨
	M_Chargewarrior,// 돌진하는 전사
	M_Windsprite,	// 바람의 요정
	M_Ancientrobo,	// 고대 기계
	W_Highelf,		// 하이엘프여
	W_Darkelf,		// 다크엘프여
	W_Jshaman,		// 정수리 샤먼
	W_Skheal,		// 해골 회복 여
	W_Skmagic,		// 해골 마법 여
	M_Sklance,		// 해골 창잡이 남
	M_Skdagger,		// 해골 단검들은 남
	W_Sksword,		// 해골 검든 여
	M_Skshield,		// 해골 방패 남

	/// <summary>
	/// _End is 118, one past M_Skshield, so it can bound loops over real entries.
	/// </summary>
	_End
}
