/*
 * Drives a row of sort buttons for one kind of list. Init sets how many buttons that kind uses,
 * clones any missing button from slot 1, names each active button by its index, wires its click to
 * OnClicked_Button, and shifts the row left to fit. The chosen sort type and direction live in the
 * shared fields of P3GlobalDatas, indexed by the sort kind, so the choice outlasts this component.
 * A click updates that state, notifies the target object by SendMessage, and redraws the
 * highlight; slot 0 of the button arrays is never used.
 */
using UnityEngine;

public class UISortButtonListMgr2 : MonoBehaviour
{
	public UIGrid scriptUIGrid;
	public GameObject[] aGoButtons = new GameObject[8];
	public UISprite[] aSpriteButtonBG = new UISprite[8];
	public UILabel[] aLabelButtonName = new UILabel[8];

	private eSortObjType _currSortObjType = eSortObjType.Hero;
	/// <summary>
	/// Captured in Awake, before Init shifts the row, so each Init starts from the same place.
	/// </summary>
	private Vector3 _vecBackupLocalPosition = Vector3.zero;
	private Color _colorSortButtonON = new Color(0.3372549f, 0.17254902f, 0.043137256f, 1.0f);
	private Color _colorSortButtonOFF = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	private string _strSortButtonSpriteNameON = "BG_SortSelect00";
	private string _strSortButtonSpriteNameOFF = "BG_SortSelect01";
	/// <summary>
	/// Buttons use indices from 1 up to one less than this count; for example, 7 for Hero gives
	/// buttons 1 to 6.
	/// </summary>
	private int _iMaxButtonCountForCurrentSortType = 0;
	private int _iCurrentSortIndex = 0;

	private bool _bInited;
	private GameObject _targetObject;
	private string _targetFunc;

	private void Awake()
	{
		_vecBackupLocalPosition = transform.localPosition;
	}

	void OnClicked_Button(GameObject go)
	{
		if (go == null)
		{
			return;
		}
		
		int iSortType = 0;
		// Init renames each button to its index, so the name carries the sort type; a name that
		// does not parse falls back to 1.
		if (!int.TryParse(go.name, out iSortType))
		{
			iSortType = 1;
		}
		
		// Clicking the current sort type flips the direction; choosing another type switches to it
		// and resets to descending.
		if (P3GlobalDatas.aCurrSortType[(int)_currSortObjType] == iSortType)
		{
			P3GlobalDatas.bDescSort = !P3GlobalDatas.bDescSort;
		}
		else
		{
			P3GlobalDatas.bDescSort = true;
			P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = iSortType;
		}
		
		if ( _targetObject != null )
		{
			// Sent after the shared state is updated, so the target reads the new order. A missing
			// receiver is ignored.
			_targetObject.SendMessage( _targetFunc, SendMessageOptions.DontRequireReceiver );
		}
		
		UpdateCurrentSortIndex();
		UpdateCurrentSortLabel();
	}
	
	public void UpdateInfos()
	{
		UpdateCurrentSortIndex();
		UpdateCurrentSortLabel();
	}
	
	void UpdateCurrentSortLabel()
	{
		for (int i=1; i<_iMaxButtonCountForCurrentSortType; ++i)
		{
			if (i == _iCurrentSortIndex)
			{
				aLabelButtonName[i].color = _colorSortButtonON;
				aSpriteButtonBG[i].spriteName = _strSortButtonSpriteNameON;
			}
			else
			{
				aLabelButtonName[i].color = _colorSortButtonOFF;
				aSpriteButtonBG[i].spriteName = _strSortButtonSpriteNameOFF;
			}
		}
	}
	
