/*
 * Shows a normal hero's evolution line as up to three hero cards and highlights the current hero.
 * Init stores the character and calls UpdateHeroEvolveInfo. That method has UpdateHeroEvolveList
 * build the chain in _aFixedEvolveList and set the phase counters, then fills card slots 1 to 3,
 * centers the row and places the highlight. Heroes that are not the normal type hide the whole
 * object instead.
 */
using UnityEngine;

public class UIHeroEvolutionListMgr : MonoBehaviour 
{	
	public GameObject		goHeroCardsRoot;				//가운데 정렬
	
	public GameObject[]		aGoHeroCardPosition = new GameObject[4];
	public UIHeroCard01Mgr[]	aScriptHeroCardMgr = new UIHeroCard01Mgr[4];	//현재 0~3번인데 꼭 3개가 1번,2번칸에 있는게 아니다

	public GameObject		goCurrHeroEvoBG;
	public UISprite 		spriteEvoArrow;									//진화화살표
	
	P3Character _character;
	
	/// <summary>
	/// Indexes 1 to 5 hold job indexes along the chain: 1 is two steps before, 2 the predecessor, 3
	/// the current hero, 4 its evo_index successor and 5 the step after that. A value of 0 means
	/// empty, and index 0 is unused.
	/// </summary>
	int[]			_aFixedEvolveList = new int[6];
	
	/// <summary>
	/// Number of heroes in the shown chain, at most 3.
	/// </summary>
	int				_iMaxHeroEvolvePhase = 1;
	/// <summary>
	/// Position of the current hero in the chain, counted from its start: 1 first, 2 middle, 3
	/// last.
	/// </summary>
	int				_iCurrHeroEvolvePhase = 1;

	bool			_bFixedEvolveType;
	
	bool			_bEvolvable;
	
	public bool IsEvolvable()
	{
		return _bEvolvable;
	}
	
	public bool IsFixedEvolveType()
	{
		return _bFixedEvolveType;
	}
	
	void Awake()
	{
		// The loop starts at 1, so only slots 1 to 3 get card prefabs and slot 0 stays unused.
		for (int i = 1; i < aGoHeroCardPosition.Length; i++)
		{
			aScriptHeroCardMgr[i] = Util.AddPrefabsObject("UI/prefHeroCard01", aGoHeroCardPosition[i].transform).GetComponent<UIHeroCard01Mgr>();
		}
	}
	
	public void Init(P3Character character)
	{
		// Passing the same character again does nothing; call UpdateHeroEvolveInfo directly to
		// force a refresh.
		if(_character != null && _character == character)
			return;
		
		_character = character;
		
		UpdateHeroEvolveInfo();
	}
	
