/*
 * Drives one tile of a puzzle board. InitPuzzleBlock copies in the tile record and runs a fixed
 * chain of setup steps that show the tile's background, item, door, break block, element and
 * standing monster. Input methods (OnClick, OnAutoClick, OnPress, OnDrag) check global battle and
 * puzzle state, then report the chosen object to a stored receiver with SendMessage under a stored
 * method name. The tile's look is driven by tweens and by Invoke loops that share backup_position
 * as the tile's rest position: raise and lower, lock tint, green-light fade and idle animations.
 * ReturnPool gives child objects back to the pool manager when pooling is on; OnDestroy removes
 * them otherwise.
 */
using UnityEngine;
using System.Collections;

public class BlockInterface : MonoBehaviour {

	/// <summary>
	/// Receiver and method name for every SendMessage this tile sends. Only InitPuzzleBlock sets
	/// them, and the click, press and drag handlers dereference _targetObject, so InitPuzzleBlock
	/// must run before any input reaches the tile.
	/// </summary>
	GameObject _targetObject;
	string _targetFunc;
	
	/// <summary>
	/// Tile record given to InitPuzzleBlock. The tilelayer, itemlayer, locklayer, blockindex and
	/// elementtype properties read it, and their setters write into it.
	/// </summary>
	protected sTile TileInfo;
	public BlockItemMgr BoxItem;
	public SmoothMoves.BoneAnimation boneani_door;
	public BreakBlockMgr breakBlock;
	public SmoothMoves.Sprite spriteBG;
	public SmoothMoves.Sprite footPrint;
	public ElementEffectMgr ElementRoot;
	public NewBattleBase MobBattleBase;
	public GameObject goStandingMonster;
	public Animator _Animator;
	public Animator _BlockAnimator;

	public int movecount = 0;

	/// <summary>
	/// Filled by InitData with every BoneAnimation under this object, inactive ones included, so
	/// that SetBlockColor can tint all of them.
	/// </summary>
	SmoothMoves.BoneAnimation[] arrBoneAnis;

	/// <summary>
	/// Scale of the standing monster, saved before the monster is put under an animator, and
	/// written back when the monster tile is clicked.
	/// </summary>
	Vector3 backup_scale;
	/// <summary>
	/// Rest local position of the tile. UpBlock and DownBlock move it by 3000. ClearClickAni,
	/// _OnClickAni, StopBlockAni and OnClickProcess snap the tile back to it, so a cut-short punch
	/// tween or animator offset does not leave the tile out of place.
	/// </summary>
	Vector3 backup_position;

	public DirectionArrowMgr	direction_arrow_mgr;

	/// <summary>
	/// Raised flag. UpBlock and DownBlock flip it, and HighLightOn/HighLightOff skip raised
	/// neighbours.
	/// </summary>
	private bool IsUpBlock=false;
	public bool GetIsUpBlock
	{
		get
		{
			return IsUpBlock;
		}
		// Outside map edit mode the setter only logs an error and leaves the flag as it was;
		// InitUpBlockFlag below writes it with no such check.
		set
		{
			if (P3GlobalBattleDatas._puzzlelogic.IsMapEditMode)
			{
				IsUpBlock = value;
			}
			else
			{
				Debug.LogError("'BlockInterface.IsUpBlock' is inaccessible due to its protection level");
			}
		}
	}
	
	public bool InitUpBlockFlag
	{
		set
		{
			IsUpBlock = value;
		}
	}


	/// <summary>
	/// LockBlock and UnLockBlock set this. It chooses the red lock-tint ramp over the grey ramp in
	/// GreenLightOn/GreenLightOff.
	/// </summary>
	public bool IsLocked = false;

	public DirectionArrowMgr ArrowMgr
	{
		get{return direction_arrow_mgr;}
	}

	/// <summary>
	/// Puts the flags back to a fresh tile's values before ReturnPool hands this object back.
	/// IsGreenLightOn goes back to true to match the white tint a reused tile starts with.
	/// </summary>
	public void ResetData()
	{
		IsUpBlock	= false;
		IsLocked	= false;
		IsGreenLightOn		= true;
		movecount	= 0;
	}

	void Awake () 
	{
	}

	/// <summary>
	/// Guard for GreenLightOn/GreenLightOff, so a second call in the same direction does not
	/// restart the fade.
	/// </summary>
	public bool IsGreenLightOn = true;

	void InitData()
	{
		// The arrow manager is pushed one unit toward the camera in z, then put under the tile's
		// parent. Setting transform.parent keeps the world position, so the shift carries over.
		// blockindex comes from TileInfo, so TileInfo must be assigned before this runs.
		if(direction_arrow_mgr != null)
		{
			Vector3 vt = direction_arrow_mgr.gameObject.transform.localPosition;		
			vt.z -= 1;
			direction_arrow_mgr.gameObject.transform.localPosition = vt;
			direction_arrow_mgr.gameObject.transform.parent = transform.parent;
			direction_arrow_mgr.name = "Trans" + blockindex;
		}

		arrBoneAnis = GetComponentsInChildren<SmoothMoves.BoneAnimation>(true);
		// This becomes the first rest position; UpBlock and DownBlock update it later.
		backup_position = transform.localPosition;
		IsLocked = false;
	}		

	void Start()
	{
		if( boneani_door != null )
		{
			// The crack clip is set to play once. FindDoorLockObe then puts the door's lock-ball
			// bones back to their base textures.
			boneani_door["crack"].wrapMode = WrapMode.Once;
			FindDoorLockObe();
		}

	}

	/// <summary>
	/// Used when a tile is reused. Unlike InitMonsterAni it creates no animators, so _Animator,
	/// _BlockAnimator and goStandingMonster must already be set. The cast needs MobBattleBase to
	/// really be a BattleMonster.
	/// </summary>
	public void ReInitMonsterAni()
	{
		if(MobBattleBase != null)
		{
			//레퍼런스, 컬러, 리소스 리로딩때문에 다시 호출
			MobBattleBase.ReInitForPuzzle();

			backup_scale = goStandingMonster.transform.localScale;

			_Animator.enabled = true;
			_Animator.transform.localScale = Vector3.one;

			_BlockAnimator.enabled = true;

			BattleMonster monster = (BattleMonster)MobBattleBase;
			monster.ResizeForTile( MobBattleBase._Bone.transform, tileinfo.index );
			MobBattleBase.SetRenderer(true);

			InitMonsterAniBase();
		}
	}
	
