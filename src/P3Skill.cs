/*
 * Holds one skill slot of a character: the skill id, enchant level and learned-skill id, with
 * table rows for them looked up lazily through P3TableMgr. Every setter ends in
 * UpdateEnchantEffect, which clears the cached rows and rebuilds fTotalEnchantEffectValue by
 * summing enchant rows 1..iEnchantLevel from a static index shared by all instances. Value, name
 * and description getters read those cached totals, so they reflect the last UpdateEnchantEffect
 * call or the totals restored by deserialization. The static index is built on the first lookup
 * made after the tables report a successful load. ISerializable stores only the ids, level and
 * totals; ownerCharacter and the row caches are not written.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using System.Runtime.Serialization;
using System;
using System.Text;

public class P3Skill : ISerializable
{
	public int 									iSlotIndex;								// 스킬 슬롯 인덱스 (1 ~ 4, 검,갑옷,투구,신발)

	/// <summary>
	/// Static enchant index shared by every P3Skill, addressed as [effect type][grade][enchant
	/// level]. Effect types 1..42 and grades 1..6 are allocated, and slot 0 at each level is a null
	/// placeholder, so list[t][g][n] is the row for enchant level n. It is built once, in
	/// GetTISkillEnchantList, and nothing in this class clears it.
	/// </summary>
	[JsonIgnore]
	static List<List<List<P3TISkillEnchant>>>		g_listTISkillEnchantList = new List<List<List<P3TISkillEnchant>>>();
	
	/// <summary>
	/// ObscuredInt keeps its value masked in memory; the code casts it to int wherever it needs the
	/// plain number.
	/// </summary>
	public ObscuredInt								iIndex;									// 스킬 고유 인덱스
	public ObscuredInt								iEnchantLevel;							// 스킬 강화 단계
	public ObscuredInt								iLearnSkillIndex;						// 획득 스킬 인덱스
	[JsonIgnore]
	public P3Character								ownerCharacter;							// 스킬 장착 캐릭터

	/// <summary>
	/// Cumulative enchant bonuses indexed by (int)eSkillEnchantEffectType. They are filled by
	/// UpdateEnchantEffect and read by GetTotalEnchantEffectValue, and are also saved and restored
	/// by serialization.
	/// </summary>
	float[]									fTotalEnchantEffectValue = new float[4];

	P3TISkill								_tiSkill;								// 스킬 테이블 참조 인덱스
	[JsonIgnore]
	public P3TISkill tiSkill
	{
		get {
			// The lookup is cached only when it succeeds: a null result, or a row that is not a
			// P3TISkill (so the as-cast gives null), is retried on the next access. An id of 0
			// means an empty slot and never triggers a lookup.
			if( _tiSkill == null && (int)iIndex != 0 )
			{
				_tiSkill = P3TableMgr.Instance.GetData( eTableType.Skill, (int)iIndex ) as P3TISkill;
			}
			return _tiSkill;
		}
	}

	List<P3TISkillEnchant>								_listTISkillEnchant;
	[JsonIgnore]
	public List<P3TISkillEnchant> listTISkillEnchant
	{
		get
		{
			// Resolves the enchant rows for this skill's effect type and grade from the static
			// index. It stays null while the tables are not loaded, and is retried on later
			// accesses.
			if( _listTISkillEnchant == null && this.tiSkill != null )
			{
				_listTISkillEnchant = GetTISkillEnchantList((eSkillEffectType)Util.Decrypt( this.tiSkill.effect1_type ), this.tiSkill.grade );
			}
			return _listTISkillEnchant;
		}
	}

	P3TISkill										_tiSkill_Learn;							// 획득 스킬 테이블 참조 인덱스
	[JsonIgnore]
	public P3TISkill tiSkill_Learn {
		get {
			// Same lazy pattern as tiSkill, but keyed by iLearnSkillIndex, the skill learned onto
			// this one.
			if( _tiSkill_Learn == null && (int)iLearnSkillIndex != 0 )
			{				
				_tiSkill_Learn = P3TableMgr.Instance.GetData( eTableType.Skill, (int)iLearnSkillIndex ) as P3TISkill;
			}

			return _tiSkill_Learn;
		}
	}

	P3TISkillLearn							_tiSkillLearn;							// 스킬 획득 테이블 참조 인덱스
	[JsonIgnore]
	public P3TISkillLearn									tiSkillLearn
	{
		get {
			// Learn-chance row for this skill, found from the skill's own table row.
			// GetLearnSkillChange reads its per-grade chance arrays.
			if( _tiSkillLearn == null && this.tiSkill != null )
			{
				_tiSkillLearn = P3TableMgr.Instance.GetSkillLearnData( this.tiSkill );
			}
			
			return _tiSkillLearn;
		}
	}

	public P3Skill()
	{
	}

	/// <summary>
	/// Deserialization constructor used by ISerializable. Its key names must match GetObjectData
	/// exactly. ownerCharacter is left null, and the table caches start empty and refill lazily.
	/// The totals are taken from the stream as written and are not recomputed.
	/// </summary>
	P3Skill( SerializationInfo info, StreamingContext context )
	{
		iSlotIndex					= (int)info.GetValue( "iSlotIndex", typeof(int) );
		iIndex						= (int)info.GetValue( "iIndex", typeof(int) );
		iEnchantLevel				= (int)info.GetValue( "iEnchantLevel", typeof(int) );
		iLearnSkillIndex			= (int)info.GetValue( "iLearnSkillIndex", typeof(int) );
		fTotalEnchantEffectValue	= (float[])info.GetValue( "fTotalEnchantEffectValue", typeof(float[]) );
	}

	/// <summary>
	/// Writes the obscured fields as plain ints, so the stream holds the unmasked numbers.
	/// </summary>
	public void GetObjectData( SerializationInfo info, StreamingContext context )
	{
		info.AddValue( "iSlotIndex", iSlotIndex );
		info.AddValue( "iIndex", (int)iIndex );
		info.AddValue( "iEnchantLevel", (int)iEnchantLevel );
		info.AddValue( "iLearnSkillIndex", (int)iLearnSkillIndex );
		info.AddValue( "fTotalEnchantEffectValue", fTotalEnchantEffectValue );
	}

	#region Etc Method

	/// <summary>
	/// Drops all four cached rows so the getters look them up again for the current indices.
	/// Without this, changing iIndex or iLearnSkillIndex would keep returning the old rows.
	/// </summary>
	void   ResetTable()
	{
		_tiSkill				= null;
		_listTISkillEnchant		= null;
		_tiSkill_Learn			= null;
		_tiSkillLearn			= null;
	}

	/// <summary>
	/// A skill can be learned onto this one only if it exists, has a table row, has a different
	/// effect type, and shares the same target and scope.
	/// </summary>
	public bool IsLearnableSkill( P3Skill learnSkill )
	{
		if(learnSkill == null || (int)learnSkill.iIndex == 0 || learnSkill.tiSkill == null )
			return false;

		// Compares the stored effect1_type values directly; both sides are read the same way, so
		// equal raw values mean the same effect.
		if( (int)tiSkill.effect1_type == (int)learnSkill.tiSkill.effect1_type )
			return false;

		if( tiSkill.target != learnSkill.tiSkill.target )
			return false;

		if( (int)tiSkill.scope != (int)learnSkill.tiSkill.scope )
			return false;
		
		return true;
	}

	#endregion

	#region SetMethod

	/// <summary>
	/// Adapter from the server's skill record; all five values go through SetSkill, so the totals
	/// are rebuilt.
	/// </summary>
	public void   NProc_SetSkill( P3Character character, int iSkillSlotIndex, dralelor.Skill serverSkill )
	{
		SetSkill( character, iSkillSlotIndex, serverSkill.index, serverSkill.enchant_level, serverSkill.learn_skill_index );
	}


	public void   SetSkill( P3Skill skill )
	{
		// Copies another skill's slot, ids, level and owner, then recomputes the totals from the
		// copied level rather than copying the other skill's totals.
		SetSkill( skill.ownerCharacter, skill.iSlotIndex, (int)skill.iIndex, (int)skill.iEnchantLevel, (int)skill.iLearnSkillIndex );
	}

	/// <summary>
	/// The fields must be assigned before UpdateEnchantEffect, because it reads iIndex and
	/// iEnchantLevel to rebuild the caches and totals.
	/// </summary>
	public void   SetSkill( P3Character character, int iSkillSlotIndex, int iSkillIndex, int iSkillEnchantLevel, int iLearnSkillIndex )
	{	

		this.iSlotIndex											= iSkillSlotIndex;// 스킬은 1,2,3,4 (검, 갑옷, 투구, 신발)
		this.iIndex												= iSkillIndex;
		this.iEnchantLevel										= iSkillEnchantLevel;
		this.iLearnSkillIndex									= iLearnSkillIndex;
		this.ownerCharacter										= character;

		UpdateEnchantEffect();
	}

	/// <summary>
	/// Clears the enchant level and learned skill but keeps iIndex. With level 0,
	/// UpdateEnchantEffect leaves every total at 0.
	/// </summary>
	public void   ResetSkill( P3Character character, int iSkillSlotIndex )
	{
		this.iSlotIndex											= iSkillSlotIndex;
		this.iEnchantLevel										= 0;
		this.iLearnSkillIndex									= 0;
		this.ownerCharacter										= character;
		
		UpdateEnchantEffect();
	}


	/// <summary>
	/// Changing the level requires the UpdateEnchantEffect call below so that
	/// fTotalEnchantEffectValue and the derived values match the new level.
	/// </summary>
	public void							SetEnchantLevel(  int iSkillEnchantLevel, int iSkillEnchantEffectTypeFlag, int iSkillEnchantEffectGradeFlag )
	{
		this.iEnchantLevel											= iSkillEnchantLevel;
		UpdateEnchantEffect();
	}


	#endregion


	#region Get Method

	/// <summary>
	/// Returns the enchant rows for one effect type and grade, with element 0 null and element n
	/// for enchant level n. It returns null for grades outside 1..6, or while P3TableMgr has not
	/// finished loading; in that case the index is not built yet and a later call builds it.
	/// </summary>
	static List<P3TISkillEnchant>			GetTISkillEnchantList( eSkillEffectType skillEffectType, int iSkillGrade )
	{
		if( iSkillGrade <= 0 || iSkillGrade > 6 )
			return null;

		// 테이블로드가 안된상태라면 null 리턴
		if( !P3TableMgr.Instance.isLoadSucc )
			return null;

		// 테이블 로드 완료시만 리스트 설정
		if( g_listTISkillEnchantList.Count == 0 )
		{
			// SKILL_EFFECT_TYPE 0th Invalid value 넣어줌
			g_listTISkillEnchantList.Add( null );						// 강화타입 0 추가

			// SKILL_EFFECT_TYPE 가 소트 안되어 있기 때문에 순차적 대입을 위한 공간 할당.
			for( int i=1; i<43; ++i )
			{
				// One list per effect type, holding six grade lists after its null slot 0.
				List<List<P3TISkillEnchant>> list = new List<List<P3TISkillEnchant>>();
				list.Add( null );						// 강화타입 0 추가

				// 강화 등급
				for( int j=1 ; j<=6; ++j )
				{
					List<P3TISkillEnchant> listEnchant = new List<P3TISkillEnchant>();
					// Slot 0 is filled so that a list's Count equals the next enchant level it
					// expects.
					listEnchant.Add( null );						// 강화레벨 0 추가

					// 템 강화레벨
					list.Add( listEnchant );
				}
				
				g_listTISkillEnchantList.Add( list );
			}


			// SkillEnchant rows are numbered 1..count. Each row is filed under its effect_type and
			// grade.
			int skillEnchantTableCount = P3TableMgr.Instance.GetCount( eTableType.SkillEnchant );
			for( int i=1; i<=skillEnchantTableCount; ++i )
			{
				P3TISkillEnchant tiSkillEnchant = P3TableMgr.Instance.GetData( eTableType.SkillEnchant, i ) as P3TISkillEnchant;

				// Rows whose effect type falls outside the allocated 1..42 range are skipped.
				if( tiSkillEnchant.effect_type <= 0 || tiSkillEnchant.effect_type >= 43 )
					continue;

				// 인덱스 순서가 보장되어 있을 때만 직접 할당
				if( g_listTISkillEnchantList[ tiSkillEnchant.effect_type ][ tiSkillEnchant.grade ].Count == tiSkillEnchant.enchant )
				{
					// A row is accepted only if its enchant value equals the list's current Count,
					// so rows must arrive in ascending enchant order with no gaps. For example,
					// with [null, r1] present, a row with enchant 2 is appended; a row with
					// enchant 3 arriving first sees Count 2, and is logged and dropped.
					g_listTISkillEnchantList[ tiSkillEnchant.effect_type ][ tiSkillEnchant.grade ].Add( tiSkillEnchant );
				}
				else
				{
					// Reports the table row index of the rejected row.
					Debug.LogError("@@@ Create listTISkillEnchantListByGrade : index : " + i );	// index at of = 아이템 테이블 상에서의 강화 인덱스
				}
			}
		}

		// Returns the shared list itself, not a copy, so callers must not modify it.
		return g_listTISkillEnchantList[(int)skillEffectType][iSkillGrade];
	}

	/// <summary>
	/// Recomputes the enchant bonuses from the table. It runs after every setter, so derived values
	/// follow the current indices.
	/// </summary>
	public void UpdateEnchantEffect()
	{
		// Table 캐쉬 지움 
		ResetTable();

		// The totals are zeroed first so that an empty slot or a level of 0 yields no bonus.
		for( int i=0; i<4; ++i )
		{
			this.fTotalEnchantEffectValue[i] = 0;
		}

		if( (int)iIndex == 0 || this.tiSkill == null )
			return;

		if( (int)iEnchantLevel > 0 )
		{
			List<P3TISkillEnchant> listTiSkillEnhcant = GetTISkillEnchantList((eSkillEffectType)Util.Decrypt( tiSkill.effect1_type ), tiSkill.grade );

			P3TISkillEnchant Tp3TiSkillEnchant;

			// Sums rows 1..iEnchantLevel, capped by the number of rows. For example, at level 3
			// with cooldown decreases of 2, 3 and 5, the CooltimeDecrease total is 10. Level 5
			// with only 3 rows sums those 3.
			for( int i=1; i<listTiSkillEnhcant.Count; ++i )
			{
				// 강화단계 이상인 강화 효과는 적용하지 않는다
				if( i > (int)iEnchantLevel )
					break;

				Tp3TiSkillEnchant = listTiSkillEnhcant[ i ];
				
				fTotalEnchantEffectValue[ (int)eSkillEnchantEffectType.CooltimeDecrease	] += Tp3TiSkillEnchant.skill_cooltime_decrease_value ;
				// Each row's turn bonus is truncated to an int before adding, so two rows of 0.5
				// add 0 turns.
				fTotalEnchantEffectValue[ (int)eSkillEnchantEffectType.TurnIncrease		] += (int)Tp3TiSkillEnchant.skill_turn_increase_value ;
				fTotalEnchantEffectValue[ (int)eSkillEnchantEffectType.RateIncrease		] += Tp3TiSkillEnchant.skill_rate_increase_value ;
			}
		}
	}
	
	/// <summary>
	/// Returns the cached total, which is only as current as the last UpdateEnchantEffect call or
	/// deserialization.
	/// </summary>
	public float		GetTotalEnchantEffectValue( eSkillEnchantEffectType skillEnchantEffectType )
	{
		return fTotalEnchantEffectValue[ (int)skillEnchantEffectType ];
	}

	/// <summary>
	/// Returns the table value for the requested parameter. RateA and Turn add their enchant
	/// totals, and Cooltime applies the decrease and learned-skill rules. Other parameters come
	/// straight from the table; an empty slot or an unhandled parameter gives 0.
	/// </summary>
	public float		GetTotalSkillEffectValue( eSkillEffectParameterType skillStatType )
	{
		if( (int)iIndex == 0 || this.tiSkill == null )
			return 0;

		switch( skillStatType )
		{
		case eSkillEffectParameterType.RateA:		return tiSkill.effect1_rate_a		 + GetTotalEnchantEffectValue( eSkillEnchantEffectType.RateIncrease );
		case eSkillEffectParameterType.RateB:		return tiSkill.effect1_rate_b;
		case eSkillEffectParameterType.ValueA:		return tiSkill.effect1_value_a;
		case eSkillEffectParameterType.ValueB:		return tiSkill.effect1_value_b;
		case eSkillEffectParameterType.Turn:		return tiSkill.turn					 + GetTotalEnchantEffectValue( eSkillEnchantEffectType.TurnIncrease );
		case eSkillEffectParameterType.Cooltime:

			// The decrease is a percentage of the base cooldown: a cool_time of 10000 with a total
			// decrease of 10 gives 10000 × 0.9 = 9000.
			float cooltime = tiSkill.cool_time * ( 1.0f - GetTotalEnchantEffectValue( eSkillEnchantEffectType.CooltimeDecrease )*0.01f );
			if( (int)this.iLearnSkillIndex > 0 && this.tiSkill_Learn != null )
			{
				// A learned skill averages the two cooldowns: 9000 with a learned skill's
				// cool_time of 6000 gives (9000 + 6000) / 2 = 7500.
				cooltime = (cooltime + (int)this.tiSkill_Learn.cool_time)/2.0f;
			}
			// Truncated to a whole number, although the method returns float.
			return (int)cooltime;
		}

		return 0;
	}

	/// <summary>
	/// Previews the cooldown as if the given skill were learned. It uses the same formula as the
	/// Cooltime case but always averages and does not truncate: a base of 9000 after enchant with a
	/// candidate of 5000 gives 7000.
	/// </summary>
	public float		GetSkillCoolTimeAfterSkillLearn( P3TISkill tiSkill_willLearn )
	{
		float cooltime = tiSkill.cool_time * ( 1.0f - GetTotalEnchantEffectValue( eSkillEnchantEffectType.CooltimeDecrease )*0.01f );
		
		cooltime = (cooltime + tiSkill_willLearn.cool_time)/2.0f;
		
		return cooltime;
	}


	/// <summary>
	/// Computes one bonus total for any enchant level without touching this skill's state, so other
	/// levels can be shown. An unhandled effect type, or a level of 0 or below, returns 0.
	/// </summary>
	public float		GetTotalSkilEnchantEffectBySkillEnchantLevel( eSkillEnchantEffectType skillEnchantEffectType, int iSkillEnchantLevel )
	{
		if( this.tiSkill == null )
			return 0;
		
		float result = 0;

		List<P3TISkillEnchant> listTiSkillEnhcant = GetTISkillEnchantList((eSkillEffectType)Util.Decrypt( tiSkill.effect1_type ), tiSkill.grade );
		
		P3TISkillEnchant Tp3TiSkillEnchant;
		
		// Same accumulation as UpdateEnchantEffect, including the per-row int truncation for
		// turns.
		for( int i=1; i<listTiSkillEnhcant.Count; ++i )
		{
			// 강화단계 이상인 강화 효과는 적용하지 않는다
			if( i > iSkillEnchantLevel )
				break;
			
			Tp3TiSkillEnchant = listTiSkillEnhcant[ i ];
			
			switch( skillEnchantEffectType )
			{
			case eSkillEnchantEffectType.CooltimeDecrease:		result += Tp3TiSkillEnchant.skill_cooltime_decrease_value ;
				break;
			case eSkillEnchantEffectType.TurnIncrease:			result += (int)Tp3TiSkillEnchant.skill_turn_increase_value ;
				break;
			case eSkillEnchantEffectType.RateIncrease:			result += Tp3TiSkillEnchant.skill_rate_increase_value ;
				break;
			}
		}

		return result;
	}
	
	/// <summary>
	/// Returns an empty string for an empty slot. When an owner is set, naming is delegated to the
	/// owner by slot index in both branches; otherwise the table name is used.
	/// </summary>
	public string		GetSkillName( bool bWithEnchantLevel = false )
	{
		if( (int)iIndex == 0 )
			return string.Empty;

		string skillName			= string.Empty;
		string skillEnchantLevelName = string.Empty;

		if( bWithEnchantLevel && (int)this.iEnchantLevel > 0 )
		{
			// 착용된 스킬에 대해서만 조정된 이름을 반환
			if( this.ownerCharacter != null )
			{
				return this.ownerCharacter.GetSkillName( this.iSlotIndex, bWithEnchantLevel );
			}
			
			// Produces the suffix shown at level 3 as "Name +3". It is added only when requested
			// and the level is above 0.
			string skillEnchantLevel = " +" + ((int)this.iEnchantLevel).ToString();
			
			skillEnchantLevelName = this.tiSkill.NSL_name() + skillEnchantLevel;

			return skillEnchantLevelName;
		}
		else
		{
			// 착용된 스킬에 대해서만 조정된 이름을 반환
			if( this.ownerCharacter != null )
			{
				return this.ownerCharacter.GetSkillName( this.iSlotIndex, bWithEnchantLevel );
			}

			skillName = this.tiSkill.NSL_name();
			return skillName;
		}
	}
	
	/// <summary>
	/// Name with its enchant level, a line break, then the table comment for this skill.
	/// </summary>
	public string		GetSkillNameAndInfo()
	{
		StringBuilder sb = P3String.GetStringBuilder();
		
		sb.Append( GetSkillName(true) );
		sb.AppendLine();
		sb.Append( this.tiSkill.NSL_comment() );
		
		return sb.ToString();
	}

	/// <summary>
	/// Effect sentence on the first line, then the target and cooldown texts joined by a comma.
	/// </summary>
	public string		GetComment()
	{
		return string.Format("{0}\n{1}, {2}", GetSkillEffectString(), GetSkillTargetString(), GetSkillCooltimeString() );
	}

	/// <summary>
	/// Builds the effect description from the effect type and the current parameter values. In each
	/// template the value sits between two arguments that carry markup tags only when the matching
	/// enchant total is positive, so enchanted values are marked.
	/// </summary>
	public string		GetSkillEffectString()
	{
		if( this.tiSkill == null )
			return "?";

		// Casting Util.Decrypt's result to eSkillEffectType picks the template; unhandled types
		// fall through to "?".
		eSkillEffectType tableSkillEffectType = (eSkillEffectType)Util.Decrypt(this.tiSkill.effect1_type);

		float fTotalCooltimeDecrease= GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease);
		float fTotalTurnIncrease	= GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease);
		float fTotalRateIncrease	= GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease);

		switch( tableSkillEffectType )
		{
			#region skill effect type

		case eSkillEffectType.DAMAGE_INSTANCE:
		case eSkillEffectType.HP_RECOVER__INSTANCE:
			// Instant damage and heal use RateA only. The turn and name arguments follow, and a
			// template may use fewer arguments than are passed.
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 {3}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA )
				, fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty
				, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		case eSkillEffectType.DAMAGE:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}만큼 공격 후 {4}{3}{5}턴 동안 {6}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		case eSkillEffectType.HP_RECOVER:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}만큼 회복 후 {4}{3}{5}턴 동안 {6}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));

		case eSkillEffectType.ATT_UP:
		case eSkillEffectType.DEF_UP:
		case eSkillEffectType.CRI_UP:
		case eSkillEffectType.ACC_UP:
		case eSkillEffectType.ATT_SPEED_UP:
			// Stat increases show RateB as the amount plus Turn as the duration.
			return string.Format( Util.NSL("{1}{0}%{2}만큼 {4}{3}{5}턴 동안 {6}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		
		case eSkillEffectType.ATT_DOWN:
		case eSkillEffectType.DEF_DOWN:
		case eSkillEffectType.CRI_DOWN:
		case eSkillEffectType.ACC_DOWN:
		case eSkillEffectType.ATT_SPEED_DOWN:
			// Stat decreases attack with RateA, then apply RateB for Turn turns.
			return string.Format( Util.NSL("공격력{1}{0}%{2}로 공격하고, {4}{3}%{5}만큼 {7}{6}{8}턴 동안 {9}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		
			
		case eSkillEffectType.EVADE_UP:
			// Evasion effects use the flat ValueB instead of a rate.
			return string.Format( Util.NSL("{0}만큼 {2}{1}{3}턴 동안 {4}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.ValueB ), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		case eSkillEffectType.EVADE_DOWN:
			return string.Format( Util.NSL("공격력{1}{0}%{2}로 공격하고, {3}만큼 {5}{4}{6}턴 동안 {7}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.ValueB ), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		
		case eSkillEffectType.INVINCIBLE:
			return string.Format( Util.NSL("{1}{0}{2}턴 동안 {3}",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		
		case eSkillEffectType.VAMPIRE_INSTANCE:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 공격하고 데미지의 {3}%만큼 HP를 뺏아온다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ));
		case eSkillEffectType.SHIELD:
			return string.Format( Util.NSL("{1}{0}{2}턴 동안 공격받으면 방어력의 {4}{3}%{5}만큼 반격",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty);
		case eSkillEffectType.DAMAGE_REFLECT:
			return string.Format( Util.NSL("{1}{0}{2}턴 동안 공격받으면 데미지의 {4}{3}%{5}만큼 되돌려 준다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.SLEEP:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 공격하고 잠들게 한다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.STURN:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 공격하고 기절시킨다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.FREEZE:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 공격하고 얼게한다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.SILENCE:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 공격하고 기본 공격만 가능하게 한다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
			
		case eSkillEffectType.BLIND:
			return string.Format( Util.NSL("공격력의 {1}{0}%{2}로 공격하고 일반 공격시 빗나가게 한다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		
		case eSkillEffectType.SUMMON:
			// This effect type returns fixed text instead of a formatted template.
			return "---dont use for hero";
		case eSkillEffectType.AGGRO:
			return string.Format( Util.NSL("{1}{0}{2}턴 동안 적들이 자신을 공격하게 한다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, P3String.GetSkillEffectTypeName( tableSkillEffectType ));
		case eSkillEffectType.CLEANS:
			return Util.NSL("동료에게 걸린 나쁜 효과를 없앤다","" );
		case eSkillEffectType.NULLIFY:
			return Util.NSL("적에게 걸린 좋은 효과를 없앤다","" );
		case eSkillEffectType.VAMPIRE:
			return string.Format( Util.NSL("{1}{0}{2}턴 동안 상대에게 입힌 데미지의 {3}%만큼 HP를 회복",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ) );
		
		case eSkillEffectType.COOLTIME_FAST:
			return string.Format( Util.NSL("{1}{0}{2}턴 동안 스킬 재사용 시간을 {4}{3}%{5}만큼 감소시킨다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.COOLTIME_SLOW:
			return string.Format( Util.NSL("공격력{1}{0}%{2}로 공격하고, {4}{3}{5}턴 동안 스킬 재사용 시간을 {7}{6}%{8}만큼 증가시킨다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.ONE_TARGET:
			return string.Format( Util.NSL("공격력{1}{0}%{2}로 공격하고, {4}{3}{5}턴 동안 모든 공격이 타겟을 향하도록 한다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.Turn ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty );
		
		case eSkillEffectType.FORMATION_REVERSE:
			return string.Format( Util.NSL("공격력{1}{0}%{2}로 공격하고, 진형을 변경시킨다",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty );
		case eSkillEffectType.HIDE:
			return Util.NSL("은신 상태가 되어 타겟팅되지 않는다. 광역스킬에는 50%데미지로 타격받는다. 일반공격이 크리티컬로 발동된다.","" );
		case eSkillEffectType.IMMUNE:
			return Util.NSL("상태이상 면역 상태가 되어 디버프, 메즈에 면역된다.","" );
		case eSkillEffectType.BADSKILL_COPY:
			return Util.NSL("상태이상 복사 상태가 되어 디버프, 메즈를 복사시킨다.","" );
		case eSkillEffectType.DEFENCE_SMASH:
			return string.Format( Util.NSL("공격력의{1}{0}%{2}만큼 공격. 단 상대 방어 진형 1명당 스킬 계수 {4}{3}{5}%가 추가된다.",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty );
		case eSkillEffectType.SKILLRATEUP_FROM_ENEMYBUFF:
			return string.Format( Util.NSL("공격력의{1}{0}%{2}만큼 공격. 단 상대 버프 개수만큼 스킬 계수 {4}{3}{5}%가 추가된다.","" ), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty );
		case eSkillEffectType.SKILLRATEUP_FROM_DEADPARTY:
			return string.Format( Util.NSL("공격력의{1}{0}%{2}만큼 공격. 단 죽은 동료 1명당 스킬 계수 {4}{3}{5}%가 추가된다.",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty );
		case eSkillEffectType.SKILLRATEUP_FROM_ENEMYDEBUFF:
			return string.Format( Util.NSL("공격력의{1}{0}%{2}만큼 공격. 단 상대 디버프 개수만큼 스킬 계수 {4}{3}{5}%가 추가된다.",""), GetTotalSkillEffectValue( eSkillEffectParameterType.RateA ), fTotalRateIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalRateIncrease > 0 ? "[-][/c]" : string.Empty, GetTotalSkillEffectValue( eSkillEffectParameterType.RateB ), fTotalTurnIncrease > 0 ? "[c][009aff]" : string.Empty, fTotalTurnIncrease > 0 ? "[-][/c]" : string.Empty );

			#endregion

		// Effect types not listed above, or a value outside the enum, show "?".
		default:
			return "?";
		}
	}

	/// <summary>
	/// The icon name from GetSkillTargetInfo is discarded; only the target label is used.
	/// </summary>
	public string		GetSkillTargetString()
	{
		if( this.tiSkill == null )
			return "?";
		
		string strIconName = string.Empty;
		string strTarget = string.Empty;

		// The target and position fields are cast directly, while scope goes through Util.Decrypt
		// first, matching how other scope reads in this class are done.
		GetSkillTargetInfo( (eSkillTargetType)tiSkill.target, (eSkillScopeType)Util.Decrypt(tiSkill.scope), (eSkillTargetPriority)tiSkill.position_type, out strIconName, out strTarget );

		return string.Format(Util.NSL("대상 : {0}",""), strTarget);
	}

	/// <summary>
	/// Shows the effective cooldown divided by 1000, with two decimals.
	/// </summary>
	public string		GetSkillCooltimeString()
	{
		if( this.tiSkill == null )
			return "?";
		
		float skillCooltime = GetTotalSkillEffectValue( eSkillEffectParameterType.Cooltime )/1000.0f;
		float fDiffCooltime = (tiSkill.cool_time/1000.0f) - skillCooltime;

		// The markup differs depending on whether the effective cooldown is shorter or longer than
		// the base. For example, a base of 10000 reduced to 7500 gives a difference of 2.5 and
		// takes the first branch, showing 7.50. Learning a slower skill can raise it: (10000 +
		// 16000) / 2 = 13000, a difference of -3, which takes the second branch. Equal values are
		// shown without markup.
		if( fDiffCooltime > 0 )
		{
			return string.Format( Util.NSL("쿨타임 : [c][{0}]{1:#0.00}초[-][/c]",""), "009aff", skillCooltime );
		}
		else if( fDiffCooltime < 0 )
		{
			return string.Format( Util.NSL("쿨타임 : [c][{0}]{1:#0.00}초[-][/c]",""), "ff0000", skillCooltime );
		}
		else
		{
			return string.Format( Util.NSL("쿨타임 : {0}초",""), GetTotalSkillEffectValue( eSkillEffectParameterType.Cooltime )/1000.0f );
		}
	}

	/// <summary>
	/// Lists each positive enchant total on its own line (turns as a whole number), then a blank
	/// line, then the learned-skill line or a "none" line.
	/// </summary>
	public string		GetSkillEnchantInfo(bool bAddEnchantEffect = true)
	{
		StringBuilder sb = new StringBuilder();

		if( bAddEnchantEffect && (int)this.iEnchantLevel > 0 )
		{
			float fTotalCooltimeDecrease= GetTotalEnchantEffectValue(eSkillEnchantEffectType.CooltimeDecrease);
			float fTotalTurnIncrease	= GetTotalEnchantEffectValue(eSkillEnchantEffectType.TurnIncrease);
			float fTotalRateIncrease	= GetTotalEnchantEffectValue(eSkillEnchantEffectType.RateIncrease);

			if( fTotalCooltimeDecrease > 0 )
			{
				sb.AppendFormat("{0} +{1}%\n", P3String.GetSkillEnchantEffectTypeName(eSkillEnchantEffectType.CooltimeDecrease), fTotalCooltimeDecrease);
			}

			if( fTotalTurnIncrease > 0 )
			{
				sb.AppendFormat("{0} +{1}{2}\n", P3String.GetSkillEnchantEffectTypeName(eSkillEnchantEffectType.TurnIncrease), (int)fTotalTurnIncrease, Util.NSL("턴",""));
			}

			if( fTotalRateIncrease > 0 )
			{
				sb.AppendFormat("{0} +{1}%\n", P3String.GetSkillEnchantEffectTypeName(eSkillEnchantEffectType.RateIncrease), fTotalRateIncrease);
			}
		}

		sb.AppendLine();

		if( (int)this.iLearnSkillIndex > 0  )
		{
			// Only the text before the first line break of the learned skill's comment is shown. A
			// comment with no break, or one starting with a break (index 0), is shown whole.
			int iAddLineIdx = tiSkill_Learn.NSL_comment().IndexOf("\n", 0);

			if( iAddLineIdx > 0 )
			{
				sb.AppendFormat("{0} : [c][0000ff]{1}[-][/c] ({2} {3}%)\n{4}({5})", Util.NSL("추가스킬",""), tiSkill_Learn.NSL_name(), Util.NSL("발동확률",""), GetLearnSkillChange(), tiSkill_Learn.NSL_comment().Substring(0, iAddLineIdx ), P3String.GetSkillTargetScopeSring( (eSkillScopeType)Util.Decrypt(tiSkill_Learn.scope ) ) );
			}
			else
			{
				sb.AppendFormat("{0} : [c][0000ff]{1}[-][/c] ({2} {3}%)\n{4}({5})", Util.NSL("추가스킬",""), tiSkill_Learn.NSL_name(), Util.NSL("발동확률",""), GetLearnSkillChange(), tiSkill_Learn.NSL_comment(), P3String.GetSkillTargetScopeSring( (eSkillScopeType)Util.Decrypt(tiSkill_Learn.scope ) ) );
			}
		}
		else
		{
			sb.AppendFormat("{0} : {1}",Util.NSL("추가스킬",""), Util.NSL("없음","" ));
		}

		return sb.ToString();
	}

	public int			GetLearnSkillChange()
	{
		return GetLearnSkillChange( tiSkill_Learn );
	}

	/// <summary>
	/// The learn chance depends on the candidate skill's scope and is read by its grade from
	/// tiSkillLearn. Integer division by 10000 truncates, so a stored 255000 gives 25. Scopes other
	/// than Single and All, or a missing row, give 0.
	/// </summary>
	public int			GetLearnSkillChange( P3TISkill tiSkill_ForLearn )
	{
		if( tiSkill != null && tiSkill_ForLearn != null )
		{
			switch( (eSkillScopeType)Util.Decrypt( tiSkill_ForLearn.scope ) )
			{
			case eSkillScopeType.Single:		return this.tiSkillLearn.aChanceByGrade[ tiSkill_ForLearn.grade ] / 10000;
			case eSkillScopeType.All:			return this.tiSkillLearn.aChanceScopeByGrade[ tiSkill_ForLearn.grade ] / 10000;
			}
		}
		
		return 0;
	}

	#endregion


	#region SkillEnchant

	/// <summary>
	/// Enchanting is allowed while the level is below the hero level: at hero level 10, a skill at
	/// level 9 may still go to 10, but not beyond.
	/// </summary>
	public bool							CanEnchant( int iHeroLevel )
	{
		if( (int)this.iEnchantLevel >= iHeroLevel )
			return false;

		return true;
	}

	/// <summary>
	/// Raises the level locally only. fTotalEnchantEffectValue is recomputed solely by
	/// UpdateEnchantEffect, which this method does not call.
	/// </summary>
	public void SkillEnchant_ClientOnly()
	{
		iEnchantLevel++;
		AddSkillEnchantEffect_ClientOnly(iEnchantLevel);
	}

	public void SkillReEnchant_ClientOnly()
	{
		// Replays the per-level hook for levels 1..iEnchantLevel in ascending order.
		for( int i=1; i<=iEnchantLevel; ++i )
		{
			AddSkillEnchantEffect_ClientOnly( i );
		}
	}

	public void AddSkillEnchantEffect_ClientOnly( int iEnchantLevelIndex )
	{
	}

	/// <summary>
	/// Copies only the index. The lazily cached learned-skill row is cleared, so tiSkill_Learn
	/// is looked up again for the new index.
	/// </summary>
	public void AddSkillLearn_ClientOnly( P3Skill materialSkill )
	{
		// The material's own skill id becomes this skill's learned id, so later name, chance and
		// cooldown lookups use that skill.
		this.iLearnSkillIndex = materialSkill.iIndex;
		_tiSkill_Learn = null;
	}

	/// <summary>
	/// The enchant level must reach the requirement that P3Constant gives for the material skill's
	/// grade. A null material fails.
	/// </summary>
	public bool IsPassSkillEnchantLevelForLearn( P3TISkill tiTempMaterialSkill )
	{
		if( tiTempMaterialSkill == null )
			return false;

		if( (int)this.iEnchantLevel >= P3Constant.aSKILLLEARN_NEED_SKILLLEVEL_BY_GRADE[ tiTempMaterialSkill.grade ] )
		{
			return true;
		}

		return false;
	}

	#endregion

	/// <summary>
	/// Maps a target, scope and priority to an icon name and a display label. Combinations that are
	/// not handled leave both as empty strings.
	/// </summary>
	public static void GetSkillTargetInfo( eSkillTargetType skillTargetType, eSkillScopeType skillScopeType, eSkillTargetPriority skillTargetPriority, out string strIconName, out string strTarget )
	{
		strIconName = string.Empty;
		strTarget = string.Empty;

		switch( skillTargetType )
		{
		case eSkillTargetType.Enemy:
			switch( skillScopeType )
			{
			case eSkillScopeType.Single:		strIconName = "Icon_SkillTarget02"; strTarget = Util.NSL("적 한명","");	break;
			case eSkillScopeType.All:			strIconName = "Icon_SkillTarget04"; strTarget = Util.NSL("적 전체","");	break;
			}
			break;
		case eSkillTargetType.Ally:
			switch( skillScopeType )
			{
			case eSkillScopeType.Single:		strIconName = "Icon_SkillTarget01"; strTarget = Util.NSL("동료 한명","");	break;
			case eSkillScopeType.All:			strIconName = "Icon_SkillTarget03"; strTarget = Util.NSL("동료 전체","");	break;
			}
			break;
		case eSkillTargetType.Self:
			// Self ignores scope and reuses the single-ally icon.
			strIconName = "Icon_SkillTarget01"; strTarget = Util.NSL("자신","");	break;
		default:
			break;
		}

		// Only picks that are not Self and not All get the front-first or rear-first suffix; other
		// priorities add nothing.
		if( skillTargetType != eSkillTargetType.Self && skillScopeType != eSkillScopeType.All )
		{
			switch( skillTargetPriority )
			{
			case eSkillTargetPriority.Defence:	strTarget = strTarget + " " + Util.NSL("전방우선","");	break;
			case eSkillTargetPriority.Attack:	strTarget = strTarget + " " + Util.NSL("후방우선","");	break;
			}
		}
	}

}
