/*
 * Runs a slot-style reveal of one choice. Init fills the choice labels, starts a background colour
 * cycle, stores the chosen entry and precomputes the scroll offset that lands on it.
 * StartAnimation then scrolls the panel there, and ShowButton, run when the spring finishes, snaps
 * back, shows the chosen entry and text, and reveals the close button. Init must run before
 * StartAnimation, since targetPos and result come from it.
 */
using UnityEngine;
using System.Collections;

public class SystemMsgNextSummon : MonoBehaviour {

    private const int minScrollRow = 20;
    private const float cfSize = 150f;

    public UITexture textureBG_Additive;

    public UILabel title;
    public UILabel message;
    
    public GameObject[] goSlotItems;
    public UILabel[] labelChanceText;
    Color[] aColorListForBG = new Color[] {Color.black, new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
    public GameObject root;
    public UIGrid grid;
    public UIWrapContent wrap;

    public SpringPanel springPanel;

    public GameObject goButtonClose;

    float targetPos;
    int iColorListIndexForBG = 0;

    string result = string.Empty;
    string text = string.Empty;

    int index = -1;

    void Start()
    {
    }

    void Update()
    {
    }

    /// <summary>
    /// Every 0.1 seconds this steps to the next colour in aColorListForBG, wrapping to the first
    /// after the fourth, for as long as the component stays enabled.
    /// </summary>
    IEnumerator UpdateBG()
    {
        while (enabled)
        {
            yield return new WaitForSeconds(0.1f);
            iColorListIndexForBG++;
            if(iColorListIndexForBG >= aColorListForBG.Length)
            {
                iColorListIndexForBG = 0;
            }

            textureBG_Additive.color = aColorListForBG[iColorListIndexForBG];
        }
    }

    public void Init(string[] chanceList,  string text, int index, GameObject targetObject, string targetFuncClose)
    {
        StopCoroutine(UpdateBG());
        StartCoroutine(UpdateBG());

        title.text = chanceList[0];
        message.text = string.Empty;
        this.index = index;
        this.text = text;
        // chanceList[0] doubles as the title shown before scrolling, and the entry at index is
        // kept as the result shown afterwards.
        this.result = chanceList[index];

        // Scroll offset in pixels, one row per cfSize; e.g. with four choices and index 2: (20 +
        // 0 - 1 + 2) * 150 = 21 * 150 = 3150.
        targetPos = ((minScrollRow + ((chanceList.Length - (minScrollRow % chanceList.Length)) % chanceList.Length)) - 1 + index) * cfSize;

        for (int i = 0; i < goSlotItems.Length; i++)
        {
            // A slot whose label would be empty, or which lies past the end of chanceList, stays
            // inactive and is moved under root.
            goSlotItems[i].SetActive(false);

            if (chanceList != null && i < chanceList.Length)
            {
                if(chanceList[i] != string.Empty)
                {
                    goSlotItems[i].SetActive(true);

                    labelChanceText[i].text = chanceList[i];
                }
                else
                {
                    goSlotItems[i].transform.parent = root.transform;
                }
            }
            else
            {
                goSlotItems[i].transform.parent = root.transform;
            }

        }


        // 버튼 설정
        if (goButtonClose != null)
        {
            goButtonClose.GetComponent<ButtonControl>().SetButtonInfo(targetObject, targetFuncClose);
            // The button is wired now but kept hidden; ShowButton reactivates it once the scroll
            // ends.
            goButtonClose.SetActive(false);
        }
    }

    public void StartAnimation()
    {
        StartCoroutine("StartScroll");
    }

    public IEnumerator StartScroll()
    {
        grid.gameObject.SetActive(true);

        yield return new WaitForSeconds(1f);

        title.gameObject.SetActive(false);

        // A spring strength of 2 gives a slow scroll to targetPos; ShowButton later returns the
        // panel to zero with strength 20.
        SpringPanel.Begin(springPanel.gameObject, new Vector3(0f, targetPos), 2f).onFinished = ShowButton;

        yield return 0;
    }
    
    public void ShowButton()
    {
        grid.gameObject.SetActive(false);

        SpringPanel.Begin(springPanel.gameObject, Vector3.zero, 20f);

        title.text = result;
        message.text = text;

        title.gameObject.SetActive(true);
        goButtonClose.SetActive(true);
    }
}