	public void InitMonsterAni()
	{
		// The delays depend on the random draw r. For r = 4, the block animation starts after 1 +
		// 4 + 0.4 = 5.4 s and the breath animation after 2 + 0.4 = 2.4 s, so tiles with different
		// draws start at different times.
		int rand = Util.GetRandom(0,9);

		float block_ani_time = 1.0f + rand + 0.1f * rand;
		float breath_ani_time = ((float)rand/2f) + 0.1f * rand;
		
		if(MobBattleBase != null)
		{
			backup_scale = goStandingMonster.transform.localScale;

			// Without pooling, a new PuzzleAnimator prefab is created next to the monster. With
			// pooling, _Animator must already be assigned.
			if( P3GlobalDatas.bPuzzleObjectPool == false)
			{
				GameObject ani_obj = null;
				ani_obj = Util.AddPrefabsObject("Animations/PuzzleAnimator", goStandingMonster.transform.parent );
				_Animator = ani_obj.GetComponent<Animator>();
			}

			_Animator.enabled = true;
			_Animator.transform.localScale = Vector3.one;
			
			// The monster is put under the breath animator and its offset is zeroed, so the
			// animator's transform alone places it.
			goStandingMonster.transform.parent = _Animator.transform;
			goStandingMonster.transform.localPosition = Vector3.zero;

			if( P3GlobalDatas.bPuzzleObjectPool == false)
			{
				GameObject block_ani_obj = null;
				// The block animator sits under this tile. The result is _BlockAnimator >
				// (_Animator > monster, spriteBG, door, footPrint): the block animation moves the
				// whole tile, and the breath animation moves only the monster.
				block_ani_obj = Util.AddPrefabsObject("Animations/PuzzleAnimator", transform );
				_BlockAnimator = block_ani_obj.GetComponent<Animator>();
				
			}

			_BlockAnimator.name = string.Format( "MoveBlock{0}", this.name );

			if( boneani_door != null)
			{
				boneani_door.transform.parent = _BlockAnimator.transform;
				Vector3 pos = boneani_door.transform.localPosition;
				// The door is held at z = 2; StartBossTile, OpenDoorAni and ClearBossLockAni set
				// the same depth again.
				pos.z = 2.0f;
				boneani_door.transform.localPosition = pos;
			}

			//Animator파괴시에 사라지지 않도록 붙여놔.
			spriteBG.transform.parent = _BlockAnimator.transform;
			
			_Animator.transform.parent = _BlockAnimator.transform;
			
			_BlockAnimator.enabled = true;

			//Animator파괴시에 사라지지 않도록 붙여놔.
			if( footPrint != null)
			{
				footPrint.transform.parent = _BlockAnimator.transform;
			}
		}

		// These are scheduled even when no monster is present. The invoked methods check the item
		// layer themselves before they animate.
		Invoke("MonsterBlockAni", block_ani_time);
		Invoke("MonsterBreathAni", breath_ani_time);
	}

	
	
	public void InitMonsterAniBase()
	{
		if(MobBattleBase != null)
		{
			string ani_name = string.Empty;
			
			// Character-type animation objects use a battle idle clip; all others use the plain
			// idle clip.
			if(MobBattleBase.IsAniObjTypeChar())
			{
				ani_name = "battle_idle_01";
			}
			else
			{
				ani_name = "idle_01";
			}
			MobBattleBase._Bone.Play(ani_name);
		}
	}

	/// <summary>
	/// Does anything only when pooling is on. Pending tweens and invokes are cancelled first, so no
	/// scheduled callback touches objects after they are returned. UnLockBlock runs before the
	/// children are released because its tint needs spriteBG. Each returned reference is then set
	/// to null, the flags are reset, and the tile itself is returned last.
	/// </summary>
	public void ReturnPool()
	{
		if( P3GlobalDatas.bPuzzleObjectPool == true)
		{
			LeanTween.cancel(this.gameObject);

			CancelInvoke("MonsterBlockAni");
			CancelInvoke("MonsterBreathAni");
			CancelInvoke("StopBlockAni");
			CancelInvoke("StopBreathAni");

			UnLockBlock();

			if( BoxItem != null)
			{
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.BlockItem, BoxItem.gameObject);
				BoxItem = null;
			}
			if( boneani_door != null)
			{
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.Door, boneani_door.gameObject);
				boneani_door = null;
			}
			if( spriteBG != null)
			{
				// Colour and renderer are reset because DownBlock or a tint may have changed them,
				// and the next user of the pooled sprite expects it white and visible.
				spriteBG.SetColor( new Color( 1.0f, 1.0f, 1.0f, 1.0f));
				spriteBG.renderer.enabled = true;
				// Background and footprint sprites are returned under whatever type GetObjectType
				// reports, not a fixed pool type.
				ePuzzleObjectType type = P3PuzzleObjectMgr.Instance.GetObjectType();
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( type, spriteBG.gameObject);
				spriteBG = null;
			}
			if( footPrint != null)
			{
				footPrint.SetColor( new Color( 1.0f, 1.0f, 1.0f, 1.0f));
				footPrint.renderer.enabled = true;
				ePuzzleObjectType type = P3PuzzleObjectMgr.Instance.GetObjectType();
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( type, footPrint.gameObject);
				footPrint = null;
			}

			if( goStandingMonster != null)
			{
				// The standing monster is destroyed, not pooled.
				Destroy(goStandingMonster);
				goStandingMonster = null;
			}

