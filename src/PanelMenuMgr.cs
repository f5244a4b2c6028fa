/*
 * Keeps the main menu buttons in step with the main scene's mode and shows "new" count badges on
 * them. The mode, button, badge and label arrays are parallel by index. Update polls the scene
 * mode every frame and, on a change, swaps the button sprites and recounts the badges. OnEnable
 * registers the instance globally and recounts, and OnDisable clears that registration.
 */
using UnityEngine;

public class PanelMenuMgr : MonoBehaviour
{
	public eMainMode[] aMainModeForButtons;
	public GameObject[] aGoButtons;
	public GameObject[] aGoNew;
	public UILabel[] aLabelNew;
	public UILabel[] aLabelName;

	/// <summary>
	/// Starts at _End, so the first Update refreshes the buttons unless the scene mode is also
	/// _End.
	/// </summary>
	eMainMode _currMainMode = eMainMode._End;
	Color _backupNameColor = Color.white;

	void Awake()
	{
		// All badges from index 1 start hidden.
		for( int i=1; i<aGoNew.Length; i++ )
		{
			// Bag는 Hero에 포함하도록.
			if( aGoNew[i] != null && aGoNew[i].activeSelf )			// UD Patch용 최적화.
			{
				aGoNew[i].SetActive(false);
			}
		}

		if( aLabelName[1] != null )
		{
			_backupNameColor = aLabelName[1].color;
		}
	}

	void Update()
	{
		if( _currMainMode != P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode )
		{
			_currMainMode = P3GlobalDatas.scriptMainSceneMgr.currentMainSceneMode;

			UpdateButtons();
		}
	}

	// 인게임->TownRoom->인게임 으로 옮겨가면서 파괴하지 않고 재활용하므로 시점은 Awake가 아니라 OnEnable이다.
	void OnEnable()
	{
		if( P3GlobalDatas.scriptPanelMenuMgr != this )
		{
			P3GlobalDatas.scriptPanelMenuMgr = this;
		}

		UpdateAllNewCount();
	}

	void OnDisable()
	{
		if( P3GlobalDatas.scriptPanelMenuMgr == this )
		{
			P3GlobalDatas.scriptPanelMenuMgr = null;
		}
	}
	
	void UpdateButtons()
	{
		for( int i=1; i<aGoButtons.Length; i++ )
		{
			{
				GameObject goButton = aGoButtons[i];
				UIButton script = goButton.GetComponent<UIButton>();
				// The selected mode's button uses variant 02 as normal and 01 as pressed, and the
				// others are reversed. With i=3 selected, the normal sprite is
				// "UI_Button_MainMenu03_02".
				if( aMainModeForButtons[i] == _currMainMode )
				{
					script.normalSprite = string.Format("UI_Button_MainMenu{0:D02}_{1:D02}", i, 2);
					script.pressedSprite = string.Format("UI_Button_MainMenu{0:D02}_{1:D02}", i, 1);
				}
				else
				{
					script.normalSprite = string.Format("UI_Button_MainMenu{0:D02}_{1:D02}", i, 1);
					script.pressedSprite = string.Format("UI_Button_MainMenu{0:D02}_{1:D02}", i, 2);
				}
			}
		}

		UpdateAllNewCount();
	}

	void UpdateAllNewCount()
	{
		foreach( eMainMode mainModeForButton in aMainModeForButtons )
		{
			// Story and _End entries get no badge update.
			if( mainModeForButton == eMainMode.Story || mainModeForButton == eMainMode._End )
			{
				continue;
			}
			
			UpdateNewCount(mainModeForButton);
		}
	}

	public void UpdateNewCount(eMainMode updateMainMode)
	{
		// Every index mapped to the given mode is updated. Tower, Shop and the hero view modes
		// keep 0, so their badges hide.
		for (int iMainTypeIndex=0; iMainTypeIndex<aMainModeForButtons.Length; ++iMainTypeIndex)
		{
			if (aMainModeForButtons[iMainTypeIndex] == updateMainMode)
			{
				int iNewCount = 0;
				switch(updateMainMode)
				{
				case eMainMode.Tower:
					break;
					
				case eMainMode.HeroAndBag:
					iNewCount = P3GameMgr.Instance.GetCharacterNewFlagCount();
					break;
					
				case eMainMode.Shop:
					break;
					
				case eMainMode.HeroSummon:
					iNewCount = P3GameMgr.Instance.GetTotalHeroSummonableCount();
					break;

				case eMainMode.SuperBoss:
					if(P3GameMgr.Instance.CanUseWantedMon())
					{
						int iSuperBossCount = P3GameMgr.Instance.superBossMgr.GetSuperBossCount();
						int iSuperBossKeyCount = P3GameMgr.Instance.iSuperBossSummonKey;
						// The SuperBoss badge shows the key count only when wanted monsters are
						// usable and both the boss count and the key count are positive.
						if( iSuperBossCount > 0 &&
						    iSuperBossKeyCount > 0 )
						{
							iNewCount = iSuperBossKeyCount;
						}
						else
						{
							iNewCount = 0;
						}
					}
					else
					{
						iNewCount = 0;
					}
					break;

				case eMainMode.PVP:
					iNewCount = P3GameMgr.Instance.iBP;
					break;

				case eMainMode.HeroCollection:
				case eMainMode.HeroDetail:
				case eMainMode.HeroSelect:
					break;
				}
				
				if( iNewCount > 0 )
				{
					if( !aGoNew[iMainTypeIndex].activeSelf )		// UD Patch용 최적화.
					{
						aGoNew[iMainTypeIndex].SetActive(true);
					}

					// Counts above 99 show as "99+", so 150 appears as "99+".
					if( iNewCount > 99 )
					{
						aLabelNew[iMainTypeIndex].text = "99+";
					}
					else
					{
						aLabelNew[iMainTypeIndex].text = iNewCount.ToString();
					}

					// When summoning is free, this replaces the number with the Util.NSL text, but
					// only when the count is already positive.
					if( updateMainMode == eMainMode.HeroSummon && P3GameMgr.Instance.IsFreeSummonByElement())
					{
						aLabelNew[iMainTypeIndex].text = Util.NSL("무료", string.Empty);
					}
				}
				else
				{
					if( aGoNew[iMainTypeIndex].activeSelf )			// UD Patch용 최적화.
					{
						aGoNew[iMainTypeIndex].SetActive(false);
					}
				}
			}
		}
	}
}