	void UpdateMaxButtonCountForCurrentSortType()
	{
		switch (_currSortObjType)
		{
		case eSortObjType.Hero:
			_iMaxButtonCountForCurrentSortType = 7;
			break;
		case eSortObjType.Item:
			_iMaxButtonCountForCurrentSortType = 6;
			break;
		case eSortObjType.EquipItem:
			_iMaxButtonCountForCurrentSortType = 5;
			break;
		case eSortObjType.Friend:
			_iMaxButtonCountForCurrentSortType = 4;
			break;
		case eSortObjType.Quest:
			_iMaxButtonCountForCurrentSortType = 4;
			break;
		case eSortObjType.HeroCollection:
			_iMaxButtonCountForCurrentSortType = 5;
			break;
		case eSortObjType.SuperBoss:
			_iMaxButtonCountForCurrentSortType = 3;
			break;
		case eSortObjType.Assist:
			_iMaxButtonCountForCurrentSortType = 7;
			break;
		case eSortObjType.HeroEvolution:
			_iMaxButtonCountForCurrentSortType = 3;
			break;
		}
	}
	
	void UpdateCurrentSortIndex()
	{
		_iCurrentSortIndex = P3GlobalDatas.aCurrSortType[(int)_currSortObjType];
		// Zero means no sort has been chosen yet, so a per-kind default is stored. Quest keeps 0,
		// which leaves no button highlighted because the highlight loop starts at 1.
		if (_iCurrentSortIndex == 0)
		{
			switch (_currSortObjType)
			{
			case eSortObjType.Hero:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			case eSortObjType.Item:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			case eSortObjType.EquipItem:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			case eSortObjType.Friend:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			case eSortObjType.Quest:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 0;
				break;
			case eSortObjType.HeroCollection:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			case eSortObjType.SuperBoss:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			case eSortObjType.Assist:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 3;
				break;
			case eSortObjType.HeroEvolution:
				P3GlobalDatas.aCurrSortType[(int)_currSortObjType] = 1;
				break;
			}
			_iCurrentSortIndex = P3GlobalDatas.aCurrSortType[(int)_currSortObjType];
		}
	}

	public void Init( eSortObjType sortObjType, GameObject targetObject, string targetFunc )
	{
		_currSortObjType = sortObjType;

		_targetObject = targetObject;
		_targetFunc = targetFunc;

		// Must run before the loop, which hides buttons at or beyond this count.
		UpdateMaxButtonCountForCurrentSortType();
	
		// A zero backup is treated as not captured, and the current position is kept.
		if (_vecBackupLocalPosition != Vector3.zero)
		{
			transform.localPosition = _vecBackupLocalPosition;
		}

		for (int i=1; i<aGoButtons.Length; ++i)
		{
			if (aGoButtons[i] == null)
			{
				// Missing slots are cloned from slot 1 under the same parent, so slot 1 must be
				// assigned.
				aGoButtons[i] = Util.AddPrefabsObject(aGoButtons[1], aGoButtons[1].transform.parent);
				aSpriteButtonBG[i] = aGoButtons[i].GetComponentInChildren<UISprite>();
				aLabelButtonName[i] = aGoButtons[i].GetComponentInChildren<UILabel>();
			}
			if (i >= _iMaxButtonCountForCurrentSortType)
			{
				if (aGoButtons[i].activeSelf)
				{
					aGoButtons[i].SetActive(false);
				}
			}
			else
			{
				if (!aGoButtons[i].activeSelf)
				{
					aGoButtons[i].SetActive(true);
				}
				aGoButtons[i].name = i.ToString();
				aGoButtons[i].GetComponentInChildren<UILabel>().text = P3String.GetSortTypeNameString(_currSortObjType, i);

				UIButtonMessage clickButton = aGoButtons[i].GetComponent<UIButtonMessage>();
				clickButton.target = this.gameObject;
				clickButton.functionName = "OnClicked_Button";
				// Each active button after the first moves the row one cell width left; Hero's six
				// buttons shift it by five cells.
				if (i > 1)
				{
					gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x - scriptUIGrid.cellWidth, gameObject.transform.localPosition.y, gameObject.transform.localPosition.z);
				}
			}
		}

		scriptUIGrid.Reposition();

		// The highlight runs only after the buttons exist and the index is resolved.
		UpdateCurrentSortIndex();
		UpdateCurrentSortLabel();

		_bInited = true;
	}
}
