/*
 * Fills one hero slot of the compose screen: given a character it shows that hero's card, name and
 * grade stars, and given null it hides the card and stars and clears the name.
 */
using UnityEngine;

public class UIHeroComposeHeroInfoMgr : MonoBehaviour {
    public UIHeroCard01Mgr scriptUIHeroCardMgr = null;

	public UILabel labelHeroName = null;

	public GameObject goGrade = null;
	public GameObject[] aGoSpriteGrade = new GameObject[7];

    private P3Character _character = null;

    public void Init(P3Character character)
    {
        _character = character;

        // The card is recentred on every call, even when it is about to be hidden.
        scriptUIHeroCardMgr.gameObject.transform.localPosition = Vector3.zero;

        if (_character == null)
        {
            if (scriptUIHeroCardMgr.gameObject.activeSelf)
            {
                scriptUIHeroCardMgr.gameObject.SetActive(false);
            }

            labelHeroName.text = string.Empty;

            if (goGrade.activeSelf)
            {
                goGrade.SetActive(false);
            }
        }
        else
        {
            if (!scriptUIHeroCardMgr.gameObject.activeSelf)
            {
                scriptUIHeroCardMgr.gameObject.SetActive(true);
            }

            scriptUIHeroCardMgr.Init(_character, false, null, null, false, false, true, true);
            scriptUIHeroCardMgr.transform.localScale = Vector3.one;

            labelHeroName.text = P3String.GetCharacterName(_character);

            if (!goGrade.activeSelf)
            {
                goGrade.SetActive(true);
            }

            // Index 0 is never switched on or off. Elements 1 to grade are shown, so grade 4 shows
            // elements 1 to 4 and hides 5 and 6.
            for (int i = 1; i < aGoSpriteGrade.Length; i++)
            {
                if (_character.tiCharacter.grade >= i)
                {
                    aGoSpriteGrade[i].SetActive(true);
                }
                else
                {
                    aGoSpriteGrade[i].SetActive(false);
                }
            }           

            // The star row shifts 25 units for each grade below 6, so grade 4 puts it at x = 50
            // and grade 6 at 0.
            goGrade.transform.localPosition = new Vector3((6 - (int)_character.tiCharacter.grade) * 25, goGrade.transform.localPosition.y, goGrade.transform.localPosition.z);
        }
    }
}
