/*
 * Loads one battle background prefab from the battle bundle as a child of this object and tints it
 * during battle. The Create methods instantiate a prefab and cache its BoneAnimation and, for
 * giant stages, its Giant05 and Giant06 components. The color methods then tint the first of these
 * that exists, falling back to the PvP sprite and renderer fields when none do. CreateBackGround
 * destroys any instance it replaces, and OnDestroy destroys whatever is held.
 */
using UnityEngine;
using SmoothMoves;

public class BattleBackGrounds : MonoBehaviour {
	GameObject backGround;
	BoneAnimation smBg;

	// Pvp
	public SpriteRenderer srPvPBG;
	public SmoothMoves.Sprite smPvPFront;

	// giant
	Giant05BackGround Giant05 = null;
	Giant06BackGround Giant06 = null;
	
	/// <summary>
	/// Needs a Create method to have run first, since backGround is used without a null check.
	/// </summary>
	public void SetBgActive(bool enable)
	{
		backGround.SetActive(enable);
	}

	public void CreateBackGround(int element)
	{
		if(backGround)
		{
			Destroy(backGround);
			backGround = null;
		}
	
		// D02 pads the element to two digits, so element 3 loads the prefab d_03.
		string pfbName = string.Format("d_{0:D02}", element);
		backGround = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, pfbName, transform);

		backGround.transform.localPosition = new Vector3( 0f , 0f , -20f );
		backGround.transform.localScale = new Vector3( 1.5f , 1.5f , 1f );
		
		smBg = backGround.GetComponent<BoneAnimation>();
		smBg.updateColors = true;
	}
	
	public void CreateWaveBackGround()
	{
		string pfbName = string.Format("WaveBG");
		backGround = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, pfbName, transform);

		smBg = backGround.GetComponent<BoneAnimation>();
		smBg.updateColors = true;
	}

	public void CreateGiantBackGround()
	{
		string pfbName = string.Empty;

		// Event giant towers take the prefab name from the event boss manager, and every other
		// tower type takes it from the regular giant boss manager.
		if (P3GlobalDatas.currTowerType == eTowerType.EventGiant)
		{
			pfbName = P3GameMgr.Instance.eventgiantBossMgr.GetBackGroundName();
		}
		else
		{
			pfbName = P3GameMgr.Instance.gaintBossMgr.GetBackGroundName();
		}
	
		backGround = Util.AddPrefabsObject(P3BundleMgr.Instance.m_BattleBundle, pfbName, transform);
		
		Giant05 = backGround.GetComponent<Giant05BackGround>();
		Giant06 = backGround.GetComponent<Giant06BackGround>();

		// A giant prefab may lack a BoneAnimation, in which case smBg stays null and the color
		// methods fall through to the Giant05 or Giant06 component.
		smBg = backGround.GetComponent<BoneAnimation>();

		if(smBg)
		{
			smBg.transform.localPosition = new Vector3( 0f , -200f , 0f );
			smBg.transform.localScale = new Vector3( 1.5f , 1.5f , 1f );
			
			smBg.updateColors = true;
		}
	}

	/// <summary>
	/// Restores opaque white with the same priority as ChangeBackGroundColor: bone animation, then
	/// Giant05, then Giant06, then the PvP renderer and sprite.
	/// </summary>
	public void ResetBackGroundColor()
	{
		if(smBg != null)
		{
			smBg.SetMeshColor(new Color(1f, 1f, 1f, 1f));
		}
		else if( Giant05 != null )
		{
			Giant05.ResetColor();
		}
		else if( Giant06 != null )
		{
			Giant06.ResetColor();	
		}
		else
		{
			if(srPvPBG != null) srPvPBG.color = new Color(1f, 1f, 1f, 1f);
			if(smPvPFront != null) smPvPFront.SetColor(new Color(1f, 1f, 1f, 1f));
		}
	}

	// 최대 잔상 당시 background color change
	public void ChangeBackGroundColor()
	{
		// DamageBoosting is truncated to int and mapped so 0 gives 1 and 255 gives 0. For example,
		// 55 gives 200/255, about 0.78, and values above 255 go negative until clamped.
		float _color = ((float) (255 - (int) NewBattleManager.Instance.DamageBoosting) / (float) 255);
		
		_color = Mathf.Clamp(_color, 0.0f, 1.0f);

		float _color_rate = ((float) (255 - (int) NewBattleManager.Instance.DamageBoosting) / (float) 255);
		
		_color_rate = Mathf.Clamp(_color_rate, 0.0f, 1.0f);

        // Red stays at 1 while green and blue fall together, so higher boosting shifts the
        // background toward red.
        if (smBg != null)
        {
			smBg.SetMeshColor(new Color(1f, _color, _color_rate, 1f));
        }
		else if( Giant05 != null )
		{
			Giant05.SetColor(new Color(1f, _color, _color_rate, 1f));
		}
		else if( Giant06 != null )
		{
			Giant06.SetColor(new Color(1f, _color, _color_rate, 1f));
		}
		else
		{
			if(srPvPBG != null) srPvPBG.color = new Color(1f, _color, _color_rate, 1f);
			if(smPvPFront != null) smPvPFront.SetColor(new Color(1f, _color, _color_rate, 1f));
		}
	}
	
	public GameObject GetBackGround()
	{
		return backGround;
	}

	/// <summary>
	/// Destroys the spawned prefab along with this component so it does not outlive it.
	/// </summary>
	private void OnDestroy()
	{
		if( backGround != null )
		{
			Destroy( backGround );
			backGround = null;
		}
	}
}