	private void UpdateHeroEvolveList()
	{
		_bFixedEvolveType = false;
		_aFixedEvolveList[1] = 0;
		_aFixedEvolveList[2] = 0;
		_aFixedEvolveList[3] = 0;
		_aFixedEvolveList[4] = 0;
		_aFixedEvolveList[5] = 0;
		_iMaxHeroEvolvePhase = 1;
		_iCurrHeroEvolvePhase = 1;
		
		_aFixedEvolveList[3] = _character.iJobIndex;
		
		if(_character.tiCharacter.IsFixedEvo())
		{
			_bFixedEvolveType = true;
		}
		
		if (_bFixedEvolveType)
		{
			int iCharacterDataCount = P3TableMgr.Instance.GetCount(eTableType.Character);
			P3TICharacter tempData = null;
			
			if(_character.tiCharacter.evo_index > 0)
			{
				_aFixedEvolveList[4] = _character.tiCharacter.evo_index;
				++_iMaxHeroEvolvePhase;
				_iCurrHeroEvolvePhase = 1;
			}
			
			// Finds the predecessor by scanning table indexes 1 to the table count for a character
			// whose evo_index is the current hero.
			for(int i = 1; i <= iCharacterDataCount; ++i)
			{
				if(i == _character.iJobIndex)
					continue;
				
				tempData = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
				
				if(tempData.evo_index == _character.iJobIndex)
				{
					_aFixedEvolveList[2] = tempData.index;
					++_iMaxHeroEvolvePhase;
					_iCurrHeroEvolvePhase = 2;
					break;
				}
			}

			// Only one more step is searched: before the predecessor if there is one, otherwise
			// after the successor. This caps the list at three nonzero entries. For example,
			// predecessor 12 and successor 30 fill entries 2, 3 and 4, with max 3 and current 2.
			if(_iMaxHeroEvolvePhase < 3)
			{
				if(_aFixedEvolveList[2] > 0)
				{
					for(int i = 1; i <= iCharacterDataCount; ++i)
					{
						if(i == _character.iJobIndex)
							continue;
						
						tempData = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, i);
						
						if(tempData.evo_index == _aFixedEvolveList[2])
						{
							_aFixedEvolveList[1] = tempData.index;
							++_iMaxHeroEvolvePhase;
							_iCurrHeroEvolvePhase = 3;
							break;
						}
					}
				}
				else if(_aFixedEvolveList[4] > 0)
				{
					tempData = (P3TICharacter)P3TableMgr.Instance.GetData(eTableType.Character, _aFixedEvolveList[4]);
					_aFixedEvolveList[5] = tempData.evo_index;
					if(tempData.evo_index > 0)
					{
						++_iMaxHeroEvolvePhase;
						_iCurrHeroEvolvePhase = 1;
					}
				}
			}
		}
		else
		{
			// Non-fixed heroes below grade six show one unknown next step; grade six and above
			// show only themselves.
			if((int)_character.tiCharacter.grade < (int)P3Pb.CHARACTER_GRADE.CHARACTER_GRADE_SIX)
			{
				_iMaxHeroEvolvePhase = 2;
				_iCurrHeroEvolvePhase = 1;
			}
			else
			{
				_iMaxHeroEvolvePhase = 1;
				_iCurrHeroEvolvePhase = 1;
			}
		}
	}
	
	public void UpdateHeroEvolveInfo()
	{
		if(_character.tiCharacter.hero_type != (int)P3Pb.eHeroType.Normal)
		{
			if(gameObject.activeSelf)
				gameObject.SetActive(false);
			
			return;
		}
		
		if (!gameObject.activeSelf)
			gameObject.SetActive(true);

		UpdateHeroEvolveList();
		
		if (_bFixedEvolveType)
		{
			int iSlotIndex = 0;
			
			// Nonzero entries are packed into consecutive slots starting at 1, keeping chain
			// order.
			for (int i = 1; i < _aFixedEvolveList.Length; i++)
			{
				if (_aFixedEvolveList[i] > 0)
				{
					++iSlotIndex;
					
					if(!aGoHeroCardPosition[iSlotIndex].activeSelf)
						aGoHeroCardPosition[iSlotIndex].SetActive(true);
					
					UIHeroCard01Mgr cardMgr = aScriptHeroCardMgr[iSlotIndex];
					
					if(!cardMgr.gameObject.activeSelf)
						cardMgr.gameObject.SetActive(true);
					
					if (_character.iJobIndex == _aFixedEvolveList[i])
					{
						// The current hero uses its real data, while the other steps get a
						// temporary character built from the job index and are grayed.
						cardMgr.Init(_character, false, null, null, false, false, true, true, false);
					}
					else
					{
						P3Character tempCharacter = new P3Character();
						tempCharacter.SetNewInfo(_aFixedEvolveList[i], false, false);
						cardMgr.Init(tempCharacter, false, null, null, false, false, true, true, false);
						cardMgr.SetEvolveListHero();
					}
				}
			}
			
			for (int i = iSlotIndex + 1; i <= 3; i++)
			{
				if (aGoHeroCardPosition[i].activeSelf)
					aGoHeroCardPosition[i].SetActive(false);
			}
			
			// Moves the row left 110 for each card after the first: one card gives x 0, two cards
			// -110, three cards -220.
			goHeroCardsRoot.transform.localPosition = new Vector3((-110)*(iSlotIndex -1),
			                                                      goHeroCardsRoot.transform.localPosition.y,
			                                                      goHeroCardsRoot.transform.localPosition.z);
		}
		else
		{
			if(!aGoHeroCardPosition[1].activeSelf)
				aGoHeroCardPosition[1].SetActive(true);
			
			aScriptHeroCardMgr[1].Init(_character, false, null, null, false, false, false, true, false);
			
			if ((int)_character.tiCharacter.grade >= (int)P3Pb.CHARACTER_GRADE.CHARACTER_GRADE_SIX)
			{
				if (aGoHeroCardPosition[2].activeSelf)
					aGoHeroCardPosition[2].SetActive(false);
				
				goHeroCardsRoot.transform.localPosition = new Vector3(0,
				                                                      goHeroCardsRoot.transform.localPosition.y,
				                                                      goHeroCardsRoot.transform.localPosition.z);
			}
			else
			{
				if (!aGoHeroCardPosition[2].activeSelf)
					aGoHeroCardPosition[2].SetActive(true);
				
				// Slot 2 shows a blank card as the next step, with this hero's element and its
				// grade plus one.
				aScriptHeroCardMgr[2].Init(null, false, null, null, false, false, false, true, false);
				aScriptHeroCardMgr[2].SetNextEvolveHero((eElement)Util.Decrypt(_character.tiCharacter.element_type), (int)_character.tiCharacter.grade + 1);
				
				goHeroCardsRoot.transform.localPosition = new Vector3(-110,
				                                                      goHeroCardsRoot.transform.localPosition.y,
				                                                      goHeroCardsRoot.transform.localPosition.z);
			}
			
			if (aGoHeroCardPosition[3].activeSelf)
				aGoHeroCardPosition[3].SetActive(false);
		}
		
		// The highlight is shown only for the three combinations below. Any other, such as the
		// current hero last in the chain or a chain of one hero, hides it.
		if (_iMaxHeroEvolvePhase == 3 && _iCurrHeroEvolvePhase == 2)
		{
			if (!goCurrHeroEvoBG.activeSelf)
				goCurrHeroEvoBG.SetActive(true);
			
			goCurrHeroEvoBG.transform.localPosition = new Vector3(110, 0, 0);
		}
		else if (_iMaxHeroEvolvePhase == 3 && _iCurrHeroEvolvePhase == 1)
		{
			if (!goCurrHeroEvoBG.activeSelf)
				goCurrHeroEvoBG.SetActive(true);
			
			goCurrHeroEvoBG.transform.localPosition = new Vector3(-110, 0, 0);
		}
		else if (_iMaxHeroEvolvePhase == 2 && _iCurrHeroEvolvePhase == 1)
		{
			if (!goCurrHeroEvoBG.activeSelf)
				goCurrHeroEvoBG.SetActive(true);
			
			goCurrHeroEvoBG.transform.localPosition = new Vector3(0, 0, 0);
		}
		else
		{
			if (goCurrHeroEvoBG.activeSelf)
				goCurrHeroEvoBG.SetActive(false);
		}
	}
}
