using UnityEngine;

/// <summary>
/// The arrows of one board tile: one per direction the hero can step to from it, the links to the
/// neighbouring tiles (for path finding) and the tile's floor element.
/// </summary>
public class DirectionArrowMgr : MonoBehaviour {
	// eCenter is the tile's own mark; left, up, right, down, then the four diagonals (8-way mode)
	public enum Direction {
		eCenter = 0,
		eLeft,
		eUp,
		eRight,
		eDown,
		eLeftUp,
		eRightUp,
		eRightDown,
		eLeftDown,
		eMaxSize,
	}

	public GameObject[] arrows;
	public ArrowMgr myArrow;

	GameObject[] link_blocks = new GameObject[(int)Direction.eMaxSize];
	int element_type = 0;
	eElement break_element = eElement._None;
	int break_block_type = 0;
	int break_connect = 0;

	public int ElementType {
		get { return element_type; }
	}

	public int BreakConnect {
		get { return break_connect; }
	}

	void Awake() {
		// Arrows the prefab does not carry are made here, one per direction.
		if( arrows == null || arrows.Length == 0 ) {
			arrows = new GameObject[(int)Direction.eMaxSize];
			for( int i = 0; i < arrows.Length; ++i ) {
				GameObject arrow = new GameObject( ((Direction)i).ToString() );
				arrow.transform.parent = transform;
				arrow.transform.localPosition = Vector3.zero;
				arrow.transform.localScale = Vector3.one;
				arrow.AddComponent<ArrowMgr>();
				arrows[i] = arrow;
			}
		}
	}

	ArrowMgr GetArrow( Direction dir ) {
		int i = (int)dir;
		if( arrows == null || i < 0 || i >= arrows.Length || arrows[i] == null )
			return null;
		return arrows[i].GetComponent<ArrowMgr>();
	}

	public GameObject GetLinkBlock( Direction dir ) {
		return link_blocks[(int)dir];
	}

	// Links the four side neighbours (null where there is none).
	public void LinkArrow( BlockInterface self, GameObject left, GameObject up, GameObject right, GameObject down ) {
		link_blocks[(int)Direction.eCenter] = self != null ? self.gameObject : null;
		link_blocks[(int)Direction.eLeft] = left;
		link_blocks[(int)Direction.eUp] = up;
		link_blocks[(int)Direction.eRight] = right;
		link_blocks[(int)Direction.eDown] = down;
	}

	// Links the four diagonal neighbours.
	public void LinkArrowAdv( BlockInterface self, GameObject left_up, GameObject right_up, GameObject right_down, GameObject left_down ) {
		link_blocks[(int)Direction.eLeftUp] = left_up;
		link_blocks[(int)Direction.eRightUp] = right_up;
		link_blocks[(int)Direction.eRightDown] = right_down;
		link_blocks[(int)Direction.eLeftDown] = left_down;
	}

	public void SetElement( int element_type ) {
		this.element_type = element_type;
		if( arrows == null )
			return;
		for( int i = 0; i < arrows.Length; ++i ) {
			ArrowMgr arrow = GetArrow( (Direction)i );
			if( arrow != null )
				arrow.SetAlpha( 255, element_type );
		}
	}

	// Shows or hides the arrow of dir; a shown arrow belongs to parent_block.
	public void SetActiveArrow( Direction dir, bool is_val, BlockInterface parent_block ) {
		ArrowMgr arrow = GetArrow( dir );
		if( arrow == null )
			return;

		arrow.SetActiveUseScale( is_val );
		arrow.parent_index = ( is_val && parent_block != null ) ? parent_block.blockindex : -1;
	}

	// The tile's break block changed: its element, kind and joined neighbours.
	public void ChangeBreakBlock( eElement element, int block_type, int connect_block ) {
		break_element = element;
		break_block_type = block_type;
		break_connect = connect_block;
	}

	// Back to the pool: no links, no arrow owned.
	public void ResetForPuzzlePool() {
		for( int i = 0; i < link_blocks.Length; ++i )
			link_blocks[i] = null;

		if( arrows != null ) {
			for( int i = 0; i < arrows.Length; ++i ) {
				ArrowMgr arrow = GetArrow( (Direction)i );
				if( arrow != null )
					arrow.parent_index = -1;
			}
		}

		break_element = eElement._None;
		break_block_type = 0;
		break_connect = 0;
	}
}
