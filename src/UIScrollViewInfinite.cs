/*
 * Shows a long grid of data items in an NGUI scroll view while creating only enough pooled prefab
 * objects to fill the clip area plus one extra row or column. Init sizes an invisible widget to
 * the full data extent, so the base scroll view's bounds and drag limits cover every item, and
 * then takes objects from the prefab pool. Every move through drag, spring or scrollbar ends in
 * UpdateCurrentPosition. That method works out the first or last visible data index, rotates mList
 * with TailToHead or HeadToTail, and reassigns consecutive data indices. Items whose index changed
 * are moved and passed to the init callback to refill their content.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIScrollViewInfinite : UIScrollView
{
	public UIGrid.Arrangement	gridArrangement;
	public float				cellWidth = 0;
	public float				cellHeight = 0;
	public int					columnLimit = 0;
	public P3PrefabMemoryPoolMgr.ePrefabType targetPrefabType;

	public delegate void ChangeIndexDelegate(UIListItem item, int index);
	public delegate void RemoveObjDelegate(GameObject go);
	
	public UIWidget 			widgetListRect;

	Vector3 mFirstPosition = Vector3.zero;
	Vector3 mPrevPosition =  Vector3.zero;
	
	/// <summary>
	/// Pooled items ordered by ascending data index from Head to Tail; rotation keeps this order by
	/// moving objects instead of creating them.
	/// </summary>
	List<UIListItem> 	mList = new List<UIListItem>();
	int 					iDataListCount = 0;		// 리스트로 구성될 아이템 갯수

	int					mMinShowCount = 0;			// 화면에 보여지는 갯수

	// Element별 그리드 내 첫 시작위치
	float 				_fFirstX = 0;
	float 				_fFirstY = 0;

	/// <summary>
	/// Called with an item and its data index whenever that item gets a new index, so the caller
	/// can redraw its content.
	/// </summary>
	ChangeIndexDelegate	callbackInitObj;
	
	public List<UIListItem> GetObjList()
	{
		return mList;
	}

	UIListItem Head
	{
		get { return (mList.Count <= 0) ? null : mList[0]; }
	}

	UIListItem Tail
	{
		get { return (mList.Count <= 0) ? null : mList[mList.Count - 1]; }
	}

	/// <summary>
	/// A vertical grid uses columnLimit as its column count, while a horizontal one fits columns to
	/// the clip width. For example, a width of 500 with cells of 120 gives ceil(4.17) = 5.
	/// </summary>
	int maxCol
	{
		get
		{
			if (gridArrangement == UIGrid.Arrangement.Vertical)
			{
				return columnLimit;
			}
	
			return Mathf.CeilToInt(panel.baseClipRegion.z / cellWidth);
		}
	}

	int maxRow
	{
		get
		{
			if (gridArrangement == UIGrid.Arrangement.Vertical)
			{
				return Mathf.CeilToInt(panel.baseClipRegion.w / cellHeight);
			}

			return columnLimit;
		}
	}

	//--------------------------------------------------------------------------------------------
	public Bounds bounds
	{
		// Measured from widgetListRect rather than from the pooled children, so the scroll range
		// reflects all data items.
		get
		{
			if (!mCalculatedBounds)
			{
				mCalculatedBounds = true;
				mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, widgetListRect.transform);
			}
			return mBounds;
		}
	}
	
	//--------------------------------------------------------------------------------------------
	void Start()
	{
		mFirstPosition = mTrans.localPosition;
		mPrevPosition  = mTrans.localPosition;
	}
	
	void OnDestroy()
	{
		RemoveAll();
	}

	//--------------------------------------------------------------------------------------------
	public void Init(int count, P3PrefabMemoryPoolMgr.ePrefabType prefabType, ChangeIndexDelegate callback)
	{
		this.iDataListCount = count;
		this.callbackInitObj = callback;

		// 값을 구하는 공식
		_fFirstX = panel.baseClipRegion.x - (panel.baseClipRegion.z - cellWidth) * 0.5f;
		_fFirstY = panel.baseClipRegion.y + ( ( panel.baseClipRegion.w - cellHeight + panel.clipSoftness.y) * 0.5f ); // 클립 height 1픽셀 늘림.

		// A new prefab type sends every existing item back to the old type's pool before the type
		// is switched.
		if (targetPrefabType != prefabType)
		{
			RemoveAll();
		}

		targetPrefabType		= prefabType;

		// Create widget
		if(widgetListRect == null)
		{
			GameObject widgetRect = new GameObject("_widgetListRect");
			widgetRect.transform.parent			= transform;
			widgetRect.transform.localPosition	= Vector3.zero;
			widgetRect.transform.localScale		= Vector3.one;

			widgetListRect = widgetRect.AddComponent<UIWidget>();
			widgetListRect.pivot					= UIWidget.Pivot.Top;

			widgetRect.layer						= gameObject.layer;
		}

		SetListRect();
		
		SetTemplate();
		// One extra row or column covers the partly visible cells while scrolling. A vertical grid
		// with 3 columns and 6 visible rows keeps 3 * 7 = 21 items.
		if (gridArrangement == UIGrid.Arrangement.Vertical)
		{
			mMinShowCount = maxCol * (maxRow + 1);
		}
		else
		{
			mMinShowCount = (maxCol + 1) * maxRow;
		}
		int cMinShow = Mathf.Min(count, mMinShowCount);
		
		// Existing items are reused and only re-indexed, and new ones are taken from the pool only
		// past the current list length.
		for (int i = 0; i < cMinShow; ++i)
		{
			if (i > mList.Count - 1)
			{
				UIListItem newItem = new UIListItem();
				newItem.goTarget = P3PrefabMemoryPoolMgr.GetPrefab(targetPrefabType, gameObject.transform);

				newItem.SetIndex(i);
				mList.Add(newItem);
			}
			else
			{
				mList[i].SetIndex(i);
			}

			UpdateItemPosition(i);
			callbackInitObj( mList[i], i );
		}

		// Surplus items are returned to the pool from the tail, so the survivors keep indices 0 to
		// cMinShow - 1.
		for (int i = 0, cCount = mList.Count - cMinShow; i < cCount; ++i)
		{
			P3PrefabMemoryPoolMgr.SetPrefab(targetPrefabType, mList[mList.Count-1].goTarget);
			mList.RemoveAt(mList.Count-1);
		}
	}

	public void SetListRect()
	{
		// 값을 구하는 공식
		float x = panel.baseClipRegion.x - (panel.baseClipRegion.z - cellWidth) * 0.5f;
		float y = panel.baseClipRegion.y + ( ( panel.baseClipRegion.w - cellHeight + panel.clipSoftness.y ) * 0.5f ); // height 1픽셀 늘림.

		// The widget has a Top pivot, so it is placed at the top edge of the first row. Its height
		// is whole rows: 10 items in 3 columns give ceil(3.33) = 4 rows.
		if (gridArrangement == UIGrid.Arrangement.Vertical)
		{
			widgetListRect.transform.localPosition = new Vector3(0.0f, y + cellHeight / 2, 0.0f );
			int cCol = maxCol;

			widgetListRect.width = (int)(cellWidth * cCol);
			widgetListRect.height = (int)(cellHeight * (Mathf.CeilToInt((float) iDataListCount / cCol)));
		}
		else
		{
			int cRow = Mathf.CeilToInt((float) iDataListCount / (float) columnLimit);
			widgetListRect.transform.localPosition = new Vector3(0.0f,  y + cellHeight / 2, 0.0f );
			// A horizontal grid is filled column by column, so the width is ceil(count / maxRow)
			// columns.
			widgetListRect.width = (int)(cellWidth * (Mathf.CeilToInt((float) iDataListCount / maxRow)));
			widgetListRect.height = (int)(cellHeight * maxRow);
		}
	}

	//--------------------------------------------------------------------------------------------
	// 상하로 스크롤
	public override void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		// Each scroll path refreshes the pooled window after the base class moves the content.
		base.SetDragAmount(x, y, updateScrollbars);
		
		UpdateCurrentPosition();
	}
	
	//--------------------------------------------------------------------------------------------
	// SpringPanel 에 의해
	public override void MoveRelative(Vector3 relative)
	{
		base.MoveRelative(relative);
		
		UpdateCurrentPosition();
	}

	//--------------------------------------------------------------------------------------------
	// manager signal
	public void TailToHead(int cnt)
	{
		// Stops early on an empty list or once a single item remains; objects are only reordered,
		// and their indices are left for the caller to reassign.
		for(int i = 0; i < cnt; ++i)
		{
			UIListItem go = Tail;
			if (go == null)
			{
				return ;
			}
			if (go == Head)
			{
				return ;
			}				
			mList.RemoveAt(mList.Count-1);
			mList.Insert(0, go);					
		}	
	}

	//--------------------------------------------------------------------------------------------
	// manager signal
	public void HeadToTail(int cnt)
	{
		for(int i = 0; i < cnt; ++i)
		{
			UIListItem go = Head;
			if (go == null)
			{
				return ;
			}
			if (go == Tail)
			{
				return ;
			}
			mList.RemoveAt(0);
			mList.Insert(mList.Count, go);
		}
	}
	
	//--------------------------------------------------------------------------------------------
	//
	void SetTemplate()
	{
		// Forces fresh bounds from widgetListRect, then springs the content at strength 13 back
		// inside the panel and refreshes items when the spring finishes.
		mCalculatedBounds = true;
		mBounds = NGUIMath.CalculateRelativeWidgetBounds(mTrans, widgetListRect.transform);
		
		Vector3 constraint = panel.CalculateConstrainOffset(bounds.min, bounds.max);
		SpringPanel.Begin(panel.gameObject, mTrans.localPosition + constraint, 13f).onFinished = UpdateCurrentPosition;
	}
	
	//--------------------------------------------------------------------------------------------
	public void UpdateCurrentPosition()
	{
		// Delta is the distance moved from the Start position. After the first call, mPrevPosition
		// holds the previous delta, which sets the direction.
		Vector3 delta = mFirstPosition - mTrans.localPosition;
		
		/// 세로 스크롤
		if( gridArrangement == UIGrid.Arrangement.Vertical )
		{
			bool bTodownScroll = delta.y > mPrevPosition.y ? true : false;
			
			int cCol = maxCol;				// 한 열 당 몇개?
			
			if(bTodownScroll)
			{
				// A content offset of 250 with 100-high cells gives row 2, and with 3 columns
				// headIndex is 6.
				int curRowIndex = (int)(-delta.y / cellHeight);		// 첫 행의 List index
				int headIndex = curRowIndex * cCol;						// 첫 행의 List index + col_count
				
				// Mathf.Clamp returns the upper bound when it is below zero, which happens when
				// there are fewer items than columns, so the next check resets that case to 0.
				headIndex = Mathf.Clamp(headIndex, 0, iDataListCount - cCol);

				if (headIndex < 0)
				{
					headIndex = 0;
				}
			
				if (Head != null && Head.iDataListIndex != headIndex)
				{
					// 스크롤이 b 행이 되어 a 행의 첫 아이템 = b행의 첫 아이템이면
					// b행에 대하여 a, b를 체크하여 리스트에 넣어주자

					if(headIndex > (iDataListCount - mList.Count))
					{
						headIndex =  (iDataListCount - mList.Count);
					}
					else
					{
						if (Head.iDataListIndex - headIndex < 0)
						{
							return ;
						}
						// The head index is higher than the target, so that many items move from
						// the tail to the front before they are renumbered.
						TailToHead(Head.iDataListIndex - headIndex);	// a 행의 i번째 아이템을 뒤로 보낸다												
					}

					SetIndexHeadtoTail(headIndex);
				}
			}
			else
			{
				// An offset of 250, clip height 600 and cell height 100 give ceil(8.5) = 9 rows,
				// so tailIndex is 9 * 3 - 1 = 26.
				int tailIndex = Mathf.CeilToInt((-delta.y + panel.baseClipRegion.w) / cellHeight) * cCol - 1;	// tailIndex: 마지막 행의 List index
				tailIndex = Mathf.Clamp(tailIndex, 0, iDataListCount - 1);

				if (tailIndex < 0)
				{
					tailIndex = 0;
				}
			
				if (Tail != null && Tail.iDataListIndex != tailIndex )
				{
					// While the last visible index is still inside the first mList.Count items,
					// the initial window already covers it and nothing rotates.
					if (tailIndex >= mList.Count)
					{
						if (tailIndex - Tail.iDataListIndex < 0)
						{
							return ;
						}
						
						HeadToTail(tailIndex - Tail.iDataListIndex);
					
						SetIndexTailtoHead(tailIndex);
					}
				}				
			}
		}
		// 가로 스크롤
		else
		{
			bool bTorightScroll = delta.x < mPrevPosition.x ? true : false;
			
			int cRow = maxRow;				// 한 열 당 몇개?
			
			if(bTorightScroll)
			{
				int leftIndex = (int)(delta.x / cellWidth) * cRow;		// 첫 행의 List index
				leftIndex = Mathf.Clamp(leftIndex, 0, iDataListCount - cRow);

				if (leftIndex < 0)
				{
					leftIndex = 0;
				}
				
				// A zero or negative head difference makes TailToHead do nothing, so only the
				// re-indexing runs.
				if (Head != null && Head.iDataListIndex != leftIndex && leftIndex <= iDataListCount - mList.Count)
				{
					// 스크롤이 b 행이 되어 a 행의 첫 아이템 = b행의 첫 아이템이면
					// b행에 대하여 a, b를 체크하여 리스트에 넣어주자

					TailToHead(Head.iDataListIndex - leftIndex);	// a 행의 i번째 아이템을 뒤로 보낸다					
					
					SetIndexHeadtoTail(leftIndex);
				}
			}
			else
			{
				// A horizontal grid is column-major, so the last visible column count times cRow,
				// minus 1, gives the last data index on screen.
				int tailIndex = Mathf.CeilToInt( (delta.x + panel.baseClipRegion.z) / cellWidth) * cRow - 1;	// tailIndex: 마지막 행의 List index
				tailIndex = Mathf.Clamp(tailIndex, 0, iDataListCount - 1);
				if (Tail != null && Tail.iDataListIndex != tailIndex && tailIndex >= mList.Count)
				{
					HeadToTail(tailIndex - Tail.iDataListIndex);
					
					SetIndexTailtoHead(tailIndex);
				}
			}
		}
		
		mPrevPosition = delta;
	}
	
	/// <summary>
	/// Assigns headIndex, headIndex + 1 and so on from the front. Only items for which SetIndex
	/// returns true are moved and passed to the callback.
	/// </summary>
	public void SetIndexHeadtoTail(int headIndex)
	{
		UIListItem objItem = null;
		int tmpIndex = -1;
		
		for (int i = 0, cCount = mList.Count ; i < cCount ; ++i)
		{
			tmpIndex = i + headIndex;
			
			objItem = mList[i];
			if (objItem.SetIndex(tmpIndex))
			{
				UpdateItemPosition(i);
				callbackInitObj( objItem, tmpIndex );
			}
		}
	}
	
	/// <summary>
	/// Walks from the tail backward, assigning tailIndex, tailIndex - 1 and so on, so the last item
	/// takes the last visible index.
	/// </summary>
	public void SetIndexTailtoHead(int tailIndex)
	{
		UIListItem objItem = null;
		int tmpIndex = -1;
		
		for (int i = mList.Count, cCount = 0 ; cCount < i ; ++cCount)
		{
			tmpIndex = tailIndex - cCount;
		
			objItem = mList[i - cCount - 1];
			if (objItem.SetIndex(tmpIndex))
			{
				UpdateItemPosition(i - cCount - 1);
				callbackInitObj( objItem, tmpIndex );
			}
		}
	}
	
	void UpdateItemPosition(int iListIndex)
	{
		Transform tr = mList[iListIndex].goTarget.transform;
		Vector3 offsetItemPosition = Vector3.zero;
				
		if (gridArrangement == UIGrid.Arrangement.Vertical)
		{
			int cCol = maxCol;				// 한 열 당 몇개?
			// Row-major layout: with 3 columns, data index 7 sits in row 2, column 1, at x = first
			// x plus one cell and y = first y minus two cells.
			int row_index = mList[iListIndex].iDataListIndex / cCol;
			int col_index = mList[iListIndex].iDataListIndex- (cCol * row_index);
			
			offsetItemPosition.x += _fFirstX + col_index * cellWidth;
			offsetItemPosition.y -= -_fFirstY + row_index * cellHeight;
		}
		else
		{			
			int cRow = maxRow;				// 한 행 당 몇개?
			// Column-major layout: with 3 rows, data index 7 sits in column 2, row 1.
			int col_index = mList[iListIndex].iDataListIndex / cRow;
			int row_index = mList[iListIndex].iDataListIndex - (cRow * col_index);
			
			offsetItemPosition.x += _fFirstX + col_index * cellWidth;
			offsetItemPosition.y -= -_fFirstY + row_index * cellHeight;
		}
		
		tr.localPosition = offsetItemPosition;
		tr.name = string.Format("item index:{0}", mList[iListIndex].iDataListIndex);
	}
	
	/// <summary>
	/// Every object goes back to the pool under the current prefab type, so callers must switch the
	/// type only after this runs.
	/// </summary>
	public void RemoveAll()
	{
		UIListItem objItem = null;
		
		for (int i = 0, cCount = mList.Count ; i < cCount ; ++i)
		{
			objItem = mList[i];
			P3PrefabMemoryPoolMgr.SetPrefab(targetPrefabType, objItem.goTarget);				
		}

		mList.Clear();
	}

	/// <summary>
	/// The callback sees each object before it is returned to the pool.
	/// </summary>
	public void RemoveAll(RemoveObjDelegate callbackRemoveObj)
	{
		UIListItem objItem = null;
		
		for (int i = 0, cCount = mList.Count ; i < cCount ; ++i)
		{
			objItem = mList[i];
			callbackRemoveObj(objItem.goTarget);
			P3PrefabMemoryPoolMgr.SetPrefab(targetPrefabType, objItem.goTarget);	
		}
		
		mList.Clear();
	}

	//--------------------------------------------------------------------------------------------
	// ** 인피니트 스크롤뷰 테스트용 함수
	public void AddItem(int index)
	{
	}
}
