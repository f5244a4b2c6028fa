/*
 * Turns server mail records into client letter objects and works out the localized sender name and
 * message shown for them. SetInfo copies the raw post fields, then runs the nickname and message
 * helpers. The message helper calls GetPostNSLItemName for most kinds of post, so the attachment's
 * display name usually becomes the letter text. SetInfoForHeroByGM builds a local letter with no
 * server record and takes its serial number from a shared counter in the game manager. Compare
 * orders letters by serial number, largest first, for sorting a letter list.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class P3Letter
{
	/// <summary>
	/// Serial number. The letter box keys its dictionary on this value as a string, so it must be
	/// unique within one box, and Compare sorts on it.
	/// </summary>
	public long			iLetterSN = 0;
	public long			iSendUserSN = 0;
	public int			iSendHeroIndex = 0;
	public int			iSendUserLevel = 0;
	public string		strSendUserName = "";
	public string		strMessage = "";
	/// <summary>
	/// Attachment category. SetInfo casts the server's add type straight into this enum, so the two
	/// enums must share numeric values.
	/// </summary>
	public eLetterAttachType letterAttachType = eLetterAttachType.NONE;
	/// <summary>
	/// Attachment code from the post, such as an item or hero index depending on the category.
	/// SetInfoForHeroByGM stores the hero index here.
	/// </summary>
	public int 			iLetterAttachType2 = 0;
	public int 			iLetterAttachValue = 0;
	/// <summary>
	/// Expiry moment. It stays at the default DateTime until SetInfo or SetInfoForHeroByGM runs.
	/// </summary>
	public DateTime		dtDeleteTime;
	
	// UI List 에서 오브젝트 추가된 것인지 확인하기 위해
	public bool			bLetterListObjAdded = false;
	
	public P3Letter() {}
	
	/// <summary>
	/// Fills the display fields from one server post. The sender level is not set here and keeps
	/// whatever value it held before.
	/// </summary>
	public void	SetInfo( dralelor.Post post )
	{
		iLetterSN = post.sn;					// 우편 SN
		iSendUserSN = post.sender_user_sn;		// 발신자 SN
		iSendHeroIndex = post.sender_hero;		// 발신자 영웅 인덱스
		
		strSendUserName = GetPostNSLNick( post );	// 발신자 닉네임
		strMessage = GetPostNSLMessage( post );		// 우편 메시지
		
		letterAttachType = (eLetterAttachType)post.add_type;			// 첨부 타입
		iLetterAttachType2 = post.add_code;
		iLetterAttachValue = post.add_count;		// 첨부 수량
		// The single-argument DateTime constructor reads the value as 100-nanosecond ticks counted
		// from year 1, so expire_time must arrive in that unit.
		dtDeleteTime = new DateTime(post.expire_time);
	}
	
	// 퀘스트 보상용
	public void	SetInfoForHeroByGM( int iHeroIndex )
	{
		// Post-increment: the letter takes the counter's current value and the shared counter
		// moves up by one, so consecutive calls get distinct serial numbers.
		iLetterSN = P3GameMgr.Instance.iNextNewSN++;	// 우편 SN
		iSendUserSN = P3GameMgr.Instance.account.userSN;		// 발신자 SN
		strSendUserName = P3GameMgr.Instance.account.userNickName;	// 발신자 닉네임
		strMessage = Util.NSL("퀘스트보상");
		letterAttachType = eLetterAttachType.Hero;					// 첨부 타입
		iLetterAttachType2 = iHeroIndex;
		iLetterAttachValue = 1;										// 첨부 수량
		// The letter expires one year after the server-adjusted current time, and the sender is
		// the local account itself.
		dtDeleteTime = Util.GetDateTimeNowByServer().AddYears( 1 );
	}
	
	/// <summary>
	/// SN이 a가 b보다 크면 -1
	/// SN이 a가 b보다 작으면 1
	/// SN이 같으면 0
	/// isReverse가 true면 부호반대
	/// </summary>
	public static int Compare(P3Letter a, P3Letter b) {
        // A null on either side counts as equal instead of throwing, so null entries have no
        // defined place in a sorted list.
        if (a == null || b == null) return 0;

        long ai = 0;
		long bi = 0;
 
        // This is fixed to true, so only the first branch below runs and larger serial numbers
        // sort first.
        bool isReverse = true;
		
		ai = a.iLetterSN;
		bi = b.iLetterSN;
		
		if(ai == bi) {
			return 0;
		}
		
        // Example: a = 12, b = 7 gives -1, which places a before b. a = 7, b = 12 gives 1.
        if (isReverse == true) {
            if (ai < bi) return 1;
            else return -1;
        } else {
            if (ai > bi) return 1;
            else return -1;         
        }   
    }
	
	// 보상물품이름
	public static string GetPostNSLItemName(dralelor.Post post, bool is_count = false)
	{
		string strRes = string.Empty;
		string strCount = string.Empty;
		
		// Chooses the label by attachment category. The count is always appended for currencies,
		// materials and element marks. For the later point, boost and pass categories it is
		// appended only when is_count is true.
		switch( post.add_type )
		{
		case dralelor.ePostAddType.DP:		// DP
			strRes = string.Format("{0} {1}", Util.NSL("DP"), post.add_count);
			break;
			
		case dralelor.ePostAddType.BP:		// BP
			strRes = string.Format("{0} {1}", Util.NSL("BP"), post.add_count);
			break;
			
		case dralelor.ePostAddType.GOLD:	// 골드
			strRes = string.Format("{0} {1}", Util.NSL("골드"), post.add_count);
			break;
			
		case dralelor.ePostAddType.CASH:	// Cash
			strRes = string.Format("{0} {1}", Util.NSL("캐쉬"), post.add_count);
			break;
			
		case dralelor.ePostAddType.Material:	// 졸병 강화에 도움을 주는 물품
			// Here add_code is read as a material type and add_count as the quantity.
			strRes = string.Format("{0} {1}", P3String.GetMaterialName( (eMaterialType)post.add_code ), post.add_count);
			break;
			
		case dralelor.ePostAddType.Item:		// 아이템
			// Item-like categories build a throwaway item from add_code with a count of 1 so they
			// can reuse the shared full-name lookup. Lottery tickets, coupons and costumes repeat
			// the same pattern.
			P3Item tempItem = new P3Item();
			tempItem.Set(post.add_code, 0, 1);
			strRes = Util.GetItemFullName(tempItem);
			break;
			
		case dralelor.ePostAddType.Hero:		// 영웅
			// Hero attachments look up the character table by add_code. When no row is found they
			// fall back to a generic localized word.
			P3TICharacter tiCharacter = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, post.add_code);
			if(tiCharacter != null) {
				strRes = tiCharacter.NSL_name();
			}
			else {
				strRes = Util.NSL("영웅");
			}
			break;
			
		case dralelor.ePostAddType.ElementMark:	// 성각(속성별의 마크, 특이 마크)
			// add_code -> 원소마크 인덱스. 4342 라던지
			eElement elementType1 = Util.GetElementTypeByItemIndex( post.add_code );
			// add_code is first treated as an item index that maps to an element. If that gives
			// Nothing, add_code is cast directly to an element value instead.
			if( elementType1 != eElement.Nothing ) {
				strRes = string.Format("{0}{1} {2}", P3String.GetElementNameString( elementType1 ), Util.NSL("의 정수"), post.add_count);
			}
			else {
				strRes = string.Format("{0}{1} {2}", P3String.GetElementNameString( (eElement)post.add_code ), Util.NSL("의 정수"), post.add_count);
			}
			break;
			
		case dralelor.ePostAddType.User_EXP:	// 유저 경험치
			strRes = string.Format("{0} {1}", Util.NSL("유저 경험치"), post.add_count);
			break;
			
		case dralelor.ePostAddType.GuildDSLottery:	// 래플 티켓
		case dralelor.ePostAddType.GuildLegendLottery:
		case dralelor.ePostAddType.GuildUniqueLottery:
			P3Item tempItem2 = new P3Item();
			tempItem2.Set(post.add_code, 0, 1);
			strRes = Util.GetItemFullName(tempItem2);
			break;
			
		case dralelor.ePostAddType.GuildSttSLottery:	// 에픽급 래플 티켓
			P3Item tempItem3 = new P3Item();
			tempItem3.Set(post.add_code, 0, 1);
			strRes = Util.GetItemFullName(tempItem3);
			break;
			
		case dralelor.ePostAddType.GuildCoupon:	// 쿠폰
			P3Item tempItem4 = new P3Item();
			tempItem4.Set(post.add_code, 0, 1);
			strRes = Util.GetItemFullName(tempItem4);	
			break;
			
		case dralelor.ePostAddType.EnormousExp:	// 거인 경험치
			strRes = string.Format("{0} {1}", Util.NSL("빠른 진행 티켓"), post.add_count);
			break;
			
		case dralelor.ePostAddType.UNameChange:	// user의 이름 변경
			strRes = string.Format("{0}", Util.NSL("유저 이름 변경") );
			break;
			
		case dralelor.ePostAddType.DungeonTargetPoint:
			// From here on, the quantity is prebuilt with a leading space and attached only when
			// is_count is true. GetPostNSLMessage calls with the default false, so letter text for
			// these categories shows no number.
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("프리미엄 빠른진행"), is_count ? strCount : string.Empty );
			break;

		case dralelor.ePostAddType.CharacterPoint:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("스킬 포인트"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.UserCharacterPoint:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("유저 스킬 포인트"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.HonorPoint:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("명예 포인트"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.UserHeroBoxSize:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("영웅 인벤"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.UserEquipmentBoxSize:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("장비 인벤"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.TIContents:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("토끼단 추적기"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.GoldBoost:
			// Boost amounts carry an H suffix and the pass below carries a D suffix. For example,
			// GoldBoost with add_count 3 and is_count true shows the localized name followed by "
			// 3H".
			strCount = string.Format(" {0}H", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("골드부스트"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.CharExpBoost:
			strCount = string.Format(" {0}H", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("전투경험치부스트"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.TermOfValidityPass:
			strCount = string.Format(" {0}D", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("정액제"), is_count ? strCount : string.Empty );
			break;

		case dralelor.ePostAddType.ETHERS_FIRE_TO_WATER_COUPON:
			strCount = string.Format(" {0}", post.add_count);
			strRes = string.Format("{0}{1}", Util.NSL("에테르 속성 변경권"), is_count ? strCount : string.Empty );
			break;
			
		case dralelor.ePostAddType.ItemCostume:
			P3Item tempItem5 = new P3Item();
			tempItem5.Set(post.add_code, 0, 1);
			strRes = Util.GetItemFullName(tempItem5);
			break;
			
		default:
			// Unlisted categories show the post's own message, resolved through the language
			// table, instead of a built name.
			strRes = P3String.GetLanguageText( post.message );
			break;
		}
		
		return strRes;
	}
	
	// 우편 닉네임
	private static string GetPostNSLNick( dralelor.Post post )
	{
		// Starts from the raw nickname. Only a name whose first character is '[' is replaced;
		// every other name passes through unchanged.
		string tempStr = post.sender_nick;
		
		// '[' 가 맨 앞에 있으면 거래소 과 이름이 된다.
		if( tempStr.IndexOf('[') == 0 )
		{
			switch( post.action_sort )
			{
			case dralelor.eGoodsActionSort.ATTENDANCE_DAY_REWARD:	// [출석 {0}일차]
				// Attendance rewards rebuild the bracketed label using post.value as the day
				// number. Any other bracketed sender gets the localized post message instead.
				tempStr = string.Format( Util.NSL("[출석 {0}일차]"), post.value );
				break;
			default:
				tempStr = P3String.GetLanguageText( post.message );
				break;
			}
		}
		
		return tempStr;
	}

	// 우편 메시지
	private static string GetPostNSLMessage( dralelor.Post post )
	{
		string tempStr = string.Empty;
		
		// Most action sorts just show the attachment name. The guild cases and the default show
		// the post's own message when the attachment type is Msg. The hero-call case wraps the
		// name in one of two sentences.
		switch( post.action_sort )
		{
		case dralelor.eGoodsActionSort.LEVEL_UP:				// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.GIANT_BATTLE_POINT:		// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.NORMAL_CLEAR:			// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.ONETIME_QUEST:			// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.QUEST_REWARD:			// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.EVERYDAY_QUEST:			// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.PURCHASE:				// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.FRIEND_DEFAULT_REWARD:	// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.FRIEND_POINT_REWARD:	// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.FRIEND_INVITE_REWARD:	// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.ATTENDANCE_DAY_REWARD:	// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.GAME_LOTTERY:			// 보상물품이름 표시
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.PEVE_COUPON_SYSTEM:
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.TI_CHALLENGE:
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.RandomEventChallenge:
			tempStr = GetPostNSLItemName( post );
			break; 

		case dralelor.eGoodsActionSort.GM_GIFT:
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.EVENT_REWARD:
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.RANKING_REWARD:
			tempStr = GetPostNSLItemName( post );
			break;

		case dralelor.eGoodsActionSort.HERO_CALL_QUEST_REWARD:	// {0} 개를 보상으로 받았습니다.
			// A value of 1 selects the leader-used-as-mercenary sentence. Any other value selects
			// the general mercenary-summon sentence.
			if( post.value == 1 )
			{
				tempStr = string.Format( Util.NSL("리더가 용병으로 사용되어 {0}개를 보상으로 받았습니다."), GetPostNSLItemName( post ) );
			}
			else
			{
				tempStr = string.Format( Util.NSL("용병소환 보상으로 {0}개를 받았습니다."), GetPostNSLItemName( post ) );
			}
			break;
			
		case dralelor.eGoodsActionSort.GUILD_CREATE_DONATION:	// 길드생성 길드원 초대 선물 메시지
			tempStr = GetPostNSLItemName( post );
			break;
			
		case dralelor.eGoodsActionSort.GUILD_RECRUIT_INVITE:
			if( post.add_type == dralelor.ePostAddType.Msg )
			{
				tempStr = P3String.GetLanguageText( post.message );
			}
			else
			{
				tempStr = GetPostNSLItemName( post );
			}
			break;
			
		case dralelor.eGoodsActionSort.GUILD_RECRUIT_REGIST:
			if( post.add_type == dralelor.ePostAddType.Msg )
			{
				tempStr = P3String.GetLanguageText( post.message );
			}
			else
			{
				tempStr = GetPostNSLItemName( post );
			}
			break;

		case dralelor.eGoodsActionSort.GUILD_BOSS_CLEAR:		// 길드격 보스 토벌 보상 메시지
			if( post.add_type == dralelor.ePostAddType.Msg )
			{
				tempStr = P3String.GetLanguageText( post.message );
			}
			else
			{
				tempStr = GetPostNSLItemName( post );
			}
			break;
			
		default:
			if( post.add_type == dralelor.ePostAddType.Msg )
			{
				tempStr = P3String.GetLanguageText( post.message );
			}
			else
			{
				tempStr = GetPostNSLItemName( post );
			}
			break;
		}
		
		return tempStr;
	}
}
