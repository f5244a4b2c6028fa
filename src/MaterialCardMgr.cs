/*
 * Shows one crafting material with its owned and needed counts. When fewer are owned than needed,
 * the icon greys out and the red count label and search button appear. Search finds the first
 * normal-tower dungeon that drops the material. If that floor is at most one past the highest
 * cleared floor, it stores the dungeon in global state and asks the main scene to open the tower
 * menu. Otherwise, it shows a message naming the floor.
 */
using UnityEngine;

public class MaterialCardMgr : MonoBehaviour
{
	public UIItemIconMgr scriptItemIconMgr;
	public UILabel labelName;
	public UILabel labelCurrCount;
	public UILabel labelCurrCount_R;
	public UILabel labelNeedCount;
	public GameObject goButtonSearch;

	int _iItemIndex;
	int _iItemCount;
	int _iItemNeedCount;
	bool _bSearchButtonEnable;
	
	void OnClick_Search()
	{
		if( _bSearchButtonEnable == false )
			return;
		
		SystemMsgMgr.Instance.CloseMessage();
		
		int nDungeonTableIndex = 0;

		int nCount = P3TableMgr.Instance.GetCount( eTableType.Dungeon );
		P3TIDungeon tiDungeon = null;
		// Dungeons are scanned from index 1 and the first with a matching material slot is taken;
		// 0 means no match.
		for( int i = 1; i <= nCount; i++ )
		{
			tiDungeon = P3TableMgr.Instance.GetDungeonData( eTowerType.Normal, i, 0 );
			if( tiDungeon.material1_type == _iItemIndex || tiDungeon.material2_type == _iItemIndex )
			{
				nDungeonTableIndex = i;
				break;
			}
		}

		int iChapterMaxClearedFloor = (int)P3GameMgr.Instance.aClearedMaxFloor[(int)eTowerType.Normal];
		// With floor 10 cleared, a material first found at index 11 can be searched, but one at
		// index 12 cannot.
		if( nDungeonTableIndex == 0 || nDungeonTableIndex > iChapterMaxClearedFloor + 1 )
		{
			SystemMsgMgr.Instance.ShowMessage( Util.NSL("알림",string.Empty), string.Format(Util.NSL("현재는 구할 수 없는 재료입니다.\n\n({0} {1}층부터 가능)",string.Empty),P3String.GetChapterNameString(tiDungeon.area_type),nDungeonTableIndex), SystemMsgMgr.Instance.gameObject, "CloseMessage" );
		}
		else if( P3GlobalDatas.scriptMainSceneMgr != null )
		{
			P3GlobalDatas.currTowerType = eTowerType.Normal;
			P3GlobalDatas.currTowerAreaType = tiDungeon.area_type;
			P3GlobalDatas.currTowerDungeonTableIndex = tiDungeon.index;
			P3GlobalDatas.currTowerFloor = tiDungeon.floor;

			P3GlobalDatas.currSearchMaterialItemIndex = _iItemIndex;
			P3GlobalDatas.currSearchMaterialFloorIndex = nDungeonTableIndex;
			
			// A missing handler on the main scene is ignored.
			P3GlobalDatas.scriptMainSceneMgr.SendMessage( "OnClicked_MenuButton_Tower", SendMessageOptions.DontRequireReceiver );
			
			// Blocks repeat searches until UpdateInfo works out the flag again.
			_bSearchButtonEnable = false;
		}
	}
	
	public void Init( int iItemIndex, int iItemCount, int iItemNeedCount )
	{
		_iItemIndex = iItemIndex;
		_iItemCount = iItemCount;
		_iItemNeedCount = iItemNeedCount;
		UpdateInfo();
	}
	
	public void UpdateInfo()
	{
		P3TIItem tiItem = (P3TIItem)P3TableMgr.Instance.GetData( eTableType.Item, _iItemIndex );

		labelName.text = tiItem.NSL_name();

		scriptItemIconMgr.Init( eEquipSlotType._None, _iItemIndex, null, null );

		// The flag is set here from the counts and cleared after a search.
		if( _iItemCount < _iItemNeedCount )
		{
			_bSearchButtonEnable = true;
		}
		else
		{
			_bSearchButtonEnable = false;
		}

			if( _bSearchButtonEnable )
			{
				scriptItemIconMgr.SetItemIconColor( Color.gray );
				// SetActive is called only when the button's state changes.
				if( goButtonSearch.activeSelf == false )
					goButtonSearch.SetActive( true );
				
				labelCurrCount.enabled = false;
				labelCurrCount_R.enabled = true;
				
				labelCurrCount_R.text = _iItemCount.ToString();
			}
			else
			{
				scriptItemIconMgr.SetItemIconColor( Color.white );
				if( goButtonSearch.activeSelf == true )
					goButtonSearch.SetActive( false );
				
				labelCurrCount.enabled = true;

				labelCurrCount.text = _iItemCount.ToString();
				labelCurrCount_R.enabled = false;
			}
		
		labelNeedCount.text = _iItemNeedCount.ToString();
	}
}
