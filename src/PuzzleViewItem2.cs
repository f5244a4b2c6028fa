/*
 * Mutable record of public fields for one puzzle view item, with no methods.
 */
using UnityEngine;

public class PuzzleViewItem2
{
	public PuzzleViewItemState2 State;		
	public int  Count;						
	public GameObject ActionObject;
	
	public int Row;							//動いた距離 
	
	/// <summary>
	/// Each instance gets its own Parametas.
	/// </summary>
	public Parametas Param = new Parametas();
		
	public GameObject	 _targetObject;			//!< 対象オブジェクト
	public string		 _targetFunc;			//!< 対象オブジェクト上の関数名
}
