/*
 * Fills a monster-info message box: Init stores the monster index, grade and level plus the
 * caller's object and close-handler name, then UpdateContent reads the monster's table row and
 * fills the icon, title, description and close button from those stored values.
 */
using UnityEngine;

public class SystemMsgMobInfoMgr : MonoBehaviour
{
    public GameObject goBG;
	public UILabel labelTitle;
    public UILabel labelMessage_Right;
    public UIMonsterIconMgr scriptMonsterIconMgr;
    public GameObject goButtonClose;
	
	private int _iMonsterIndex = 0;
    private int _iMonsterGrade = 0;
    private int _iMonsterLevel = 0;
	private GameObject _targetObject = null;
	private string _targetFuncClose = string.Empty;
	
    //--------------------------------------------------------
    // 초기화.
    //--------------------------------------------------------
	public void Init(int iMonsterIndex, int iMonsterGrade, int iMonsterLevel, GameObject targetObject, string targetFuncClose)
    {
		_iMonsterIndex = iMonsterIndex;
        _iMonsterGrade = iMonsterGrade;
        _iMonsterLevel = iMonsterLevel;
		
		_targetObject = targetObject;
		_targetFuncClose = targetFuncClose;

		// UpdateContent reads only the fields assigned just above, so they must be set before this
		// call.
		UpdateContent();
    }
	
	//--------------------------------------------------------
    // 화면에 내용물 채우기.
    //--------------------------------------------------------
	private void UpdateContent()
    {
        P3TIMonster monster = (P3TIMonster)P3TableMgr.Instance.GetData(eTableType.Monster, _iMonsterIndex);
        scriptMonsterIconMgr.Init(_iMonsterIndex, _iMonsterGrade, _iMonsterLevel, this.gameObject, string.Empty);
		
        labelTitle.text = string.Format("{0} {1}", monster.NSL_name(), P3String.GetLevelString(_iMonsterLevel));
        labelMessage_Right.text = "** 임시 **\n\n" + monster.comment;

        // 버튼 설정
        goButtonClose.SetActive(true);
        // Only the close button gets the caller's object and handler name; the icon above was
        // given this object and an empty name instead.
        goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(_targetObject, _targetFuncClose);
    }

}
