/*
 * Pools the pieces of puzzle board tiles and assembles them into one tile object per request.
 * Eleven queues, keyed by ePuzzleObjectType and created in Awake, hold idle pieces; a piece is
 * loaded from its path in _aPrefabFilePath when its queue is empty. GetTileObject takes a
 * BlockInterface root, attaches a direction arrow and then the extra pieces its tile type needs,
 * wiring each into BlockInterface fields. Element sprite pieces are picked by GetObjectType from
 * the current tower floor element. ReturnPuzzleObject parks a piece under the manager, inactive,
 * in its type's queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class P3PuzzleObjectMgr : MonoBehaviour
{
	private static P3PuzzleObjectMgr instance;

	/// <summary>
	/// GetPuzzleObject indexes this array by the enum's integer value, so entry order must match
	/// ePuzzleObjectType.
	/// </summary>
	private string[] _aPrefabFilePath = new string[]
	{
		"NewBlockPool/BlockInterface",              // 0 파동 
		"NewBlockPool/BlockSprite0102",              // 1 속성   
		"NewBlockPool/BlockSprite0304",              // 2 속성   
		"NewBlockPool/BlockSprite0506",              // 3 속성   
		"NewBlockPool/DirectionArrow",				 // 4 컨틀톨 
		"NewBlockPool/BreakBlock",					 // 5 파괴오브젝
		"NewBlockPool/ElementUnit",					 // 6 상자 이펙트
		"NewBlockPool/Obstrucions",					 // 7 막힘스퀘어
		"NewBlockPool/PuzzleAnimator",				 // 8 몬스터 , Object BossAnimator
		"NewBlockPool/ChestBoxItem",				 //9 상자템
		"NewBlockPool/Door",						 // Monster - Door
	};
	
	/// <summary>
	/// Only the eleven keys added in Awake exist; asking GetPuzzleObject or ReturnPuzzleObject for
	/// any other type throws KeyNotFoundException.
	/// </summary>
	private	Dictionary<ePuzzleObjectType,Queue<GameObject>> PuzzleBlockPool = new Dictionary<ePuzzleObjectType, Queue<GameObject>>();
	private	Queue<BlockInterface> _BlockInterfacePools = new Queue<BlockInterface>();
	
	
	public static P3PuzzleObjectMgr Instance
	{
		get
		{
			// Built lazily on first access and kept across scene loads; AddComponent runs Awake
			// immediately, so the queues are ready when the getter returns.
			if (instance == null) 
			{
				GameObject go = new GameObject();
				go.name = "_P3PuzzleObjectMgr";
				instance = go.AddComponent<P3PuzzleObjectMgr>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
	
	private P3PuzzleObjectMgr() {}
	static P3PuzzleObjectMgr() {}


	void Awake()
	{
		// Moves the parking spot away from the origin; returned pieces sit at its local zero.
		this.transform.localPosition = new Vector3(2048f,0f,0f);
		
		PuzzleBlockPool.Add(ePuzzleObjectType.BlockInterface, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.BlockSpriteType0102, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.BlockSpriteType0304, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.BlockSpriteType0506, new Queue<GameObject>());

		PuzzleBlockPool.Add(ePuzzleObjectType.DirectionArrow, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.BreakBlock, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.ElementUnit, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.Obstrucions, new Queue<GameObject>());

		PuzzleBlockPool.Add(ePuzzleObjectType.PuzzleAnimator, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.BlockItem, new Queue<GameObject>());
		PuzzleBlockPool.Add(ePuzzleObjectType.Door, new Queue<GameObject>());
	}
	
	// 게임이 시작하면서 몇층의 속성인지 알아온다.
	public ePuzzleObjectType GetObjectType()
	{
		// Any element not listed below falls back to the 0102 set; e.g. Wind gives 0304 and Light
		// gives 0506.
		ePuzzleObjectType	_ePzObjType = ePuzzleObjectType.BlockSpriteType0102;
		// Read on every call, so a change of floor element affects only pieces requested
		// afterwards.
		switch (P3GlobalDatas.currTowerFloorElementType)
		{
		case eElement.Fire		:
		case eElement.Water		: _ePzObjType = ePuzzleObjectType.BlockSpriteType0102; break;
		case eElement.Land		:
		case eElement.Wind		: _ePzObjType = ePuzzleObjectType.BlockSpriteType0304; break;
		case eElement.Dark		:
		case eElement.Light		: _ePzObjType = ePuzzleObjectType.BlockSpriteType0506; break;
		}
		return _ePzObjType;
	}

	// 속성을 알아온다음 클래스에서 요청하면 이거 호출
	public GameObject GetTileObject(eTileType Tiletype)
	{
		GameObject	_GoReturnObj = null;
		BlockInterface	_blockInter = null;
		
		// Every tile starts from a BlockInterface root; the pieces below are its children, so
		// moving or returning it carries them along.
		_GoReturnObj = GetPuzzleObject(ePuzzleObjectType.BlockInterface);
		_blockInter = _GoReturnObj.GetComponent<BlockInterface>();
		
		// 방향키는 넣고 시작
		GameObject	_goDirection = GetPuzzleObject(ePuzzleObjectType.DirectionArrow, _GoReturnObj.transform);
		DirectionArrowMgr	_arrowControl = _goDirection.GetComponent<DirectionArrowMgr>();
		// Only the first arrow gets a sprite, and its renderer starts disabled.
		ArrowMgr	_arrow = _arrowControl.arrows[0].GetComponent<ArrowMgr>();
		_arrowControl.myArrow = _arrow;
		
		// The sprite set is chosen again through GetObjectType for this and every later sprite
		// piece.
		GameObject	_objInterface = GetPuzzleObject(GetObjectType(), _arrowControl.arrows[0].transform);
		_arrow.smSprte = _objInterface.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
		_arrow.smSprte.renderer.enabled = false;
		_arrow.spriteBG = _objInterface;
		
		_blockInter.direction_arrow_mgr = _arrowControl;
		
		
		// Tile types without a case get only the root and the arrow.
		switch (Tiletype)
		{
		case eTileType.tileObj_break 	:
				GameObject	_goBreakBlockMgr = GetPuzzleObject(ePuzzleObjectType.BreakBlock, _GoReturnObj.transform);
				_blockInter.breakBlock = _goBreakBlockMgr.GetComponent<BreakBlockMgr>();
			
				// Two sprites of the same set are taken: one becomes footPrint, the other
				// spriteBG.
				GameObject	_goBackColor = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				GameObject	_goBackColorBG = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				_blockInter.footPrint = _goBackColor.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				_blockInter.spriteBG = _goBackColorBG.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				break;
		case eTileType.tileObj_ChestBox  :
				GameObject	_goElementUnitMgr = GetPuzzleObject(ePuzzleObjectType.ElementUnit, _GoReturnObj.transform);
				_blockInter.ElementRoot = _goElementUnitMgr.GetComponent<ElementEffectMgr>();
			
				GameObject	_goElement = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				GameObject	_goElementBG = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				_blockInter.footPrint = _goElement.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				_blockInter.spriteBG = _goElementBG.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;

				// Chest tiles add a BlockItem piece on top of what item tiles get.
				GameObject _goBlockItemMgr = GetPuzzleObject(ePuzzleObjectType.BlockItem,_GoReturnObj.transform);
			    _blockInter.BoxItem = _goBlockItemMgr.GetComponent<BlockItemMgr>();
				break;
		case eTileType.tileObj_Item  	 :
				GameObject	_goElementUnitMgr01 = GetPuzzleObject(ePuzzleObjectType.ElementUnit, _GoReturnObj.transform);
				_blockInter.ElementRoot = _goElementUnitMgr01.GetComponent<ElementEffectMgr>();
			
				GameObject	_goElement02 = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				GameObject	_goElementBG02 = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				_blockInter.footPrint = _goElement02.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				_blockInter.spriteBG = _goElementBG02.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				break;
		case eTileType.tileObj_Monster 	 :
				// Monster tiles use two PuzzleAnimator pieces: this one drives _BlockAnimator and
				// holds the sprites, the second drives _Animator.
				GameObject	_goMonsterAni = GetPuzzleObject(ePuzzleObjectType.PuzzleAnimator, _GoReturnObj.transform);
				_blockInter._BlockAnimator = _goMonsterAni.GetComponent<Animator>();
				
				// Built fresh on each call, not taken from a pool.
				GameObject goStandingMonster = new GameObject("StandingMonster");
				goStandingMonster.transform.parent = _goMonsterAni.transform;
				goStandingMonster.transform.localPosition = Vector3.zero;
				// Setting position after localPosition puts the object at the world origin
				// whatever its parent's position, overwriting the local zero above.
				goStandingMonster.transform.position = Vector3.zero;
				goStandingMonster.transform.localScale = Vector3.one;
				_blockInter.goStandingMonster = goStandingMonster;
			
				// These sprites are parented under the animator piece, not the root as in the
				// other tile types.
				GameObject	_goMonsterSprite = GetPuzzleObject(GetObjectType(), _goMonsterAni.transform);
				GameObject	_goMonsterSpriteBG = GetPuzzleObject(GetObjectType(), _goMonsterAni.transform);
				_blockInter.footPrint = _goMonsterSprite.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				_blockInter.spriteBG = _goMonsterSpriteBG.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;

				GameObject	_goBossSctip = GetPuzzleObject(ePuzzleObjectType.PuzzleAnimator, _GoReturnObj.transform);
				_blockInter._Animator = _goBossSctip.GetComponent<Animator>();
				break;
		case eTileType.tileObj_MonsterDoor 	 :
				GameObject	_goMonsterAni02 = GetPuzzleObject(ePuzzleObjectType.PuzzleAnimator, _GoReturnObj.transform);
				_blockInter._BlockAnimator = _goMonsterAni02.GetComponent<Animator>();

				// Door tiles follow the monster layout and add a Door piece whose BoneAnimation is
				// stored as boneani_door.
				GameObject	_goMonsterDoor = GetPuzzleObject(ePuzzleObjectType.Door, _GoReturnObj.transform);	
				SmoothMoves.BoneAnimation _boneAni = _goMonsterDoor.GetComponent<SmoothMoves.BoneAnimation>();
				_blockInter.boneani_door = _boneAni;

				GameObject goStandingMonster02 = new GameObject("StandingMonster");
				goStandingMonster02.transform.parent = _goMonsterAni02.transform;
				goStandingMonster02.transform.localPosition = Vector3.zero;
				goStandingMonster02.transform.position = Vector3.zero;
				goStandingMonster02.transform.localScale = Vector3.one;
				_blockInter.goStandingMonster = goStandingMonster02;
				
			
				GameObject	_goMonsterSprite02 = GetPuzzleObject(GetObjectType(), _goMonsterAni02.transform);
				GameObject	_goMonsterSpriteBG02 = GetPuzzleObject(GetObjectType(), _goMonsterAni02.transform);
				_blockInter.footPrint = _goMonsterSprite02.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;
				_blockInter.spriteBG = _goMonsterSpriteBG02.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;

				GameObject	_goBossSctip02 = GetPuzzleObject(ePuzzleObjectType.PuzzleAnimator, _GoReturnObj.transform);
				_blockInter._Animator = _goBossSctip02.GetComponent<Animator>();
				break;
		// Smallest layout: just the two sprites directly under the root.
		case eTileType.tinytileObj 		: 
				GameObject	_goMonsterSprite03 = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				GameObject	_goMonsterSpriteBG03 = GetPuzzleObject(GetObjectType(), _GoReturnObj.transform);
				_blockInter.footPrint = _goMonsterSprite03.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;;
				_blockInter.spriteBG =  _goMonsterSpriteBG03.GetComponent<SmoothMoves.Sprite>() as SmoothMoves.Sprite;;
				break;
		}
		
		return _GoReturnObj;
	}
	
	private GameObject GetPuzzleObject(ePuzzleObjectType PzObjType, Transform parent = null)
	{
		GameObject	_GoReturnObj = null;
		// Throws for a type missing from the dictionary.
		Queue<GameObject>	_queObj	= PuzzleBlockPool[PzObjType];
		
		if(_queObj.Count <= 0)
		{
			// An empty queue loads a fresh piece from this type's path, passing parent along.
			_GoReturnObj = Util.AddPrefabsObject(_aPrefabFilePath[(int)PzObjType], parent);
		}
		else
		{
			_GoReturnObj = _queObj.Dequeue();	
		}
		
		// With a parent the piece moves under it; without one it keeps its current parent, which
		// for a reused piece is this manager.
		if(parent != null)
		{
			_GoReturnObj.transform.parent = parent;
			_GoReturnObj.transform.localPosition = Vector3.zero;
			_GoReturnObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
			_GoReturnObj.transform.localScale = Vector3.one;
		}
		else
		{
			_GoReturnObj.transform.localPosition = Vector3.zero;
			_GoReturnObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
			_GoReturnObj.transform.localScale = Vector3.one;
		}
		
		// Pieces come back from ReturnPuzzleObject inactive, so each one is switched on here.
		_GoReturnObj.SetActive(true);
		return _GoReturnObj;
	}
	
	public void ReturnPuzzleObject(ePuzzleObjectType PzObjType, GameObject pzObj)
	{
		// Reparenting moves any children with the piece; only this one object is queued.
		pzObj.transform.parent = this.gameObject.transform;
		pzObj.transform.localPosition = Vector3.zero;
		pzObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
		pzObj.transform.localScale = Vector3.one;
		
		Queue<GameObject>	_queObj	= PuzzleBlockPool[PzObjType];
		_queObj.Enqueue(pzObj);
		// The given type decides which queue it joins, so a piece returned under another type is
		// later handed out as that type.
		pzObj.SetActive(false);
	}
}
