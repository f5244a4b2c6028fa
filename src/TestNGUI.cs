/*
 * Logs a fixed message whenever OnClicked_TestButton is called; nothing else runs.
 */
using UnityEngine;


public class TestNGUI : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void OnClicked_TestButton()
    {
        Debug.Log("OnClicked_TestButton");
    }
}
