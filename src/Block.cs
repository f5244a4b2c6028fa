/*
 * Decides, per kind of block, whether a tile can be opened and whether its item accepts clicks, by
 * reading the tilelayer, itemlayer and locklayer values of a shared BlockInterface. Init must bind
 * that interface before any check runs, or every check throws on a null Block.
 */
using UnityEngine;

public abstract class BlockCheckerClass {

	protected BlockInterface Block;

	public abstract bool IsOpenAbleTile();

	public abstract bool IsClickAbleItem();

	public abstract void OnClick();

	protected BlockCheckerClass()
	{
	}

	public void Init(BlockInterface _block )
	{
		this.Block = _block;
	}
}


public class Block : BlockCheckerClass {

	public Block()
	{
	}

	/// <summary>
	/// Closed when tilelayer is 0, but itemlayer 9 reopens it: tilelayer 0 with itemlayer 9 returns
	/// true.
	/// </summary>
	public override bool IsOpenAbleTile()
	{
		bool bOpen = true;
		
		if (Block.tilelayer == 0) bOpen = false;
		
		//몬스터..
		if (Block.itemlayer == 9) bOpen = true;
		
		return bOpen;
	}

	public override void OnClick(){
		
	}

	public override bool IsClickAbleItem()
	{
		return false;
	}

}

public class BlockItem : BlockCheckerClass {

	public BlockItem()
	{
	}
	
	public override bool IsOpenAbleTile()
	{
		bool bOpen = true;
		
		// Open exactly when itemlayer is non-zero; tilelayer does not change the outcome.
		if (Block.itemlayer == 0) bOpen = false;
		
		if (Block.itemlayer == 0 && Block.tilelayer == 0) {
			bOpen = false;
		}
		
		return bOpen;
	}

	/// <summary>
	/// True only when tilelayer is 0, locklayer is not 3 and itemlayer is 9; any one failing check
	/// returns false.
	/// </summary>
	public override bool IsClickAbleItem()
	{
		bool BClick = true;
		
		if (Block.tilelayer != 0) BClick = false;
		
		if (Block.locklayer == 3) BClick = false;
		
		if (Block.itemlayer != 9) BClick = false;
		
		return BClick;

	}

	public override void OnClick(){
	}

}

public class BlockMonster : BlockCheckerClass {

	public BlockMonster()
	{
	}
	
	public override bool IsOpenAbleTile()
	{
		bool bOpen = true;

		if (Block.itemlayer == 0) bOpen = false;
		
		if (Block.itemlayer == 0 && Block.tilelayer == 0) {
			bOpen = false;
		}
		
		// Also closed when locklayer is 3 unless tilelayer is 1, e.g. itemlayer 5, tilelayer 0,
		// locklayer 3 returns false.
		if (Block.tilelayer != 1 && Block.locklayer == 3) bOpen = false;
		
		return bOpen;
	}

	public override bool IsClickAbleItem()
	{
		return false;
	}

	public override void OnClick(){
	}

}

public class BlockCursedStone : BlockCheckerClass {


	public BlockCursedStone()
	{
	}

	/// <summary>
	/// Opens only when tilelayer is 0, regardless of the item and lock layers.
	/// </summary>
	public override bool IsOpenAbleTile()
	{
		bool bOpen = true;
		if (Block.tilelayer != 0) bOpen = false;
		
		return bOpen;
	}
	
	public override bool IsClickAbleItem()
	{
		return false;
	}
	
	public override void OnClick(){
	}

}

public class BlockBoom : BlockCheckerClass {


	public BlockBoom()
	{
	}
	
	/// <summary>
	/// Opens only when tilelayer is 0, regardless of the item and lock layers.
	/// </summary>
	public override bool IsOpenAbleTile()
	{
		bool bOpen = true;
		if (Block.tilelayer != 0) bOpen = false;
		
		return bOpen;
	}
	
	public override bool IsClickAbleItem()
	{
		return false;
	}
	
	public override void OnClick(){
	}
	
}
