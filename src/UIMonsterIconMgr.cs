/// <summary>
/// Shows a monster's face icon with a background colored by its element, its level, element and
/// grade sprites, and a frame that changes at grade 3 and above. Init looks up the monster in the
/// Monster table and stores the index, grade and level. OnClick then either notifies a stored
/// target or, when there is none, opens the monster info popup with those stored values. An index
/// of 0 draws an empty default icon instead.
/// </summary>
public class UIMonsterIconMgr : UnityEngine.MonoBehaviour {
	public UISprite spriteElement;
	public UISprite spriteGrade;
	public UILabel    labelLevel;
	public UISprite spriteFrame;
	public UITexture    textureBG;
	public UITexture    textureFace;
	
	/// <summary>
	/// Kept for OnClick, which passes them to the monster info popup.
	/// </summary>
	private int _iMonsterIndex;
	private int _iMonsterGrade;
	private int _iMonsterLevel;
	
	// work
	private P3TIMonster _tiMonster;
	
	/// <summary>
	/// When both this and _targetFunc are set, a click is sent here instead of opening the info
	/// popup.
	/// </summary>
	private UnityEngine.GameObject _targetObject;
	private string _targetFunc;		
	
	private void Awake()
	{
	}
	
	private void Start()
	{
	}
	
	private void OnDestroy()
	{
		// Drops the references when the object is destroyed.
		textureBG = null;
		textureFace = null;
	}
	
	private void OnClick()
	{
		if(_targetObject != null && _targetFunc != null)
		{
			// The message carries no argument, so the receiver cannot tell from it which monster
			// was clicked.
			_targetObject.SendMessage(_targetFunc, UnityEngine.SendMessageOptions.DontRequireReceiver);
		}
		else
			SystemMsgMgr.Instance.ShowMobInfoMessage(_iMonsterIndex,
			                                         _iMonsterGrade,
			                                         _iMonsterLevel,
			                                         SystemMsgMgr.Instance.gameObject,
			                                         "CloseMessage");
	}
	
	private void Reset()
	{
		// Puts the icon back to its empty look: white background, no face texture, the plain
		// frame, and hidden level, element and grade.
		textureBG.color = UnityEngine.Color.white;
		if(textureFace.mainTexture != null)
		{
			// 기존 texture 제거..
			textureFace.mainTexture = null;
		}
		labelLevel.enabled = false;
		spriteFrame.spriteName = "BG_HeroFaceFrame00";
		spriteElement.enabled = false;
		spriteGrade.enabled = false;
	}
	
	public void Init(int iMonsterIndex, int iMonsterGrade, int iMonsterLevel,
	                 UnityEngine.GameObject targetObject, string targetFunc)
	{
		// Index 0 means an empty slot. It draws the default face and returns without storing the
		// index, grade, level or target, so values from an earlier Init stay in the fields.
		if(iMonsterIndex == 0)
		{
			Reset();
			textureFace.mainTexture = Util.AddMobFaceIcon(0);
			return ;
		}
		
		_iMonsterIndex = iMonsterIndex;
		_iMonsterGrade = iMonsterGrade;
		_iMonsterLevel = iMonsterLevel;
		
		_targetObject = targetObject;
		_targetFunc = targetFunc;
				
		// The table row supplies the element and face index; grade and level come from the caller.
		_tiMonster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, iMonsterIndex);
						
		// 속성..
		textureBG.color = Util.GetElementColor2((eElement)Util.Decrypt(_tiMonster.element_type));
		
		// face icon
		textureFace.mainTexture = Util.AddMobFaceIcon(_tiMonster.index);
		
		// level
		labelLevel.enabled = true;
		labelLevel.text = P3String.GetLevelString(_iMonsterLevel);
		
		// 속성
		spriteElement.enabled = true;
		// Uses the decrypted element_type, like the background colour.
		spriteElement.spriteName = string.Format("Icon_Element{0:D03}", Util.Decrypt(_tiMonster.element_type));
		
		// 등급
		spriteGrade.enabled = true;
		// The grade sprite is chosen from the grade the caller passed in, not from the table row.
		spriteGrade.spriteName = P3String.GetJobGradeIconFileName(iMonsterGrade);
		
		// 영웅 등급에 따라 테두리 표시..
		if(iMonsterGrade >= 3)
		{
			// Grade 3 and above switch to the alternate frame; lower grades leave the frame
			// unchanged.
			spriteFrame.spriteName = "BG_HeroFaceFrame01";
		}
	}
}