			if( _Animator != null)
			{
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.PuzzleAnimator, _Animator.gameObject);
				_Animator = null;
			}
			if( _BlockAnimator != null)
			{
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.PuzzleAnimator, _BlockAnimator.gameObject);
				_BlockAnimator = null;
			}

			if( ElementRoot != null)
			{
				ElementRoot.HideChildParticle();
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.ElementUnit, ElementRoot.gameObject);
				ElementRoot = null;
			}
			if( direction_arrow_mgr != null)
			{
				// The arrow's own background sprite goes back to the pool on its own, and the
				// arrow lets go of it, before the arrow manager itself is returned.
				direction_arrow_mgr.ResetForPuzzlePool();
				ePuzzleObjectType type = P3PuzzleObjectMgr.Instance.GetObjectType();
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( type, direction_arrow_mgr.myArrow.spriteBG.gameObject);
				direction_arrow_mgr.myArrow.spriteBG.renderer.enabled = true;
				direction_arrow_mgr.myArrow.spriteBG = null;
				
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.DirectionArrow, direction_arrow_mgr.gameObject);
				direction_arrow_mgr = null;
			}
			if( breakBlock != null)
			{
				breakBlock.DestoryForPuzzlePool();
				P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.BreakBlock, breakBlock.gameObject);
				breakBlock = null;
			}
			ResetData();

			P3PuzzleObjectMgr.Instance.ReturnPuzzleObject( ePuzzleObjectType.BlockInterface, this.gameObject);
		}
	}

	/// <summary>
	/// Cleanup when pooling is not used. Destroy on a component reference removes that component;
	/// goStandingMonster and the arrow manager's GameObject are destroyed whole. ElementRoot and
	/// MobBattleBase are only cleared.
	/// </summary>
	void OnDestroy()
	{
		if( BoxItem != null)
		{
			Destroy( BoxItem );
			BoxItem = null;
		}
		if( boneani_door != null)
		{
			Destroy( boneani_door );
			boneani_door = null;
		}

		if( spriteBG != null)
		{
			Destroy( spriteBG );
			spriteBG = null;
		}
		if( footPrint != null)
		{
			Destroy( footPrint );
			footPrint = null;
		}
		if( goStandingMonster != null)
		{
			Destroy(goStandingMonster);
			goStandingMonster = null;
		}

		if( _Animator != null)
		{
			Destroy( _Animator );
			_Animator = null;
		}
		if( _BlockAnimator != null)
		{
			Destroy( _BlockAnimator );
			_BlockAnimator = null;
		}
		ElementRoot = null;
		MobBattleBase = null;
		if( direction_arrow_mgr != null)
		{
			Destroy( direction_arrow_mgr.gameObject );
			direction_arrow_mgr = null;
		}
	}
	
	/// <summary>
	/// Passes the arrow state on to the arrow manager when this tile has one.
	/// </summary>
	public void UpdateArrow(DirectionArrowMgr.Direction dir, bool is_val, BlockInterface parent_block)
	{
		if(direction_arrow_mgr != null)
		{
			direction_arrow_mgr.SetActiveArrow(dir, is_val, parent_block);
		}
	}
	
	/// <summary>
	/// Acts only when both global switches are on and the light is off. LeanTween.cancel on this
	/// object also stops any click punch or raise tween. A locked tile fades its red channel from
	/// 0.7 to 1 with green and blue held at 0.4; other tiles fade grey from 0.5 to 1, all over 0.2
	/// s.
	/// </summary>
	public void GreenLightOn()	// 잠금 블럭 풀림
	{
		if( P3GlobalDatas.IsGreenLight == false) return;
		if( P3GlobalDatas.Use8Path == false) return;
		if( IsGreenLightOn == true) return;

		LeanTween.cancel(this.gameObject);

		if( IsLocked)
		{
			LeanTween.value(this.gameObject, SetLockLightValue, .7f, 1.0f, 0.2f);
		}
		else
		{
			LeanTween.value(this.gameObject, SetGreenLightValue, .5f, 1.0f, 0.2f);
		}

		IsGreenLightOn = true;

	}

	/// <summary>
	/// Reverse of GreenLightOn, with the same guards and the same 0.2 s ramps running downward.
	/// </summary>
	public void GreenLightOff()	// 잠금
	{
		if( P3GlobalDatas.IsGreenLight == false) return;
		if( P3GlobalDatas.Use8Path == false) return;
		if( IsGreenLightOn == false ) return;

		LeanTween.cancel(this.gameObject);

		if( IsLocked)
		{
			LeanTween.value(this.gameObject, SetLockLightValue, 1.0f, .7f, 0.2f);
		}
		else
		{
			LeanTween.value(this.gameObject, SetGreenLightValue, 1.0f, 0.5f, 0.2f);
		}

		IsGreenLightOn = false;
	}

	void SetGreenLightValue(float value)
	{
		// The grey ramp: a value of 0.75 gives the colour (0.75, 0.75, 0.75, 1).
		Color color = new Color( value, value, value, 1.0f );
		SetGreenLight( color );
	}

	void SetLockLightValue(float value)
	{
		// The lock ramp ends at (0.7, 0.4, 0.4), near LockBlock's Color32(176,100,100), which is
		// about (0.69, 0.39, 0.39).
		Color color = new Color( value, 0.4f, 0.4f, 1.0f );
		SetGreenLight( color );
	}

	/// <summary>
	/// spriteBG must be set. The other parts are tinted only if present, and unlike ChangeColor
	/// this also tints the door.
	/// </summary>
	void SetGreenLight(Color color)
	{
		spriteBG.SetColor( color);
		
		if(BoxItem)	
			BoxItem.spriteBoxAni.SetColor( color );

		if(breakBlock)	
			breakBlock.now_bone.SetMeshColor( color );
		
		if(goStandingMonster && MobBattleBase._Bone)	// 배틀매니져에서 만들어 준 몬스터!
			MobBattleBase._Bone.SetMeshColor( color );

		if(ElementRoot)
			ElementRoot.SetCurrentElementColor( color );

		if (boneani_door) 
			boneani_door.SetMeshColor( color );

	}
	void upBlockComplete()
	{
	}

	public void UpBlock()
	{
		UpBlock( 0.0f );
	}

	/// <summary>
	/// Does nothing when already raised. ClearClickAni first snaps the tile to its rest position,
	/// so the target is rest + 3000 on y. backup_position takes the target at once, before the 0.2
	/// s ease-out-back tween, optionally delayed, has finished. Raising a tile makes its parts
	/// render.
	/// </summary>
	public void UpBlock(float delayTime)
	{
		if(IsUpBlock == false)
		{
			ClearClickAni();

			Vector3 pos = gameObject.transform.localPosition;
			pos.y += 3000;

			System.Collections.Hashtable ht = new System.Collections.Hashtable();
			ht.Add( "onComplete", "upBlockComplete");
			ht.Add( "onCompleteTarget", gameObject);
			ht.Add( "delay", delayTime);
			ht.Add("ease", LeanTweenType.easeOutBack);

			LeanTween.moveLocal(this.gameObject, pos, 0.2f, ht);
			Vector3 pos2 = new Vector3(gameObject.transform.localPosition.x,
				                           gameObject.transform.localPosition.y + 3000,
				                           gameObject.transform.localPosition.z);
			backup_position = pos2;
			IsUpBlock = true;

			SetRenderer(true);
		}
	}

	void SetRenderer(bool is_val)
	{
		if(spriteBG)		spriteBG.renderer.enabled	= is_val;
		if(MobBattleBase)	MobBattleBase.SetRenderer(is_val);
		if(footPrint)		footPrint.renderer.enabled	= is_val;
		if(_BlockAnimator)	_BlockAnimator.enabled		= is_val;
		if(_Animator)		_Animator.enabled			= is_val;
		if(boneani_door)	boneani_door.renderer.enabled= is_val;

		if(BoxItem)			BoxItem.SetRenderer(is_val);
		if(breakBlock)		breakBlock.SetRenderer(is_val);
		if(ElementRoot)		ElementRoot.SetRenderer(is_val);
	}

	/// <summary>
	/// Lowers the tile at once, with no tween, then stores that position as the new rest position
	/// and hides the tile's renderers and animators.
	/// </summary>
	public void DownBlock()
	{
		if (IsUpBlock)
		{
			ClearClickAni();
			gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,
				                                                 gameObject.transform.localPosition.y - 3000,
				                                                 gameObject.transform.localPosition.z);
			backup_position = gameObject.transform.localPosition;
			IsUpBlock = false;
			
			SetRenderer(false);
		}		
	}
	
	/// <summary>
	/// Turning off the BoxCollider stops the tile from receiving clicks. GetComponent must find a
	/// BoxCollider here.
	/// </summary>
	public void LockBlock()
	{
		BoxCollider box = gameObject.GetComponent<BoxCollider>();
		box.enabled = false;
		ChangeColor(new Color32(176, 100, 100, 255));
		IsLocked = true;
	}
	
	/// <summary>
	/// Reverses LockBlock: the collider is back on and the tint is white. ReturnPool calls this
	/// before releasing parts.
	/// </summary>
	public void UnLockBlock()
	{
		BoxCollider box = gameObject.GetComponent<BoxCollider>();
		box.enabled = true;
		ChangeColor(Color.white);
		IsLocked = false;
	}
	
	/// <summary>
	/// The Color32 channels are divided by 255 when cast, so 176 becomes about 0.69. spriteBG must
	/// be set; the door is not tinted here.
	/// </summary>
	public void ChangeColor(Color32 color)
	{
		spriteBG.SetColor( (Color)color);
		
		if(BoxItem)	
			BoxItem.spriteBoxAni.SetColor((Color)color);

		if(breakBlock)	
			breakBlock.now_bone.SetMeshColor((Color)color);
		
		if(goStandingMonster && MobBattleBase._Bone)
			MobBattleBase._Bone.SetMeshColor( (Color)color );

		if(ElementRoot)
			ElementRoot.SetCurrentElementColor( (Color)color);
	}
	
	void SetBreakBlockElement(int block_type)	// 브레이크블럭 - 필드이펙트?
	{
		// The break block sets its look from the floor element and the given type, and returns a
		// connect value that the arrow manager uses for the same floor element.
		int connect_block = breakBlock.SetBreakBlockElement(P3GlobalDatas.currTowerFloorElementType, block_type);
		
		if(direction_arrow_mgr)
		{
			direction_arrow_mgr.ChangeBreakBlock(P3GlobalDatas.currTowerFloorElementType, block_type, connect_block);
		}
	}
	
	/// <summary>
	/// Restores the door textures, then swaps bones 7 to 14 to the lock-ball image for
	/// eElement._None. SetBossDoorLockBall later swaps some of them again for the floor's element.
	/// </summary>
	void FindDoorLockObe()
	{
		string bossLock = MapUtil.GetBossLockObeName( eElement._None );
		// overwrite pooling renewal
		boneani_door.RestoreTextures();
		boneani_door.SwapBoneTexture("Bone 7",  "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 8",  "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 9",  "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 10", "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 11", "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 12", "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 13", "door", "ball3", "door", bossLock );
		boneani_door.SwapBoneTexture("Bone 14", "door", "ball3", "door", bossLock );
	}
	
	void UpdatePuzzleColor(float fValue)
	{
	}
	
	/// <summary>
	/// boneani_door must be set. It is enabled, placed at z = 2 and plays the crack clip.
	/// </summary>
	public void StartBossTile()
	{
		boneani_door.enabled = true;
		Vector3 pos = boneani_door.transform.localPosition;
		pos.z = 2.0f;
		boneani_door.transform.localPosition = pos;

		boneani_door.Play("crack", PlayMode.StopAll);
	}

	/// <summary>
	/// Chooses by the sprite name of the item layer. The chest name shows the box with an icon
	/// picked by tile index. "boss" shows the idle door only when the lock layer is 3. "door" plays
	/// crack and "breakblock" shows the break block. "dark" and "normal" do nothing. Any other
	/// non-empty name shows a treasure box, and an empty name shows nothing.
	/// </summary>
	public void OpenItemTile()
	{
		string	itemName = MapUtil.GetItemLayerSpriteName(TileInfo.ItemLayer_2);
		if(itemName.Length > 0)
		{
			if(itemName == "_CHESTBOX")
			{

				BoxItem.gameObject.SetActive(true);
				string iconname = P3String.GetBoxIconSpriteName(tileinfo.index);
				BoxItem.spriteBoxAni.SetTextureName(iconname);
			}
			else if(itemName == "dark" || itemName == "normal")
			{
			}
			else if(itemName == "boss") 	// locklayer == 3
			{
				if( locklayer == 3)
				{
					boneani_door.gameObject.SetActive(true);
					boneani_door.Play("normal", PlayMode.StopAll );
				}
				else
				{
				}
			}
			else if(itemName == "door")
			{
				boneani_door.gameObject.SetActive(true);
				boneani_door.Play("crack", PlayMode.StopAll );
			}
			else if(itemName == "breakblock")
			{
				breakBlock.gameObject.SetActive(true);
			}
			else // default treasure box
			{
				int itemIndex = TileInfo.index;

				BoxItem.gameObject.SetActive(true);

				eMaterialType mtType = Util.GetMaterialTypeByItemIndex( itemIndex );
				// The box texture name is the material sprite name with "a" added.
				string boxname= string.Format("{0}a", Util.GetMaterialTypeBySpriteName(mtType ) );
				BoxItem.spriteBoxAni.SetTextureName(boxname);
			}
		}
		else
		{
		}
	}

	public void HideMonsterTile()
	{
	}

	/// <summary>
	/// Only now is used: it is the number of door lock balls shown in the floor's element.
	/// </summary>
	public void SetMoveCount ( int now, int total )
	{
		SetBossDoorLockBall( now );
	}

	/// <summary>
	/// When the tile has no box, door or break block, the only thing done is hiding the background
	/// for "dark". Otherwise "dark" and "breakblock" both show the break block with connect mask 0.
	/// </summary>
	void InitItemTile()
	{
		string itemName = MapUtil.GetItemLayerSpriteName(TileInfo.ItemLayer_2);
		if(BoxItem == null && boneani_door == null && breakBlock == null && boneani_door == null)
		{
			if(itemName == "dark")
			{
				spriteBG.gameObject.SetActive(false);
			}
			
			return;
		}
		
		if(itemName.Length > 0)
		{
			if(itemName == "normal")
			{
			}
			else if(itemName == "boss")
			{
				if( locklayer == 3)
				{
					boneani_door.gameObject.SetActive(true);
					boneani_door.Play("normal", PlayMode.StopAll);
				}
				else
				{
				}
			}
			else if(itemName == "door")
			{
				boneani_door.gameObject.SetActive(true);
				boneani_door.Play("crack", PlayMode.StopAll);
			}
			else if(itemName == "breakblock" || itemName == "dark")
			{
				breakBlock.gameObject.SetActive( true );
				int connect_mask = 0;
				SetBreakBlockElement(connect_mask);
			}
		}
	}


	/// <summary>
	/// Length of the door's open clip, or 0 when the tile has no door.
	/// </summary>
	public float GetDoorAniTime()
	{
		float time = 0;
		if(boneani_door != null)
		{
			time = boneani_door["open"].length;
		}
		
		return time;
	}

	/// <summary>
	/// Length of the crack clip, or 0 when the tile has no door.
	/// </summary>
	public float GetBossLockAniTime()
	{
		float time = 0;
		if(boneani_door != null)
		{
			time = boneani_door["crack"].length;
		}
		
		return time;
		
	}
	/// <summary>
	/// Applies only to tiles whose tile layer is NONE. An element is handled first; then monster or
	/// key monster, UP, and finally any other item.
	/// </summary>
	void InitHideStartPosTile()
	{
		if((int)TileInfo.TileLayer_1 == (int)BlockState.NONE)
		{
			if(TileInfo.block_element != 0)
			{
				Debug.Log(blockindex + "/ tile element is " + TileInfo.block_element);
				VisibleElementTile();
			}
			else if(TileInfo.ItemLayer_2 == BlockState.MONSTER || TileInfo.ItemLayer_2 == BlockState.KEYMONSTER)
			{
				BlockInterface block = this;
				
				// With lock layer 3 the tile shows the boss door instead of a monster, and all
				// total-monster-count lock balls are shown.
				if( locklayer == 3 )
				{
					OpenItemTile();

					int count = P3GlobalBattleDatas._puzzlelogic.GetTotalMonsterCount();
					SetMoveCount(count, count);
				}
				else
				{
					// The battle manager builds the monster for this tile; block is passed by ref,
					// and the later StartBossTile call goes through that variable.
					NewBattleBase monster = NewBattleManager.Instance.CreateMonsterForTile( ref block );
					
					MobBattleBase = monster;
					InitMonsterAni();
					
					if(TileInfo.ItemLayer_2 == BlockState.KEYMONSTER)
					{
						block.StartBossTile();
						
						// A key monster also cracks the door and, one second later, asks the
						// puzzle controller for the boss effect.
						Invoke("AddBossEffect", 1.0f);
					}
					else
					{
						HideMonsterTile();
					}
				}
			}
			else if(TileInfo.ItemLayer_2 == BlockState.UP)
			{
				BlockInterface block = this;
				// Writes 6 into the item layer through the property before OpenItemTile reads it.
				block.itemlayer = 6;
				block.OpenItemTile();
			}
			else if( TileInfo.ItemLayer_2 != BlockState.NONE)
			{
				OpenItemTile();
			}
		}
	}

	void AddBossEffect()
	{
		P3GlobalBattleDatas._puzzleController.AddBossEffect();
	}

	void InitLockTile()
	{
	}
	
	/// <summary>
	/// Resets every bone animation found by InitData, and the box sprite, to white.
	/// </summary>
	public void InitTileColor()
	{
		SetBlockColor(new Color(1.0f, 1.0f, 1.0f, 1.0f));
	}

	public void ElementTileRenderOff()
	{
		if(ElementRoot != null)
		{
			ElementRoot.SetRenderer(false);
		}
	}

	/// <summary>
	/// Does nothing without ElementRoot. While the tutorial's create-item index is 1 or 2, the
	/// element is forced to 3, with Init's flag false for 1 and true for 2. Otherwise the flag is
	/// false when the puzzle controller already has this element and true when it does not.
	/// </summary>
	public void VisibleElementTile()
	{
		if(ElementRoot != null)
		{
			ElementRoot.gameObject.SetActive(true);
			
			int createItemIndex = PuzzleTutorialMgr.Instance.GetCreateItemIndex();
			
			if( createItemIndex > 0 )
			{
				if(createItemIndex == 1)
				{
					TileInfo.block_element = 3;
					TileInfo.element_item_type = 3;
					ElementRoot.Init(false, TileInfo.block_element);
				}
				else if(createItemIndex == 2)
				{
					TileInfo.block_element = 3;
					TileInfo.element_item_type = 3;
					ElementRoot.Init(true, TileInfo.block_element);
				}
			}
			else
			{
				if( P3GlobalBattleDatas._puzzleController.IsHaveElement( TileInfo.block_element ) )
				{
					
					if(PuzzleTutorialMgr.Instance.IsPuzzleTutorial())
					{
						//튜터리얼 첫번째 단계(랜덤 맵 생성)와 동일한 조건이면 물 생성되지 않게 (remove에 의한 타일 element가 정해진후, 튜터리얼용 아이템 셋팅됨
						if(P3GlobalDatas.currTowerFloor == 1 && TileInfo.block_element == 2)
						{
							// In the tutorial on floor 1, element 2 is rewritten to 4 before Init.
							TileInfo.block_element = 4; // LightKind.eLightBright
						}
					}

					ElementRoot.Init(false, TileInfo.block_element);
				}
				else
				{
					ElementRoot.Init(true, TileInfo.block_element);
				}
			}
		}
	}

	void InitGroundBack()
	{
	}

	/// <summary>
	/// Random.Range with int bounds leaves out the upper bound, so the background variant is 1 to
	/// 7, giving a name like block_&lt;colour&gt;_3.
	/// </summary>
	void InitTile()
	{
		string strColor = MapUtil.GetBackColorName( P3GlobalDatas.currTowerFloorElementType );
		int rand=UnityEngine.Random.Range(1,8);

		if( P3GlobalDatas.bPuzzleObjectPool == true)
		{
			spriteBG.SetTextureName("block_" + strColor + "_" + string.Format("{0}", rand));
			// The z depth grows with the row. blockindex / 12 is integer division, so index 25
			// gives (2 + 1) * 3 = 9. Pooled tiles also get y = -41, and a zero-scale footprint
			// that OnClickProcess later scales to 1.
			spriteBG.transform.localPosition = new Vector3( spriteBG.transform.localPosition.x, -41.0f, ((blockindex /12 ) +1)*3 );
			spriteBG.transform.localScale = Vector3.one;
			footPrint.transform.localPosition = Vector3.zero;
			footPrint.transform.localScale = Vector3.zero;
			footPrint.SetTextureName("FootPrint");
		}
		else
		{
			SmoothMoves.TextureAtlas atlas = P3GlobalBattleDatas._puzzlelogic.GetTileObject();
			spriteBG.SetAtlas( atlas );
			spriteBG.SetTextureName("block_" + strColor + "_" + string.Format("{0}", rand));
			spriteBG.transform.localPosition = new Vector3( spriteBG.transform.localPosition.x, spriteBG.transform.localPosition.y, ((blockindex /12 ) +1)*3 );

			// Without pooling the footprint is looked up as a child named FootPrint; if there is
			// none, footPrint stays as it was.
			Transform footObj = gameObject.transform.FindChild("FootPrint");
			if(footObj)
			{
				footPrint = footObj.gameObject.GetComponent<SmoothMoves.Sprite>();
				footPrint.SetAtlas( atlas );
				footPrint.SetTextureName("FootPrint");
			}
		}
	}
	
	/// <summary>
	/// Order matters. TileInfo is set first because blockindex and the layer properties read it.
	/// InitData collects the bone animations that InitTileColor tints, and it must also run before
	/// any monster setup in InitHideStartPosTile moves children.
	/// </summary>
	public void InitPuzzleBlock(GameObject targetObject, string targetFunc, ref sTile tile)
	{
		_targetObject = targetObject;
		_targetFunc = targetFunc;
		
		TileInfo = tile;

		InitData();
		InitItemTile();
		InitLockTile();
		InitTile();
		InitTileColor();
		InitChestBox();
		InitHideStartPosTile();

		InitGroundBack();

		PlayAni("normal");
	}

	void InitChestBox()
	{
		if(BoxItem != null )
		{
			BoxItem.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
	}
	
	/// <summary>
	/// Hides the box item.
	/// </summary>
	void ClickedItemlayer()
	{
		BoxItem.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Acts only on open or hidden tiles that are not tree, dark or locked, and when the puzzle
	/// logic reports a movable path. A monster, key monster or UP tile stops its idle loops and
	/// snaps the animators and tile back to rest. Then, unless the navigator is open (UP ignores
	/// this), the last path step's object is sent first. With no path (index below 0) it returns
	/// before sending this tile. Other tiles show a grey footprint instead. Finally the delayed
	/// punch plays and this tile is sent.
	/// </summary>
	void OnClickProcess()
	{
		//마지막 박스는 클릭 반응이 전혀없다 경로탐색에서 잠김에의해 못옴.해서 뿌꼈어~~ item에 박스가 있으면 could move해방됬고만. ^^
		if ((tileinfo.TileLayer_1 == BlockState.NONE || IsTile())
			&& tileinfo.ItemLayer_2 != BlockState.TREE
			&& tileinfo.ItemLayer_2 != BlockState.DARK
			&& tileinfo.LockLayer_3 != BlockState.LOCK) // lock level = 3 항상 열림.
		{
			if( P3GlobalBattleDatas._puzzlelogic.IsMoveAblePath( blockindex ) )
			{
				if(tileinfo.ItemLayer_2 == BlockState.MONSTER || tileinfo.ItemLayer_2 == BlockState.KEYMONSTER || tileinfo.ItemLayer_2 == BlockState.UP)
				{							
					if(MobBattleBase != null)
					{
						CancelInvoke("MonsterBlockAni");
						CancelInvoke("MonsterBreathAni");
						_BlockAnimator.Play("BlockEmpty01");
						_Animator.enabled = false;
						_BlockAnimator.enabled = false;
						_BlockAnimator.transform.localPosition = Vector3.zero;
						gameObject.transform.localPosition = backup_position;
						goStandingMonster.transform.localScale = backup_scale;
					}

					if (!P3GlobalDatas.bDungeonNaviOpen || tileinfo.ItemLayer_2 == BlockState.UP ) // up은 배틀
					{	
						int path_index = P3GlobalBattleDatas._puzzlelogic.GetLastPath( blockindex );
						if(path_index >= 0)
						{
							GameObject target = _targetObject.GetComponent<PuzzleController>()._puzzlelogic.GetIndexObj( path_index );
							_targetObject.SendMessage(_targetFunc, target, SendMessageOptions.DontRequireReceiver);
						}
						else
						{
							return;
						}
					}
				}
				else
				{
					footPrint.renderer.enabled = true;
					footPrint.SetColor( new Color( .5f, .5f, .5f, 1.0f) );
					footPrint.transform.localScale = new Vector3( 1f, 1f, 1f );
				}

				OnClickAni();
				_targetObject.SendMessage(_targetFunc, gameObject, SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				TimeTextMgr.eMessageType msg_type = TimeTextMgr.eMessageType.eCannotMove;
				P3GlobalBattleDatas._puzzlelogic.system_text_mgr.AddSystemMessage(msg_type, string.Empty, 0);						
			}
		}
		else if(tileinfo.ItemLayer_2 == BlockState.TREE)
		{
			breakBlock.PlayClickAni();
		}
	}

	/// <summary>
	/// Only for open tiles; tree tiles do nothing. For monster, key monster and UP tiles the
	/// shortest-path object from the controller is sent first, and nothing is sent when it is null.
	/// Then this tile is sent.
	/// </summary>
	void OnClickProcessForRandomMap()
	{
		if (tileinfo.TileLayer_1 == BlockState.NONE)
		{
			if(tileinfo.ItemLayer_2 == BlockState.TREE)
			{
				
			}		
			else if( tileinfo.ItemLayer_2 != BlockState.DARK )
			{
				if(tileinfo.ItemLayer_2 == BlockState.MONSTER || tileinfo.ItemLayer_2 == BlockState.KEYMONSTER || tileinfo.ItemLayer_2 == BlockState.UP)
				{
					GameObject result = _targetObject.GetComponent<PuzzleController>().GetShortPath( this.gameObject);
					
					if (result != null)
					{
						_targetObject.SendMessage(_targetFunc, result, SendMessageOptions.DontRequireReceiver);
					}
					else
					{
						return;
					}
				}

				_targetObject.SendMessage(_targetFunc, gameObject, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// Returns false while the battle manager refuses clicks, the controller's click lock is set or
	/// the puzzle is paused. When the auto manager ignores auto it returns true at once. Otherwise,
	/// with auto puzzle on, the click is used to press the auto button and is itself rejected.
	/// </summary>
	bool IsClickAble()
	{
		if(!NewBattleManager.Instance.IsClickAbleState())
		{
			return false;
		}

		if( P3GlobalBattleDatas._puzzleController.clicklock)
		{
			return false;
		}

		//PuzzlePause가 true인 상태하에서 auto적용이 이전 퍼즐에서 동작되는 이슈로 체크추가. P3forefornt클래스에서 운용중
		if( P3GlobalBattleDatas._puzzlelogic.IsPause)
		{
			return false;
		}


		if( P3GlobalBattleDatas._puzzlelogic.puzzle_auto_mgr.IsIgnoreAuto == true)
		{
			return true;
		}

		if( SystemSettingMgr.bAutoPuzzle == true)
		{
			PanelUIBattleTopMgr battle_top_mgr = P3GlobalBattleDatas._puzzlelogic.goPanel_UI_Battle_Top.GetComponent<PanelUIBattleTopMgr>();
			if(battle_top_mgr != null)
			{
				battle_top_mgr.ClickPuzzleAutoButton();
			}
			return false;
		}
		return true;
	}

	void OnClick()
	{
		// Clicks are dropped while the pointer is over something, while the battle manager refuses
		// clicks, during the pre-battle chase, or while a drag or camera move is in progress.
		if(_targetObject.GetComponent<PuzzleController>().MouseOver == true )
		{
			return;
		}

		if(NewBattleManager.Instance.IsDontClickAbleState())
		{
			return;
		}
		if(NewBattleManager.Instance.IsBattleStart)	// 연출 (배틀 직전 몬스터 추격액션)
		{
			return;
		}
		if(_targetObject.GetComponent<PuzzleController>().DragStart || P3GlobalBattleDatas._puzzlelogic.puzzle_panel.IsMoveCamera())
		{
			Debug.Log("Stopped Click!!@!!@!@");
			return;
		}

		//auto가 켜져있으면 모드에 따라 Auto 및 수동
		if(IsClickAble() == false) return;

		// Tree tiles only play the touch sound; other tiles start the punch on the navigator's
		// tile.
		if(tileinfo.ItemLayer_2 == BlockState.TREE)
		{		
			OnClickSound();		
		}
		else
		{
			OnStartClickAni();
		}

		if (P3GlobalDatas.bDungeonNaviOpen == true)
		{
			if(tileinfo.ItemLayer_2 == BlockState.TREE)
			{
				OnClickProcess();
			}
			else
			{
				//연속되지 않는 부분을 클릭했다면 네비게이터 일단 정지
				if(!P3GlobalBattleDatas._puzzlelogic.IsLastMove())
				{
					P3GlobalBattleDatas._puzzlelogic.PuzzleMoveStop();
					P3GlobalBattleDatas._puzzleController.MoveWalkEndAddAction();
					return;
				}



				// The "cannot move" message is shown, but the code still goes on to PuzzleAutoTest
				// unless the battle lock or a teleport wait blocks it.
				if(P3GlobalBattleDatas._puzzlelogic.IsMoveAblePath(blockindex) == false)
				{
					TimeTextMgr.eMessageType msg_type = TimeTextMgr.eMessageType.eCannotMove;
					P3GlobalBattleDatas._puzzlelogic.system_text_mgr.AddSystemMessage(msg_type, string.Empty, 0);
				}


				if(!P3GlobalBattleDatas._puzzlelogic.BattleLock)
				{
					if(!P3GlobalBattleDatas._puzzlelogic.is_teleport_wait)
					{
						P3GlobalBattleDatas._puzzlelogic.PuzzleAutoTest(blockindex);
					}
				}
			}
		}
		else
		{
			// Without the navigator, the click is processed only when the drag-end flag is not
			// set.
			if( _targetObject.GetComponent<PuzzleController>().DragEnd != true)
			{
				OnClickProcess();
			}
		}
	}

	//사실 auto강제 클릭이기도 한데, 잘못 될 경우 파급효과를 고려해서 추가.
	void OnAutoClick()
	{
		// Same battle guards as OnClick, but with no pointer, drag, click-lock or auto checks.
		// With the navigator open it goes straight to PuzzleAutoTest unless a teleport wait is
		// pending.
		if(NewBattleManager.Instance.IsDontClickAbleState())
		{
			return;
		}
		if(NewBattleManager.Instance.IsBattleStart)	// 연출 (배틀 직전 몬스터 추격액션)
		{
			return;
		}

		if(tileinfo.ItemLayer_2 == BlockState.TREE)
		{		
			OnClickSound();		
		}
		else
		{
			OnStartClickAni();
		}

		if (P3GlobalDatas.bDungeonNaviOpen == true)
		{
			if(!P3GlobalBattleDatas._puzzlelogic.is_teleport_wait)
			{
				P3GlobalBattleDatas._puzzlelogic.PuzzleAutoTest(blockindex);
			}
		}
	}

	/// <summary>
	/// The punch plays on the tile at the navigator's position, not on this tile, by sending
	/// StartClickAni to it. The navigator's own punch plays only when that tile is this one.
	/// </summary>
	void OnStartClickAni()
	{
		int move_start_pos = P3GlobalBattleDatas._puzzlelogic.naviPos;
		BlockInterface block = P3GlobalBattleDatas._puzzlelogic.GetBlock(move_start_pos);
		block.SendMessage("StartClickAni", SendMessageOptions.DontRequireReceiver);

		if(blockindex == move_start_pos)
		{
			P3GlobalBattleDatas._puzzlelogic.NaviPunchAni(0.0f);
		}
	}

	void StartClickAni()
	{
		// Plays the punch at once, with no sound.
		_OnClickAni(0.0f);
	}

	void OnClickAni()
	{
		// Plays the punch after 0.3 s, with the touch sound.
		_OnClickAni(0.3f);
	}

	/// <summary>
	/// Cancelling tweens here also stops a green-light fade or a raise still in progress.
	/// </summary>
	public void ClearClickAni()
	{
		LeanTween.cancel(this.gameObject);
		transform.localPosition = backup_position;
	}

	/// <summary>
	/// Every punch starts from the rest position, so punches that overlap do not drift. The tween
	/// is a punch ease toward local y = -20 over 5 s.
	/// </summary>
	void _OnClickAni(float delay)
	{
		if(delay > 0.0f)
		{
			OnClickSound();
		}

		LeanTween.cancel(this.gameObject);
		transform.localPosition = backup_position;
		LeanTween.moveLocalY(this.gameObject, -20.0f, 5.0f).setEase(LeanTweenType.punch).setDelay(delay);
	}

	/// <summary>
	/// Monster tiles go back to the monster's idle clip, stopping every other clip.
	/// </summary>
	void UndoMobAni()
	{
		if(tileinfo.ItemLayer_2 == BlockState.MONSTER || tileinfo.ItemLayer_2 == BlockState.KEYMONSTER)
		{
			if(MobBattleBase != null)
			{
				string ani_name = MobBattleBase.GetAniName(AniType.eIdle);
				MobBattleBase._Bone.Play(ani_name, PlayMode.StopAll );
			}

		}
	}

	void OnClickSound()
	{
		P3SoundPlayer.Instance.PlaySound(eP3SoundType.Touch02);
	}

	/// <summary>
	/// With the same guards as a click, the drag scrolls the camera only after OnPress has started
	/// a drag and no battle is running.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		if(NewBattleManager.Instance.IsDontClickAbleState())
		{
			return;
		}
		if(NewBattleManager.Instance.IsBattleStart)	// 연출 (배틀 직전 몬스터 추격액션)
		{
			return;
		}

		if( IsClickAble() == false) return;

		if(_targetObject.GetComponent<PuzzleController>().DragStart && !NewBattleManager.Instance.IsBattle)
		{
			NewBattleManager.Instance.LogState();
			OnDragMoveCamera(delta);
			_targetObject.GetComponent<PuzzleController>().OnPuzzleDraging();
		}
	}

	void OnDragMoveCamera(Vector2 delta)
	{
		Debug.Log("OnDragMoveCamera");
		P3GlobalBattleDatas._puzzlelogic.puzzle_panel.CameraScroll(delta);
	}

	public void SetBlockColor(Color color)
	{
		if(arrBoneAnis != null)
		{
			foreach(SmoothMoves.BoneAnimation bn in arrBoneAnis)
			{
				if(bn)
				{
					bn.SetMeshColor(color);
				}
			} 
		}
		
		if(BoxItem)	BoxItem.spriteBoxAni.SetColor(color);
	}
	
	/// <summary>
	/// With no previous value (-1) the new value is accepted. Otherwise it is accepted when it
	/// equals the previous one or differs by 1 or 12, and -1 is returned when it does not. For last
	/// = 13, the values 12, 14, 1, 25 and 13 pass, and 26 returns -1.
	/// </summary>
	int CheckCross(int last_num, int now_num)
	{
		int ret = -1;
		if(last_num == -1)
		{
			ret = now_num;
		}
		else
		{
			if( now_num == last_num - 1
				|| now_num == last_num + 1
				|| now_num == last_num + 12
				|| now_num == last_num - 12
				|| now_num == last_num
				)
			{
				ret = now_num;
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Release ends the drag. Press, when the puzzle view is not running, marks a drag as started
	/// and restarts the 2 s timer for OnMouseOver.
	/// </summary>
	void OnPress(bool val)
	{
		if(!NewBattleManager.Instance.IsClickAbleState())
		{
			return;
		}
		if(!val)
		{
			if(_targetObject != null)
			{
				OnDragEnd();
			}
		}
		else
		{
			if(!_targetObject.GetComponent<PuzzleController>()._puzzleview.IsRunning())
			{
				_targetObject.GetComponent<PuzzleController>().DragEnd = false;
				_targetObject.GetComponent<PuzzleController>().DragStart = true;
				
				MouseOverCheck();
			}
		}
	}
	
	void MouseOverCheck()
	{
		CancelInvoke("OnMouseOver");
		float mouseover_wait = 2.0f;
		Invoke("OnMouseOver", mouseover_wait);
	}
	
	void OnMouseOver()
	{
	}
	
	void OnMouseOut()
	{
	}
	
	/// <summary>
	/// The controller handles the drag end first. If it then reports the pointer as over, arrow
	/// highlights are cleared and OnMouseOut is scheduled 0.3 s later, replacing any pending call.
	/// </summary>
	public void OnDragEnd()
	{
		_targetObject.GetComponent<PuzzleController>().OnDragEnd();
		
		if( _targetObject.GetComponent<PuzzleController>().MouseOver == true )
		{
			HighLightOff();
			
			CancelInvoke("OnMouseOut");
			float wait_time = 0.3f;
			Invoke("OnMouseOut", wait_time);
		}
	}
	
	/// <summary>
	/// Returns how many arrows were highlighted. Only arrows whose parent index is set, and whose
	/// parent block exists and is not raised, are counted.
	/// </summary>
	int HighLightOn()
	{
		int ret = 0;
		foreach(GameObject obj in direction_arrow_mgr.arrows)
		{
			if(obj != null)
			{
				ArrowMgr st = obj.GetComponent<ArrowMgr>();
				if(st.parent_index != -1)
				{
					BlockInterface block = P3GlobalBattleDatas._puzzlelogic.GetBlock( st.parent_index );
					if(block != null && block.IsUpBlock == false)
					{
						st.HighLightOn();
						ret++;
					}
				}
			}
		}
		
		return ret;
	}
	
	/// <summary>
	/// Turns off highlights on every arrow whose parent block exists and is not raised.
	/// </summary>
	void HighLightOff()
	{
		foreach(GameObject obj in direction_arrow_mgr.arrows)
		{
			if(obj != null)
			{
				ArrowMgr st = obj.GetComponent<ArrowMgr>();
				BlockInterface block = P3GlobalBattleDatas._puzzlelogic.GetBlock( st.parent_index );
				if(block != null && block.IsUpBlock == false)
				{
					st.HighLightOff();
				}
			}
		}
	}
	
	/// <summary>
	/// The puzzle switches to battle and this tile's monster becomes the leader before the battle
	/// monsters are created. A key monster then gets the boss music; other monsters get the battle
	/// loop.
	/// </summary>
	public void StartBattle()
	{
		BlockInterface block = this;
		P3GlobalBattleDatas._puzzlelogic.GoToBattle();

		NewBattleManager.Instance.SetMonsterLeader(MobBattleBase);
		NewBattleManager.Instance.CreateMonster( ref block );	//랜덤 몬스터인 경우

		if( block.itemlayer == (int)BlockState.KEYMONSTER)
		{
			NewBattleManager.Instance.PlayBattleBgm();
		}
		else
		{
			NewBattleManager.Instance.PlayBattleLoop();	
		}
	}
	
	/// <summary>
	/// True for hidden, open or shadow tile layers.
	/// </summary>
	public bool IsNewOpenTile()
	{
		if(tilelayer == (int)BlockState.HIDE || tilelayer == (int)BlockState.NONE || tilelayer == (int)BlockState.SHADOW)
		{
			return true;
		}
		
		return false;
	}

	public void OpenDoorAni()
	{
		Vector3 pos = boneani_door.transform.localPosition;
		pos.z = 2.0f;
		boneani_door.transform.localPosition = pos;
		boneani_door.Play("open", PlayMode.StopAll);
	}

	public void ClearBossLockAni()
	{
		Vector3 pos = boneani_door.transform.localPosition;
		pos.z = 2.0f;
		boneani_door.transform.localPosition = pos;
		boneani_door.Play("crack", PlayMode.StopAll);
	}
	
	/// <summary>
	/// Item layer values 4 and 5 count as monster tiles.
	/// </summary>
	public bool IsMonster() // 몬스터 타일인가.//bosstile 포함
	{	
		if(itemlayer == 5 || itemlayer == 4)
		{
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Hidden or shadow tiles that are not locked.
	/// </summary>
	public bool IsAutoOpenAbleTile()// 자동으로 열리는 타일인가.
	{
		if(tilelayer == (int)BlockState.HIDE 
		   || tilelayer == (int)BlockState.SHADOW)
		{
			if(locklayer != (int)BlockState.LOCK)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Only open, unlocked tiles.
	/// </summary>
	public bool IsNaviMoveAble()
	{
		if(tilelayer == (int)BlockState.NONE && locklayer != (int)BlockState.LOCK)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Only tiles that are not open and not locked.
	/// </summary>
	public bool IsLockAble()
	{	
		if(tilelayer == (int)BlockState.NONE)
		{
			return false;
		}

		if(locklayer != (int)BlockState.LOCK)
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// FindDoorLockObe first resets bones 7 to 14 to the eElement._None image. The first count
	/// bones then get the floor element's image: count = 3 changes bones 7, 8 and 9 and leaves 10
	/// to 14 as they are. Counts above 8 change nothing more.
	/// </summary>
	public void SetBossDoorLockBall(int count)
	{
		string bossLock = MapUtil.GetBossLockObeName( P3GlobalDatas.currTowerFloorElementType );
		
		FindDoorLockObe(); // overwrite texture load
		
		for(int i = 1 ; i <= count ; i++)
		{
			switch(i)
			{
			case 1:
				boneani_door.SwapBoneTexture("Bone 7",  "door", "ball3", "door", bossLock );
				break;
			case 2:
				boneani_door.SwapBoneTexture("Bone 8",  "door", "ball3", "door", bossLock );
				break;
			case 3:	
				boneani_door.SwapBoneTexture("Bone 9",  "door", "ball3", "door", bossLock );
				break;
			case 4:
				boneani_door.SwapBoneTexture("Bone 10", "door", "ball3", "door", bossLock );
				break;
			case 5:
				boneani_door.SwapBoneTexture("Bone 11", "door", "ball3", "door", bossLock );
				break;
			case 6:
				boneani_door.SwapBoneTexture("Bone 12", "door", "ball3", "door", bossLock );
				break;
			case 7:
				boneani_door.SwapBoneTexture("Bone 13", "door", "ball3", "door", bossLock );
				break;
			case 8:
				boneani_door.SwapBoneTexture("Bone 14", "door", "ball3", "door", bossLock );
				break;
				
			default:
				break;
			}
		}
	}
	
	void InitAnimation()
	{
	}
	
	void PlayClickAni()
	{
		// The tile layer is set to open before the clip name is passed to PlayAni.
		tilelayer = (int)BlockState.NONE;
		PlayAni("click");
	}
	
	void PlayAni(string name)
	{
	}
	
	//property
	public int tilelayer
	{
		// The layer properties convert between int and BlockState and write straight into
		// TileInfo.
		get { return (int)TileInfo.TileLayer_1; }
		set { TileInfo.TileLayer_1 = (BlockState)value; }
	}
	
	public sTile tileinfo
	{
		// Returns the TileInfo record the tile was set up with.
		get { return TileInfo; }
	}
	
	public int itemlayer
	{
		get{ return (int)TileInfo.ItemLayer_2; }
		set{ TileInfo.ItemLayer_2 = (BlockState)value; }
	}
	
	public int locklayer
	{
		get { return (int)TileInfo.LockLayer_3; }
		set { TileInfo.LockLayer_3 = (BlockState)value; }
	}
	
	public int blockindex
	{
		// Board index taken from the tile's pos. InitTile counts 12 per row and CheckCross steps
		// by 12.
		get{ return (int)TileInfo.pos; }
	}

	public int elementtype
	{
		get{ return (int)TileInfo.block_element; }
		set { TileInfo.block_element = value; }
	}
	
	public bool IsOpenTile()
	{
		// Open means a tile layer of NONE.
		if(tilelayer == (int)BlockState.NONE)
		{
			return true;
		}
		return false;
	}
	
	public bool IsTile()
	{
		// Hidden or block-hidden tile layers.
		if(tilelayer == (int)BlockState.HIDE || tilelayer == (int)BlockState.BLOCKHIDE)
		{
			return true;
		}
		return false;
	}
	
	public bool IsAroundLock()
	{
		// The item-layer test is left to MapUtil.IsIconItemState.
		if( MapUtil.IsIconItemState((BlockState)itemlayer) )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Part of a loop: BlockMove01 plays, StopBlockAni runs after 10 s plus a tenth of a random
	/// draw (a draw of 3 gives 10.3 s), snaps the tile to rest and calls this again. The loop ends
	/// on CancelInvoke, or when the item layer is no longer a monster, in which case the block
	/// animator is switched off.
	/// </summary>
	public void MonsterBlockAni()
	{
		if(itemlayer == (int)BlockState.MONSTER || itemlayer == (int)BlockState.KEYMONSTER)
		{
			_BlockAnimator.Play("BlockMove01");
			float ran = 10.0f + 0.1f * Util.GetRandom(0, 9);
			Invoke("StopBlockAni", ran);
		}
		else
		{
			_BlockAnimator.enabled = false; // 최적화
		}
	}

	/// <summary>
	/// Breath loop: BlockPunch01 plays, then StopBreathAni runs after 5 s plus a tenth of a random
	/// draw and calls this again. It stops when the item layer changes or the monster is cleared.
	/// </summary>
	public void MonsterBreathAni()
	{
		if(itemlayer == (int)BlockState.MONSTER || itemlayer == (int)BlockState.KEYMONSTER)
		{
			if(MobBattleBase != null)
			{
				_Animator.Play("BlockPunch01");
				float ran = 5.0f + 0.1f * Util.GetRandom(0, 9);
				Invoke("StopBreathAni", ran);
			}
		}
	}
	
	public void StopBreathAni()
	{
		_Animator.Play("BlockEmpty01");
		MonsterBreathAni();
	}
	
	public void StopBlockAni()
	{
		// Playing the empty clip ends the move, and the tile is put back at its rest position
		// before the next round.
		_BlockAnimator.Play("BlockEmpty01");
		
		//현 퍼즐이 열린 순간의 오브젝트 위치를 백업에서 찾아 넣는다.
		//블럭미동을 한 경우에는 이전위치로 돌아감....
		transform.localPosition = backup_position;
		MonsterBlockAni();
	}

	/// <summary>
	/// Shows or hides the element object, if there is one.
	/// </summary>
	public void SetAcviteElementRoot(bool value)
	{
		if(ElementRoot != null)
		{
			ElementRoot.gameObject.SetActive(value);
		}
	}
	
}
