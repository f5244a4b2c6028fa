/*
 * Keeps a fixed row of floor tiles that scrolls sideways and recycles. Start spawns the tiles in a
 * line, and MoveLeft and MoveRight shift every tile by one step. After each shift, a tile that has
 * drifted past a threshold on the trailing side is moved to the leading end. FloorBlocks stays
 * ordered left to right, so its first and last entries are the end tiles handed out as monster
 * parents, and a recycled tile loses its monster.
 */
using UnityEngine;
using SmoothMoves;

public class FloorsManager : MonoBehaviour 
{
	/// <summary>
	/// Ordered left to right after every recycle, so index 0 is the leftmost tile.
	/// </summary>
	GameObject[] FloorBlocks = new GameObject[Define.FloorBlockCount];
	
	
	void Start () 
	{
		InitFloorBlocks();
	}
	
	
	void InitFloorBlocks()
	{
		FloorBlocks[0] = Util.AddPrefabsObject(Define.TempFloor, gameObject.transform);
		FloorBlocks[1] = Util.AddPrefabsObject(Define.TempFloor, gameObject.transform);
		FloorBlocks[2] = Util.AddPrefabsObject(Define.TempFloor, gameObject.transform);
		FloorBlocks[3] = Util.AddPrefabsObject(Define.TempFloor, gameObject.transform);
		for(int i=0; i<Define.FloorBlockCount; i++)
		{
			FloorBlocks[i].name = string.Format("Floor{0:D02}", i);
			FloorBlocks[i].transform.localScale = new Vector3(1, 1, 1);
			// Tiles start one width apart, with the first one width left of the origin: x = -512,
			// 0, 512, 1024.
			FloorBlocks[i].transform.localPosition = new Vector3(i * Define.FloorBlockWidth - Define.FloorBlockWidth, Define.UnitY, 1f);
		}
	}
	
	
	void Update()
	{

	}
	
	
	/// <summary>
	/// Removes the first BoneAnimation found on the tile or below it, which clears a monster that
	/// was parented to the tile before the tile reappears at the far end.
	/// </summary>
	void DestroyMonster(GameObject go)
	{
		BoneAnimation monster = go.GetComponentInChildren<BoneAnimation>();
		if(monster)
		{
			Object.DestroyObject(monster.gameObject);
		}
	}
	
	void floorBlockLineUpForMoveRight()
	{
		GameObject obj = FloorBlocks[0];
		// The threshold is -512/4×7 + (-72) = -968. Once the leftmost tile passes it, the array
		// rotates left and the tile is placed one width right of the previous rightmost tile.
		if(obj.transform.localPosition.x <= -Define.FloorBlockWidth / 4 * 7 + Define.MovingCameraDistance)
		{
			for(int i=1; i<Define.FloorBlockCount; i++)
			{
				FloorBlocks[i-1] = FloorBlocks[i];
			}
			FloorBlocks[Define.FloorBlockCount - 1] = obj;
			obj.transform.localPosition = new Vector3(FloorBlocks[Define.FloorBlockCount - 2].transform.localPosition.x + Define.FloorBlockWidth, obj.transform.localPosition.y, obj.transform.localPosition.z);
			DestroyMonster(obj);
		}
	}
	
	void floorBlockLineUpForMoveLeft()
	{
		GameObject obj = FloorBlocks[Define.FloorBlockCount - 1];
		// Mirror of the right case: the threshold is 896 + 72 = 968, and the rightmost tile moves
		// to index 0, one width left of the old leftmost.
		if(obj.transform.localPosition.x >= Define.FloorBlockWidth / 4 * 7 - Define.MovingCameraDistance)
		{
			for(int i = Define.FloorBlockCount - 2; i >= 0; i--)
			{
				FloorBlocks[i+1] = FloorBlocks[i];
			}
			FloorBlocks[0] = obj;
			obj.transform.localPosition = new Vector3(FloorBlocks[1].transform.localPosition.x - Define.FloorBlockWidth, obj.transform.localPosition.y, obj.transform.localPosition.z);
			DestroyMonster(obj);
		}		
	}
	
	/// <summary>
	/// Adds moveTick to every tile's x, so the scenery shifts right. It then recycles at most one
	/// tile per call.
	/// </summary>
	public void MoveLeft(float moveTick)
	{
		for(int i=0; i<Define.FloorBlockCount; i++)
		{
			float x = FloorBlocks[i].transform.localPosition.x;
			float y = FloorBlocks[i].transform.localPosition.y;
			float z = FloorBlocks[i].transform.localPosition.z;
			x += moveTick;
			FloorBlocks[i].transform.localPosition = new Vector3(x, y, z);								
		}
		floorBlockLineUpForMoveLeft();
	}
	public void MoveRight(float moveTick)
	{
		for(int i = 0; i < Define.FloorBlockCount; i++)
		{
			float x = FloorBlocks[i].transform.localPosition.x;
			float y = FloorBlocks[i].transform.localPosition.y;
			float z = FloorBlocks[i].transform.localPosition.z;
			x -= moveTick;
			FloorBlocks[i].transform.localPosition = new Vector3(x, y, z);
		}
		floorBlockLineUpForMoveRight();
	}
	
	/// <summary>
	/// MonstersManager parents new monsters to these end tiles, so a monster scrolls with its tile.
	/// </summary>
	public Transform GetLeftEndFloor()
	{
		return FloorBlocks[0].transform;
	}
	public Transform GetRightEndFloor()
	{
		return FloorBlocks[Define.FloorBlockCount - 1].transform;
	}
}
