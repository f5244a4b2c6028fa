/*
 * Holds a UITexture reference and sets that field to null when destroyed.
 */
using UnityEngine;


public class TestUITextureTester : MonoBehaviour
{
    public UITexture mTex;

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
        mTex = null;
    }
}
