/*
 * Slides a team or enemy turn marker along X to a position derived from attack speed.
 */
using UnityEngine;

public class UIAttackSpeed : MonoBehaviour
{

    #region public objects (inspector에서 연결해주어야할 객체들)
    public UISprite[] characters;		// 내 캐릭터
    public UISprite[] monsters;			// 상대방 캐릭터
    #endregion

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateTurn(int speed, int character_num, bool is_team)
    {
        // Speed is scaled by 0.3 and capped at 350: speed 1000 gives 300, and speed 1200 gives
        // 360, which is capped to 350.
        float x = speed * 0.3f;
        if (x > 350f)
            x = 350f;

        if (character_num >= 2)
        {
            // Markers at index 2 and above sit 10 units further left.
            x -= 10f;
        }
        Vector3 pos = new Vector3(0f, 0f, 0f);
        if (is_team == true)
        {
            pos = characters[character_num].transform.localPosition;
            // LeanTween animates the move over 0.1 seconds.
            LeanTween.moveLocalX(characters[character_num].gameObject, x, 0.1f);
        }
        else
        {
            pos = monsters[character_num].transform.localPosition;
            LeanTween.moveLocalX(monsters[character_num].gameObject, x, 0.1f);
        }
    }
}
