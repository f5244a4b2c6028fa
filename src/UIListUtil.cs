/*
 * Holds item types for linked and scrolling lists. SetIndex stores a new data index and points the
 * target's cUIScrollListBase back at this item, and it returns false when the index is unchanged.
 */
using UnityEngine;

public class ListItemBase {
	public ListItemBase Prev = null;
	public ListItemBase Next = null;
}

public class UIListItem {
	public int				iDataListIndex = ( -1 );
	public GameObject		goTarget = null;

	public bool SetIndex( int index ){
		if( iDataListIndex != index ){
			iDataListIndex = index;

			if( goTarget != null ){
				cUIScrollListBase _base = goTarget.GetComponent<cUIScrollListBase>();

				_base.ListItem = this;
			}

			return true;
		}

		return false;
	}
}


public class cUIScrollListBase : MonoBehaviour {
	public UIListItem ListItem;

}
