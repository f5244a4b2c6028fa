/*
 * Holds the UI references for a five-slot party panel and writes the party number and the total
 * HP, attack and defense into labels; at Awake it fills in any formation label or sprite left
 * unassigned by searching the matching formation button.
 */
using UnityEngine;

public class CastlePartyMgr : MonoBehaviour {
	
    public UILabel labelPartyIndex;
    public UILabel labelTotalHp;
    public UILabel labelTotalAtt;
    public UILabel labelTotalDef;

    public UIHeroCard01Mgr[] aScriptHeroCard = new UIHeroCard01Mgr[5];      // 0 => 리더,
    public GameObject[] aGoHeroCardSlot = new GameObject[5];

    public UIButton[] aButtonHeroCard = new UIButton[5];
    public UIButton[] aButtonRemove = new UIButton[5];

    public UIButton[] aButtonFormation = new UIButton[5];
    public UILabel[] aLabelSelectHero = new UILabel[5];
    public UILabel[] aLabelFormation = new UILabel[5];     // 0 => 리더, 1 => 전위, 2, 3 => 중위, 4 => 후위
    public UISprite[] aSpriteFormation = new UISprite[5];   // 0 => 리더, 1 => 전위, 2, 3 => 중위, 4 => 후위

    void Awake()
    {
        // The loop starts at 1, so slot 0 must have its label and sprite assigned in the
        // inspector; a slot whose button is also null stays null.
        for (int i = 1; i <= 4; ++i)
        {
            if (aLabelFormation[i] == null && aButtonFormation[i] != null)
            {
                // GetComponentInChildren checks the button object itself before its children and
                // takes the first match.
                aLabelFormation[i] = aButtonFormation[i].GetComponentInChildren<UILabel>();
            }

            if (aSpriteFormation[i] == null && aButtonFormation[i] != null)
            {
                aSpriteFormation[i] = aButtonFormation[i].GetComponentInChildren<UISprite>();
            }

        }
    }
	
    public void SetPartyIndex(int iIndex)
    {
        labelPartyIndex.text = iIndex.ToString();
    }

    public void UpdatePartyStatInfo(int iHP, int iAtt, int iDef)
    {
        labelTotalHp.text = iHP.ToString();
        labelTotalAtt.text = iAtt.ToString();
        labelTotalDef.text = iDef.ToString();
    }
}
