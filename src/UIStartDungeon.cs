/*
 * Plays the dungeon entry banner. Init fills the floor name, floor number and element icon from
 * global dungeon data. StartAction_First_Step sets full alpha and zero x scale, then tweens to
 * full size. Its completion calls StartAction_Second_Step, which waits two seconds, shrinks x back
 * to zero and calls Off. Off hides the object and notifies the puzzle logic. Start must run before
 * StartAction because curPanel is assigned there.
 */
using UnityEngine;

public class UIStartDungeon : MonoBehaviour {

	public	UILabel		FloorName;
	public	UILabel		FloorNumber;
	public	UISprite	AreaLevel;
	public	UISprite	ElementIcon;

	private	UIPanel		curPanel;

	//함수안 일정 파라미터 시간 만큼 딜레이 후 옵젝에.... 
	GameObject	_targetObjectWhenPlayEnd;
	string		_targetFuncWhenPlayEnd;

	// Use this for initialization
	void Start () {
		AreaLevel.enabled	= false;

		curPanel	= gameObject.GetComponent<UIPanel>( );
	}

	// dungeonElement : 속성
	public void	Init(int dungeonElement, GameObject targetObjectWhenPlayEnd=null, string targetFuncWhenPlayEnd=null)
	{
		_targetObjectWhenPlayEnd	= targetObjectWhenPlayEnd;
		_targetFuncWhenPlayEnd		= targetFuncWhenPlayEnd;


		// Week towers take both texts from the current dungeon. Other towers take the chapter name
		// from the area type and leave the floor number unchanged when there is no current
		// dungeon.
		if ( P3GlobalDatas.currTowerType == eTowerType.Week )
		{
			FloorName.text	= P3GlobalDatas.currTIDungeon.NSL_chapter_name();
			FloorNumber.text= P3GlobalDatas.currTIDungeon.NSL_scenario_name();
		}
		else
		{
			FloorName.text		= P3String.GetChapterNameString( P3GlobalDatas.currTowerAreaType );

            if (P3GlobalDatas.currTIDungeon != null)
            {
                FloorNumber.text = P3GlobalDatas.currTIDungeon.NSL_scenario_name();
            }
		}

		// The element arrives as an int and is cast to eElement for the icon name lookup.
		ElementIcon.spriteName	= P3String.GetElementCrystalIconFileName((eElement)dungeonElement);
	}


	public void		StartAction()
	{
		StartAction_First_Step();
	}

	void	UpdateAlpha(float falpha)
	{
		curPanel.alpha	= falpha;
	}


	//시작 이펙트 액션
	void	StartAction_First_Step()
	{
		curPanel.alpha	= 1.0f;

		// Starting at zero x scale with y at one makes the easeOutBack tween read as a horizontal
		// unfold that slightly overshoots before settling.
		gameObject.transform.localScale	= new Vector3(0.0f, 1.0f, 1.0f);

		iTween.ScaleTo(gameObject, 
			iTween.Hash("scale", new Vector3(1.0f,1.0f,1f), "time", 0.5f, "easeType", iTween.EaseType.easeOutBack,"islocal",true, "oncomplete","StartAction_Second_Step", "oncompletetarget",gameObject));
	}
	//잠시홀드..
	void	StartAction_Second_Step()
	{
		iTween.ScaleTo(gameObject, 
			iTween.Hash("delay", 2.0f, "scale", new Vector3(0.0f,1.0f,1f), "time", 0.5f, "easeType", iTween.EaseType.easeInBack,"islocal",true, "oncomplete","Off", "oncompletetarget",gameObject));
	}
	//서서히 보이기..
	void	StartAction_Third_Step()
	{
		iTween.ScaleTo(gameObject, 
			iTween.Hash("delay", 2.0f, "scale", new Vector3(1.3f,1.3f,1f), "time", 0.2f, "easeType", iTween.EaseType.easeOutQuad,"islocal",true, "oncomplete","EndAction", "oncompletetarget",gameObject));
	}
	void	EndAction()
	{
		// Fades panel alpha from 1 to 0 over 0.3 seconds while the scale shrinks to 0.8. The 0.2
		// second scale tween finishes first and calls Off.
		iTween.ValueTo(gameObject,
			iTween.Hash("from", 1, "to", 0, "time", 0.3f, "onupdate", "UpdateAlpha", "onupdatetarget",gameObject));
		iTween.ScaleTo(gameObject, 
			iTween.Hash("scale",new Vector3(0.8f,0.8f,1f), "time", 0.2f, "easeType", iTween.EaseType.easeOutQuad,"islocal",true, "oncomplete","Off", "oncompletetarget",gameObject));
	}


	void		Off()
	{
		gameObject.SetActive( false );

		P3GlobalBattleDatas._puzzlelogic.EnterDungeonAniEnd();
	}




	void		ActionComplte()
	{
		// Both the target object and the method name must be set, and the message is sent without
		// requiring a receiver.
		if (_targetObjectWhenPlayEnd != null &&
			_targetFuncWhenPlayEnd != null)
		{
			_targetObjectWhenPlayEnd.SendMessage(_targetFuncWhenPlayEnd, SendMessageOptions.DontRequireReceiver);
		}
	}
}
