/*
 * Switches between two test panels and adds or removes animated objects on both at once through
 * IMGUI buttons, delegating the work to each panel's TestPanelMgr.
 */
using UnityEngine;

public class TestSceneMgr : MonoBehaviour
{
    public GameObject goPanel1;
    public GameObject goPanel2;

    private int iCount = 1;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnGUI()
    {
        if (goPanel1.activeSelf)
        {
            if (GUI.Button(new Rect(0, 100, 100, 100), "Material\nx15"))
            {
                goPanel1.SetActive(false);
                goPanel2.SetActive(true);
            }
        }
        else
        {
            if (GUI.Button(new Rect(0, 100, 100, 100), "Material\nx1"))
            {
                goPanel1.SetActive(true);
                goPanel2.SetActive(false);
            }
        }









        // Both panels get the same random position, drawn with bounds of ±300, ±400 and ±100, so
        // their contents stay matched.
        if (GUI.Button(new Rect(0, 200, 100, 100), string.Format("+\n({0})", iCount)))
        {
            iCount++;
            Vector3 v3 = new Vector3(Util.GetRandom(-300, 300), Util.GetRandom(-400, 400), Util.GetRandom(-100, 100));

            if (goPanel1 != null)
                goPanel1.GetComponent<TestPanelMgr>().Add(v3);

            if (goPanel2 != null)
                goPanel2.GetComponent<TestPanelMgr>().Add(v3);
        }
        if (GUI.Button(new Rect(0, 300, 100, 100), string.Format("-\n({0})", iCount)))
        {
            // iCount tracks objects per panel and never goes below 1, matching the child that
            // TestPanelMgr.Remove always keeps.
            if (iCount <= 1)
                return;

            iCount--;

            if (goPanel1 != null)
                goPanel1.GetComponent<TestPanelMgr>().Remove();

            if (goPanel2 != null)
                goPanel2.GetComponent<TestPanelMgr>().Remove();
        }
    }
}
