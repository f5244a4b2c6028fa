/*
 * Finds paths on a 12 by 6 grid with a best-first search and stores each result as a stack of
 * cells in one of three stacks chosen by the caller. A public call resets every _PathNode, seeds
 * the open list with the start cell, then repeatedly takes the unclosed entry with the lowest
 * Fcost and expands its neighbours through FindAroundFn, whose check delegate asks
 * P3GlobalBattleDatas._puzzlelogic which cells are walkable. Once the search succeeds, parents are
 * followed back to the start and pushed, so popping yields the steps in walking order. The grid
 * state, open list and stacks are instance fields shared by every call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FindPathMgr : MonoBehaviour
{
    public GameObject kTile;
	public Transform anchor;
	
	/// <summary>
	/// One stack per _stack_id value, created in Awake; every public stack method indexes this
	/// array directly, so an id outside 0 to 2 throws.
	/// </summary>
	private Stack<Vector2>[] move_stack;
	
	#region event button stage data
	private GameObject ball = null;
	#endregion

	public enum _stack_id
	{
		move_stack,
		path_check,
		short_path,
		stack_max = 3,
	}

	public enum tile_type
	{
		tile,
		block,
		ball,
	}
	
	private GameObject[,] tiles = null;
				
	#region Private Define
	private bool IsCheckInOpenMap(int start_y, int start_x, int target_y, int target_x)
	{
		return false;
	}
	
	private bool IsCheckInLock(int target_x, int target_y)
	{
		return IsLockTile(target_x, target_y);
	}
	
	/// <summary>
	/// Accepts a neighbour that puzzlelogic marks usable for the short path, or the target cell
	/// itself whatever it holds.
	/// </summary>
	private bool IsCheckInShortPath(int start_y, int start_x, int target_y, int target_x)
	{
		return IsMoveShortTile(start_y, start_x) || IsTargetPos(start_y, start_x, target_y, target_x);
	}

	private bool IsMoveShortTile(int y, int x)
	{
		return P3GlobalBattleDatas._puzzlelogic.FindForShortPath(x, y);
	}
	
	/// <summary>
	/// Full-map test: IsMonsterForFindPath decides ordinary cells and the target is again always
	/// admitted.
	/// </summary>
	private bool IsCheckInFullMap(int start_y, int start_x, int target_y, int target_x)
	{
		return IsMoveable(start_y, start_x) || IsTargetPos(start_y , start_x, target_y, target_x);
	}
	
	private bool IsMoveable(int y, int x)
	{
		return P3GlobalBattleDatas._puzzlelogic.IsMonsterForFindPath(x, y);
	}
	
	private bool IsLockTile(int x, int y)
	{
		return P3GlobalBattleDatas._puzzlelogic.IsLockTile(x, y);
	}
	
	private bool IsTargetPos(int y, int x, int target_y, int target_x)
	{
		return (y == target_y && x == target_x) ? true : false;
	}
	
	public delegate bool FindFunction(int x, int y, int start_x, int start_y, int target_x, int target_y);
	private bool FindShortAround(int x, int y, int start_x, int start_y, int target_x, int target_y)
	{
		Function func = new Function(IsCheckInShortPath);
		return FindAroundFn(x, y, start_x, start_y, target_x, target_y, func);
	}
	
	private bool FindAround(int x, int y, int start_x, int start_y, int target_x, int target_y)
	{
		Function func = new Function(IsCheckInFullMap);
		return FindAroundFn(x, y, start_x, start_y, target_x, target_y, func);		
	}
	
	/// <summary>
	/// Callers pass the neighbour's y first and x second, matching the IsCheckIn methods' parameter
	/// order rather than the names declared here.
	/// </summary>
	public delegate bool Function(int start_x, int start_y, int target_x, int target_y);
	/// <summary>
	/// Closes one cell and opens each walkable neighbour not yet opened, with this cell as parent.
	/// A cell opened once, closed ones included, is never re-parented or re-costed, so the first
	/// route reaching a cell is the one traced back.
	/// </summary>
	private bool FindAroundFn(int x, int y, int start_x, int start_y, int target_x, int target_y, Function check_function)
	{	
		// Success is reported only when the cell being expanded is the target and IsLockTile is
		// true for it; otherwise the target is expanded like any other cell and the search goes
		// on.
		if(x == target_x && y == target_y)
		{
			if(IsCheckInLock(target_x, target_y) == true)
			{
				return true;
			}
		}
		
		// Out-of-range coordinates, such as the (-1, -1) NextPosition returns when nothing is
		// open, fall through to return false.
		if(x >= 0 && y >= 0 && x < map_size_x && y < map_size_y)
		{
			path_nodes[y,x].is_close = true;
			
			// Diagonals are considered only when Use8Path is set and true, and they are opened
			// before the four straight neighbours.
			if(P3GlobalDatas.Use8Path != null && P3GlobalDatas.Use8Path == true)
			{
				if(x+1 < map_size_x)
				{
					if(y-1 >= 0)
					{
						if(check_function(y-1, x+1, target_y, target_x) == true)
						{
							if(path_nodes[y-1,x+1].is_open == false)
							{
								path_nodes[y-1,x+1].InitNode(x,y,x+1,y-1,start_x,start_y,target_x,target_y);
								AddOpenNode(x+1,y-1);
							}	
						}
					}
					
					if(y+1 < map_size_y)
					{
						if(check_function(y+1, x+1, target_y, target_x) == true)
						{
							if(path_nodes[y+1,x+1].is_open== false)
							{
								path_nodes[y+1,x+1].InitNode(x,y,x+1,y+1,start_x,start_y,target_x,target_y);	
								AddOpenNode(x+1,y+1);
							}	
						}
					}
				}
				
				if(x-1 >= 0)
				{
					if(y-1 >= 0)
					{
						if(check_function(y-1,x-1, target_y, target_x) == true )
						{
							if(path_nodes[y-1,x-1].is_open == false)
							{
								path_nodes[y-1,x-1].InitNode(x,y,x-1,y-1,start_x,start_y,target_x,target_y);
								AddOpenNode(x-1,y-1);
							}
						}
					}
					
					if(y+1 < map_size_y)
					{
						if(check_function(y+1, x-1, target_y, target_x) == true)
						{
							if(path_nodes[y+1,x-1].is_open == false)
							{
								path_nodes[y+1,x-1].InitNode(x,y,x-1,y+1,start_x,start_y,target_x,target_y);
								AddOpenNode(x-1,y+1);
							}
						}
					}
				}
			}
			
			// Straight neighbours follow in the order up (y-1), right, down (y+1), left.
			if(y-1 >= 0)
			{
				if(check_function(y-1, x, target_y, target_x) == true)
				{
					if(path_nodes[y-1,x].is_open == false)
					{
						path_nodes[y-1,x].InitNode(x,y,x,y-1,start_x,start_y,target_x,target_y);
						AddOpenNode(x,y-1);
					}
				}	
			}
															
			if(x+1 < map_size_x)
			{
				if(check_function(y, x+1, target_y, target_x) == true)
				{
					if(path_nodes[y,x+1].is_open == false)
					{
						path_nodes[y,x+1].InitNode(x,y,x+1,y,start_x,start_y,target_x,target_y);	
						AddOpenNode(x+1,y);
					}	
				}	
			}
			
			if(y+1 < map_size_y)
			{
				if(check_function(y+1, x, target_y, target_x) == true)
				{
					if(path_nodes[y+1,x].is_open == false)
					{
						path_nodes[y+1,x].InitNode(x,y,x,y+1,start_x,start_y,target_x,target_y);	
						AddOpenNode(x,y+1);	
					}	
				}	
			}

			
			if(x-1 >= 0)
			{	
				if(check_function(y, x-1, target_y, target_x) == true)
				{
					if(path_nodes[y,x-1].is_open == false)
					{
						path_nodes[y,x-1].InitNode(x,y,x-1,y,start_x,start_y,target_x,target_y);
						AddOpenNode(x-1,y);			
					}	
				}			
			}
		}
		
		return false;
	}
	#endregion

	#region open and close list
	/// <summary>
	/// Per-cell direction flags; get_path_count returns how many are set, from 0 to 4.
	/// </summary>
	private class _Node
	{	
		public bool left;
		public bool up;
		public bool right;
		public bool down;
		
		public _Node()
		{
			
		}
		
		public int get_path_count()
		{
			int _count = 0;
			if(left == true)
				_count++;
			if(up == true)
				_count++;
			if(down == true)
				_count++;
			if(right == true)
				_count++;
			return _count;
		}
		
		//방문했던 길목인지 해당 길목 개방 여부
		public void reset_node()
		{
			left = false;
			up = false;
			right = false;
			down = false;
			
			DestroyNode();			
		}

		public void DestroyNode()
		{			
		}
	}

	/// <summary>
	/// Search state of one cell, held by value in path_nodes and reset before every search.
	/// </summary>
	public struct _PathNode
	{
		public int Gcost;
		public int Hcost;
		public int Fcost;
		public bool is_close;
		public bool is_open;
		
		public int parent_x;
		public int parent_y;
				
		/// <summary>
		/// Step base is 10, lowered to 3 where puzzlelogic's IsTrace is true, so such cells score
		/// lower and are expanded sooner.
		/// </summary>
		public void InitNodeForTrace(int parent_x, int parent_y, int x, int y, int start_x, int start_y, int target_x, int target_y)
		{
			int base_cost = 10;
			if(P3GlobalBattleDatas._puzzlelogic.IsTrace(x,y) == true)
			{
				base_cost = 3;
			}		
			InitNode(parent_x, parent_y, x, y, start_x, start_y, target_x, target_y, base_cost);
		}

		public void InitNode(int parent_x, int parent_y, int x, int y, int start_x, int start_y, int target_x, int target_y)
		{
			InitNodeForTrace(parent_x, parent_y, x, y, start_x, start_y, target_x, target_y);
		}

		public void InitNode(int parent_x, int parent_y, int x, int y, int start_x,  int start_y, int target_x, int target_y, int base_cost)
		{			
			this.parent_x = parent_x;
			this.parent_y = parent_y;
			
			// Bias truncates to 4 for base 10 and to 1 for base 3.
			int H_Cost_Bias = (int)(base_cost * 0.4f);
			// Parent-minus-child offsets sum to plus or minus 1 only for a straight step; a
			// diagonal gives -2, 0 or 2 and the start node (parent -1, -1) at least 2, so those
			// get the bias. With base 10, start (0,0), target (4,0): straight (1,0) has G 10, H
			// 30, F 40; diagonal (1,1) has G 20, H 44, F 64.
			if(Mathf.Abs(parent_x - x + parent_y - y) != 1)
			{
				// Gcost is the Manhattan distance from the start times the base, not the length of
				// the route actually taken.
				Gcost = (Mathf.Abs(start_x - x) + Mathf.Abs(start_y - y)) * base_cost;				
				Hcost = (Mathf.Abs(target_x - x) + Mathf.Abs(target_y - y)) * base_cost + H_Cost_Bias;
				Fcost = Gcost + Hcost;
			}
			else
			{
				Gcost = (Mathf.Abs(start_x - x) + Mathf.Abs(start_y - y)) * base_cost;
				Hcost = (Mathf.Abs(target_x - x) + Mathf.Abs(target_y - y)) * base_cost;
				Fcost = Gcost + Hcost;
			}	
			
			// Being marked open is what stops FindAroundFn from initialising this cell again.
			is_open = true;
		}
		
		public void ResetNode()
		{
			parent_x = -1;
			parent_y = -1;
			Gcost = 0;
			Hcost = 0;
			Fcost = 0;			
			is_open = false;			
			is_close = false;	
		}
	}
	
	private _Node[,] nodes = null;	
	
	/// <summary>
	/// Grid size used by path_nodes and every bounds check; cells are indexed [y, x].
	/// </summary>
	private static int map_size_x = 12;
	private static int map_size_y = 6;
	
	private _PathNode[,] path_nodes = new _PathNode[map_size_y, map_size_x];
	private Vector2[] min_node;
	#endregion

	#region Udpate
	/// <summary>
	/// Creates the stacks and the open list that every public path method relies on.
	/// </summary>
	private void Awake()
	{		
		this.move_stack = new Stack<Vector2>[(int)_stack_id.stack_max];
		for(int i=0; i<(int)_stack_id.stack_max; i++)
		{
			this.move_stack[i] = new Stack<Vector2>();
		}
		InitPathList();
	}
	
	private void Start()
	{
	
	}
	
	/// <summary>
	/// Full-map search into stack 0; returns 0 when a path is found and -1 when not.
	/// </summary>
	public int MovePath(int start_x, int start_y, int target_x, int target_y)
	{
		return FindPath(0, start_x, start_y, target_x, target_y);
	}
	
	public int MovePathID(int start_x, int start_y, int target_x, int target_y, int statck_id)
	{
		return FindPath(statck_id, start_x, start_y, target_x, target_y);
	}
	
	/// <summary>
	/// Same as MovePathID, but walkability comes from FindForShortPath.
	/// </summary>
	public int ShortMovePathID(int start_x, int start_y, int target_x, int target_y, int statck_id)
	{
		return FindPathShort(statck_id, start_x, start_y, target_x, target_y);
	}
	
	/// <summary>
	/// ToArray lists the stack from top (first step) to bottom (target). find_pos ends at the
	/// deepest entry puzzlelogic reports empty, and every entry above it is popped. Example:
	/// top-to-bottom A, B, C, D with B and C empty gives find_pos 2, popping A and B. With no empty
	/// entry, or only the top one, nothing is popped.
	/// </summary>
	public void MakeEffcientPath(int stack_id)
	{
		Vector2[] tmp_moves = move_stack[stack_id].ToArray();		
		
		int itr = 0;		
		int find_pos = 0;
		foreach(Vector2 move in tmp_moves)
		{
			if(P3GlobalBattleDatas._puzzlelogic.IsEmptyForFindPath((int)move.x, (int)move.y) == true)
			{
				find_pos = itr;
			}
			
			itr++;
		}
		
		for(int i=0; i<find_pos; i++)
		{
			move_stack[stack_id].Pop();			
		}
	}
	
	public int GetMoveStackSize(int stack_id)
	{
		return move_stack[stack_id].Count;		
	}
	
	/// <summary>
	/// Returns the sentinel (-1, -1) on an empty stack rather than throwing.
	/// </summary>
	public Vector2 PopMoveStack(int stack_id)
	{
		if(move_stack[stack_id].Count > 0)	
		{			
			return move_stack[stack_id].Pop();
		}
		else
		{			
			return new Vector2(-1,-1);
		}
	}
	
	/// <summary>
	/// Returns the entry just above the bottom, the cell before the target: top-to-bottom s1, s2, t
	/// gives s2. One entry returns that entry, none gives (-1, -1).
	/// </summary>
	public Vector2 LastPeekMoveStack(int stack_id)
	{
		int iCount = move_stack[stack_id].Count;
		Vector2[] list = move_stack[stack_id].ToArray();
		
		if(iCount > 1)
		{
			return list[list.Length -2];
		}
		else if(iCount > 0)
		{
			return list[0];
		}
		else
		{
			return new Vector2(-1,-1);
		}
	}
	
	public Vector2 PeekMoveStack(int stack_id)
	{
		if(move_stack[stack_id].Count > 0)	
		{
			return move_stack[stack_id].Peek();
		}
		else
		{
			return new Vector2(-1,-1);
		}
	}
	
	public void ClearStack(int stack_id)
	{
		if(move_stack[stack_id].Count > 0)
		{
			move_stack[stack_id].Clear();
		}
	}
	#endregion
	
	#region Private control
	/// <summary>
	/// Open list of _DataNode entries sorted by descending Fcost; entries are never removed during
	/// a search, and closed ones are skipped by NextPosition.
	/// </summary>
	private ArrayList list;
	private void InitPathList()
	{
		list = new ArrayList();
	}
	
	private void ResetPath()
	{
		list.Clear();
	}
	
	/// <summary>
	/// Copies the cell's Fcost as it is now, so InitNode must run before this call; the whole list
	/// is re-sorted on every add.
	/// </summary>
	private bool AddOpenNode(int x, int y)
	{
		_DataNode _data = new _DataNode();
		_data.pos = new Vector2(x,y);
		_data.Fcost = path_nodes[y,x].Fcost;
		
		list.Add(_data);
		
		list.Sort(new CompareClass());
		return true;
	}
	
	/// <summary>
	/// Keeps the last unclosed entry, which under the descending sort is the open cell with the
	/// lowest Fcost; returns (-1, -1) when all are closed. Entries with equal Fcost have no fixed
	/// order, since ArrayList.Sort is not stable.
	/// </summary>
	private Vector2 NextPosition()
	{
		Vector2 next;
		next.x = -1;
		next.y = -1;
		
		_DataNode _data = new _DataNode();		
		for(int i=0; i<list.Count; i++)
		{
			_data = (_DataNode)list[i];
			if(path_nodes[(int)_data.pos.y, (int)_data.pos.x].is_close == false)
			{				
				next = _data.pos;	
			}
		}

		return next;
	}
	
	private int FindPathShort(int pathFinderID, int start_x, int start_y, int target_x, int target_y)
	{			
		return _FindPath(pathFinderID, start_x, start_y, target_x, target_y, FindShortAround);
	}

	private int FindPath(int pathFinderID, int start_x, int start_y, int target_x, int target_y)
	{			
		return _FindPath(pathFinderID, start_x, start_y, target_x, target_y, FindAround);
	}
	
	private int _FindPath(int pathFinderID, int start_x, int start_y, int target_x, int target_y, FindFunction find_function)
	{			
		for(int j=0; j<map_size_y; j++)
		{
			for(int i=0; i<map_size_x; i++)
			{
				path_nodes[j,i].ResetNode();
			}
		}
		ResetPath();
				
		min_node = new Vector2[map_size_x * map_size_y * 2 + 1];
		for(int j=0; j<map_size_x * map_size_y * 2 + 1; j++)
		{
			min_node[j].x = -1;
			min_node[j].y = -1;
		}
		
		// Start gets parent (-1, -1) and is queued before the loop.
		path_nodes[start_y,start_x].InitNode(-1,-1, start_x, start_y, start_x, start_y, target_x, target_y);
		AddOpenNode(start_x,start_y);
		
		Vector2 next;
		next.x = start_x;
		next.y = start_y;
		
		bool find = false;
		while(find == false)
		{					
			next = NextPosition();			
			find = find_function((int)next.x, (int)next.y, start_x, start_y, target_x, target_y);

			// Ends the loop once nothing is left; a (-1, -1) from NextPosition is first passed to
			// find_function, which rejects it as out of bounds.
			if(find == false && (next.x == -1 || next.y == -1)) break;			
		}
		
		// Parents are followed from the target and each cell pushed, the start excluded, so the
		// top is the first step and the bottom the target. If the start itself is the accepted
		// target the stack ends empty; on failure it keeps its previous contents.
		if(find == true)
		{			
			move_stack[pathFinderID].Clear();
			
			int loop = 0;				
			Vector2 end;
			while(start_x != next.x || start_y != next.y)
			{	
				++loop;
				
				if(next.x == -1 || next.y == -1) break;
				
				move_stack[pathFinderID].Push(next);
				
				end.x = path_nodes[(int)next.y, (int)next.x].parent_x;
				end.y = path_nodes[(int)next.y, (int)next.x].parent_y;
				
				next = end;								
			}
		}
		else
		{			
			Debug.Log("No Way");
			return -1;
		}
		return 0;
	}
	#endregion Private control	
}

/// <summary>
/// Open-list entry: a cell and the Fcost it had when queued.
/// </summary>
public class _DataNode
{
	public Vector2 pos;
	public int Fcost;
	
	public _DataNode()
	{
	}
}

/// <summary>
/// Orders _DataNode entries by Fcost from highest to lowest, which NextPosition relies on when it
/// takes the last unclosed entry.
/// </summary>
public class CompareClass : IComparer
{
	public CompareClass()
	{
	}
	
	public int Compare(object x, object y)
	{
		_DataNode node_x = (_DataNode)x;
		_DataNode node_y = (_DataNode)y;
		
		if(node_x.Fcost > node_y.Fcost)
		{
			return -1;
		}
		else if(node_x.Fcost < node_y.Fcost)
		{
			return 1;
		}
		return 0;
	}
}
