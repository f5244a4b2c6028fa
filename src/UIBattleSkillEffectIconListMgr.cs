/*
 * Fills six effect icons above a character from the first six entries of its skill list, then
 * moves its own transform so the row shifts left as more effects show. Index 0 of the icon array
 * is never used.
 */
using UnityEngine;

public class UIBattleSkillEffectIconListMgr : MonoBehaviour 
{
	NewBattleBase _battlebase;
    public UIBattleSkillEffectIconMgr[] aScriptEffectIconMgrs = new UIBattleSkillEffectIconMgr[7];

	sNewSkillData SkillData;
    Transform mTrans;

	void Awake()
	{
		mTrans = transform;
        SetActiveUI(false);
	}

	public void Init(NewBattleBase battlbase)
	{
		_battlebase = battlbase;
	}

	public void DeathClear()
	{
		_battlebase = null;
	}

	void OnDestroy()
	{
		_battlebase = null;
	}

    // 아이콘의 이펙트 상황을 업데이트 한다.
	public void UpdateSkillEffectIcons()
	{
        // 캐릭이 없으면, ( 아이콘 죄다 끄기 )
		if( mTrans == null )
		{
			for (int i = 1; i <= 6; i++)
			{
				aScriptEffectIconMgrs[i].Init( eSkillEffectType._None, 0 );
			}
			return;
        }

        // 캐릭 있으면, ( 0번 인덱스는 비어둠 )
		for (int i = 1; i <= 6; i++)
		{
			// With no character bound, no icon slot is touched.
			if ( _battlebase != null)
			{
				if (_battlebase.m_SkillList.Count >= i)
				{
					eSkillEffectType effectType = _battlebase.m_SkillList[i-1]._SkillData.skillEffectType;
					int iEffectTurn = (int)_battlebase.m_SkillList[i-1]._SkillData.iSkillEffectTurn;
					aScriptEffectIconMgrs[i].Init( effectType, iEffectTurn );
				}
				else
				{
					// 보유한 버프이펙트 개수보다 크면, 비우기
					aScriptEffectIconMgrs[i].Init( eSkillEffectType._None, 0 );	
				}
			}
		}

		// 정렬
		if (_battlebase != null)
		{
			int effectCount = _battlebase.m_SkillList.Count;
			if (effectCount > 6)	effectCount = 6;
			// x = 15 * (1 - count): 1 effect gives 0, 3 give -30, 6 or more give -75, none gives
			// 15.
			mTrans.localPosition = new Vector3(15 * (1 - effectCount), mTrans.localPosition.y, mTrans.localPosition.z);
		}
	}


    // 아이콘 닫기/켜기
	public void SetActiveUI( bool enabled )
	{
		for (int i = 1; i <= 6; i++)
		{
			aScriptEffectIconMgrs[i].Reset();
            aScriptEffectIconMgrs[i].SetActiveUI( enabled );
		}
	}
}
