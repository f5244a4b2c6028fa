/*
 * Shows the coming turn order as up to five face icons, each paired with a position marker.
 * UpdateUI puts the current attacker in slot 0 and fills the remaining slots from the battle
 * manager's attack queue. UpdateUI_Next fills all five slots from the queue. Both skip dead or
 * dying units and then hide every slot they did not fill. Awake and Clear reset the markers to 0
 * and hide the unit roots, and SetActiveUI shows those roots again.
 */
using UnityEngine;

public class PanelUIBattleAttackList : MonoBehaviour
{
	/// <summary>
	/// This capacity is shared by the three inspector arrays, so each of them must hold five
	/// assigned entries for the loops to run.
	/// </summary>
	const int list_size = 5;

	public UITexture[] m_textures = new UITexture[ list_size ];
	public AttackListPositionMgr[] m_position = new AttackListPositionMgr[ list_size ];
	public GameObject[] m_goAttackUnites = new GameObject[ list_size ];

	void Awake()
	{
		for( int i = 0; i < list_size; ++i )
		{
			m_position[ i ].SetMyPosition( 0 );
		}
		for( int i = 0; i < list_size; ++i )
		{
			m_goAttackUnites[ i ].SetActive( false );
		}
	}

	public void Clear()
	{
		// 스프라이트를 끈다.
		for( int i = 0; i < list_size; ++i )
		{
			m_position[ i ].SetMyPosition( 0 );
		}
		
		for( int i = 0; i < list_size; ++i )
		{
			m_goAttackUnites[ i ].SetActive( false );
		}
	}

	public void SetActiveUI()
	{
		for( int i = 0; i < list_size; ++i )
		{
			m_goAttackUnites[ i ].SetActive( true );
		}
	}

	public void UpdateUI_Next()
	{
		int count = 0;

		// Queue order is kept, and a skipped unit does not use up a slot. With a queue of A, dead
		// B, C, the icons read A then C.
		foreach( NewBattleBase battleChar in NewBattleManager.Instance._AttackQueue )
		{
			if( list_size <= count ) break;
			if( battleChar.IsDead() == true || battleChar.IsDeadReady == true ) continue;

			// Any unit that is not a character is cast to BattleMonster for its monster face icon
			// and slot.
			if( battleChar.IsTypeCharacter() == true )
			{
				m_textures[ count ].gameObject.SetActive( true );
				NewBattleCharacter tempChar = (NewBattleCharacter)battleChar;
				m_textures[ count ].mainTexture = Util.AddHeroFaceIcon( tempChar.iJobIndex );
				m_position[ count ].SetMyPosition( tempChar.iBattleSlotIndex, tempChar.IsEnemy() );
			}
			else
			{
				m_textures[ count ].gameObject.SetActive( true );
				BattleMonster monster = (BattleMonster)battleChar;
				m_textures[ count ].mainTexture = Util.AddMobFaceIcon( (int)monster.iMonsterType );
				m_position[ count ].SetMyPosition( monster.iBattleSlotIndex, monster.IsEnemy() );
			}
			count++;
		}

		// Slots after the last filled one are hidden and their markers reset to 0. This stops
		// icons left over from an earlier, longer queue from staying visible.
		for( int i = count; i < list_size ; i++ )
		{
			m_textures[ i ].gameObject.SetActive( false );
			m_position[ i ].SetMyPosition( 0 );
		}
	}

	public void UpdateUI()
	{
		if( NewBattleManager.Instance._Attacker != null )
		{
			m_textures[ 0 ].gameObject.SetActive( true );
			if( NewBattleManager.Instance._Attacker.IsTypeCharacter() == true )
			{
				NewBattleCharacter tempChar = (NewBattleCharacter)NewBattleManager.Instance._Attacker;
				m_textures[ 0 ].mainTexture = Util.AddHeroFaceIcon( tempChar.iJobIndex );
				m_position[ 0 ].SetMyPosition( tempChar.iBattleSlotIndex, tempChar.IsEnemy() );
			}
			else
			{
				BattleMonster monster = (BattleMonster)NewBattleManager.Instance._Attacker;
				m_textures[ 0 ].mainTexture = Util.AddMobFaceIcon( (int)monster.iMonsterType );
				m_position[ 0 ].SetMyPosition( monster.iBattleSlotIndex, monster.IsEnemy() );
			}
		}
		else
		{
			// With no attacker, slot 0 is hidden but stays reserved, and queue entries still start
			// at slot 1.
			m_textures[ 0 ].gameObject.SetActive( false );
			m_position[ 0 ].SetMyPosition( 0 );
		}

		// Counting starts at 1 because slot 0 belongs to the attacker, which leaves four slots for
		// the queue.
		int count = 1;
		foreach( NewBattleBase battleChar in NewBattleManager.Instance._AttackQueue )
		{
			if( list_size <= count ) break;
			if( battleChar.IsDead() == true || battleChar.IsDeadReady == true ) continue;
			
			if( battleChar.IsTypeCharacter() == true )
			{
				m_textures[ count ].gameObject.SetActive( true );
				NewBattleCharacter tempChar = (NewBattleCharacter)battleChar;
				m_textures[ count ].mainTexture = Util.AddHeroFaceIcon( tempChar.iJobIndex );
				m_position[ count ].SetMyPosition( tempChar.iBattleSlotIndex, tempChar.IsEnemy() );
			}
			else
			{
				m_textures[ count ].gameObject.SetActive( true );
				BattleMonster monster = (BattleMonster)battleChar;
				m_textures[ count ].mainTexture = Util.AddMobFaceIcon( (int)monster.iMonsterType );
				m_position[ count ].SetMyPosition( monster.iBattleSlotIndex, monster.IsEnemy() );
			}
			count++;
		}

		for( int i = count; i < list_size ; i++ )
		{
			m_textures[ i ].gameObject.SetActive( false );
			m_position[ i ].SetMyPosition( 0 );
		}
	}
}
