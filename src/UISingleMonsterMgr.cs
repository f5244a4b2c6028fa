/*
 * Spawns a monster model under goMonsterPosition, shows its level and grade stars, and starts its
 * idle animation 0.1 seconds later. The animation component is captured in bone when the model is
 * spawned, and AnimationMonster and the delayed idle both skip while it is null. InitMonster
 * therefore has to run before either of them can have an effect.
 */
using UnityEngine;

public class UISingleMonsterMgr : MonoBehaviour {

	private SmoothMoves.BoneAnimation bone;

	private const int kMaxGrade = 6;

	public int iPartyMemberSlotIndex;		// 본인 파티 슬롯 번호
	public GameObject goMonsterPosition;
	public UISprite spriteShadow;
	public GameObject goMonsterInfoRoot;
	public GameObject goGradeStarsRoot;
	public GameObject[] goGradeStars;
	public UILabel labelLv;

	
	// Use this for initialization
	void Start () {
					
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	
	public void InitMonster(BattleMonster monster, int slot_index)
	{
        Vector3 scale = Vector3.one;
        // Slot index 1 gets a model scaled to 1.4 on every axis; every other slot keeps unit
        // scale.
        if (slot_index == 1)
        {
            scale = new Vector3(1.4f, 1.4f, 1.4f);
        }

        Vector3 pos = Vector3.zero;
        GameObject goMonster = Util.CreateMonsterPrefabs(goMonsterPosition.transform, pos, scale, (int)monster.iMonsterType);

        // 레이어 지정.
        goMonster.layer = 21;

        // bone stays null if the spawned prefab has no BoneAnimation, and both animation methods
        // check for that.
        bone = goMonster.GetComponent<SmoothMoves.BoneAnimation>();

        // The cast throws InvalidCastException if _P3Base is not a P3Monster.
        P3Monster p3monster = (P3Monster)monster._P3Base;
        labelLv.text = string.Format ("LV{0}", p3monster.iLv);

		InitGrade(monster);
        // 0.1초 딜레이후에 대기 상태로 전환.
        Invoke("BattleAni", 0.1f);
 	}


	void InitGrade(BattleMonster monster)
	{
		 bool _bActive = false;
				
		 if(goGradeStarsRoot!=null){
			// Stars are indexed from 1 to kMaxGrade, so goGradeStars needs at least 7 elements and
			// element 0 is not touched here. Star i is shown when i <= Grade; with Grade 3, stars
			// 1 to 3 are on and 4 to 6 are off.
			for(int i=1;i<=kMaxGrade;i++)
			{
				_bActive = (i <= monster.Grade) ? true : false;
				
				goGradeStars[i].SetActive(_bActive);
			}
			
			int _Width = goGradeStars[1].GetComponent<UISprite>().width;
			
			Vector3 oldPos = goGradeStarsRoot.transform.localPosition;
			// Shifts the root left by half the span of the visible stars, using integer math. With
			// Grade 3 and width 20, x becomes -(2*20/2) = -20; with Grade 2 and width 25, 25/2
			// truncates and x becomes -12.
			oldPos.x = -( (monster.Grade-1) * _Width / 2);
			
			goGradeStarsRoot.transform.localPosition = oldPos;
					
		 }
	}


    // 펫의 애니메이션
    public void AnimationMonster(string animation_name)
    {
        if (bone != null)
        {
            bone.Play(animation_name, PlayMode.StopAll);
        }
    }



    // 전투 애니메이션을 실행.
    void BattleAni()
    {
        if (bone != null)
        {

            bone.Play("idle_01", PlayMode.StopAll);
        }
    }

	public void Hide()
	{
		this.gameObject.SetActive(false);
	}

}
