using UnityEngine;
using System.Collections;

// 타겟 위에 올라가는 스킬효과 아이콘 관리.
public class UIBattleStateBuffMgr : MonoBehaviour 
{
	P3Base _p3base;
	/// <summary>
	/// Index 0 is never used; slots 1 to 3 hold the icons.
	/// </summary>
	public UIBattleSkillEffectIconMgr[] aScriptStateBuffEffectIconMgrs = new UIBattleSkillEffectIconMgr[4];

    System.Collections.ArrayList arrStateBuffList = new System.Collections.ArrayList();

	void OnDestroy()
	{
		_p3base = null;
	}
	
	public void Init(P3Base p3base)
	{
		_p3base = p3base;
	}

	public void UdpateAllInfo()
	{
		if( _p3base == null )	return;
        
		UpdateBuffInfo();	//상태 이상.		
    }

    // 상태이상 목록을 업데이트
	public void UpdateBuffInfo()
	{
		if( _p3base == null )	return;

		// 정렬
		arrStateBuffList.Sort( new SortCompare() );
		arrStateBuffList.Reverse();

        // 상태이상 아이콘은 3개만 표시함. (하드코딩)
		for (int i = 1; i <= 3; i++)
        {
            // 버프이팩트보다 같거나 크면,
			if( arrStateBuffList.Count >= i )
            {
				// 보유한 버프이펙트 개수보다 작을 때. ( 버프이펙트를 적용시킴 )
				sSimpleSkillData tSkillData = (sSimpleSkillData)arrStateBuffList[i-1];
				aScriptStateBuffEffectIconMgrs[i].Init( tSkillData.skillEffectType, tSkillData.iSkillEffectTurn );
			}
			else
			{
				// 보유한 버프이펙트 개수보다 크면, 비우기.
				aScriptStateBuffEffectIconMgrs[i].Init( eSkillEffectType._None, 0 );
			}
		}

		// The list is emptied after every draw, so entries must be added again before each update.
		arrStateBuffList.Clear();
	}
}
