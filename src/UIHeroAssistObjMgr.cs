/*
 * Shows an assist hero offered by another user: owner name, an animated model, element, name,
 * propensity, grade, two skill icons and HP/ATT/DEF. Init stores the assist and its character,
 * then UpdateContents cancels any pending load and hands the current model back to P3AniObjectMgr.
 * It then starts LoadHeroAniObj, which spawns the new model under goHeroPosition after half a
 * second. AniObjectToMgr also runs on disable, so a hidden panel never keeps its model.
 */
using System.Collections;
using UnityEngine;
using SmoothMoves;


public class UIHeroAssistObjMgr : MonoBehaviour
{
	public UILabel labelUserName;

	public GameObject goHeroPosition;
	public BoneAnimation baHero;
	public GameObject goLoadingSprite;

	public GameObject goHeroInfoModeRoot;
	public UISprite spritePropensity;
	public UISprite spriteElement;
	public UISprite spriteGrade;
	public UILabel labelHeroName;
	public UILabel labelHP;
	public UILabel labelATT;
	public UILabel labelDEF;

	public GameObject goHeroSkillRoot;
	public GameObject[] aGoSkillSlotPosition = new GameObject[ 3 ];
	public UISkillIconMgr[] aUISkillIconMgr = new UISkillIconMgr[ 3 ];

	
	private P3AssistHero _assist;
	private P3Character	_character;
	/// <summary>
	/// Character the current baHero was built for; it is handed back with the object, since
	/// _character may already name the next hero.
	/// </summary>
	private P3Character	_aniCharacter;



	private void Awake()
	{
	}


	private void Reset()
	{
	}



	private void OnDisable()
	{
		AniObjectToMgr();
	}


	public void AniObjectToMgr()
	{
		// The model is returned only while both managers exist. baHero is then cleared so the same
		// object cannot be returned twice.
		if( baHero != null && P3AniObjectMgr.Exists && AnimationManager.Exists )
		{
			P3AniObjectMgr.Instance.SetAniObject( _aniCharacter, baHero.gameObject );
			baHero = null;
		}

		if( goLoadingSprite.activeSelf == false )
			goLoadingSprite.SetActive( true );
	}



	public P3AssistHero GetAssist()
	{
		return _assist;
	}


	public void Init( P3AssistHero assist )
	{
		_assist		= assist;
		// A null assist leaves _character null, so UpdateContents returns early and the previous
		// display stays.
		_character	= ( assist == null ) ? null : assist.character;
		UpdateContents();
	}



	private IEnumerator LoadHeroAniObj()
	{
		yield return new WaitForSeconds( 0.5f );

		if( goLoadingSprite.activeSelf )
			goLoadingSprite.SetActive( false );

		GameObject go = Util.AddCharacterObject( _character, goHeroPosition.transform, true, null, true );
		_aniCharacter = _character;
		baHero = go.GetComponent< BoneAnimation >();

		// Two frame ends pass before idle_01 is played on the new model.
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		
		if( baHero != null )
		{
			baHero.Play( "idle_01" );
		}
	}


	private void UpdateContents()
	{
		if( _character == null )
			return;
		
		// Stopping coroutines first means a pending load cannot add a second model after this one.
		StopAllCoroutines();
		AniObjectToMgr();
		StartCoroutine( LoadHeroAniObj() );

		
		labelUserName.text = string.Format( Util.NSL( "{0}님의", string.Empty ), _assist.strUserName );


		if( goHeroInfoModeRoot.activeSelf == false )
			goHeroInfoModeRoot.SetActive( true );
		
		spriteElement.spriteName		= P3String.GetElementCrystalIconFileName( (eElement)Util.Decrypt( _character.tiCharacter.element_type ) );
		labelHeroName.text				= P3String.GetCharacterFullName2( _character );
		spritePropensity.spriteName		= P3String.GetHeroPropensityIconFileName( _character.tiCharacter.propensity_type, false );
		spriteGrade.spriteName			= P3String.GetJobGradeIconFileName( (int)_character.tiCharacter.grade );
		
		// Only skill slots 1 and 2 are filled. Each slot's icon prefab is created once and reused
		// on later updates.
		for( int i = 1; i <= 2; ++i )
		{
			if( aGoSkillSlotPosition[ i ] == null )
			{
				continue;
			}
			
			if( aUISkillIconMgr[ i ] == null )
			{
				aUISkillIconMgr[ i ] = Util.AddPrefabsObject( "UI/prefSkillIcon", aGoSkillSlotPosition[ i ].transform ).GetComponent< UISkillIconMgr >();
			}
			
			aUISkillIconMgr[ i ].Init( i, _character.aSkill[ i ], true, null, null );
		}
		
		// Stats come from the assist record itself, not from the character's table data.
		labelHP.text					= _assist.iHeroHP.ToString();
		labelATT.text					= _assist.iHeroATT.ToString();
		labelDEF.text					= _assist.iHeroDEF.ToString();
	}
}
