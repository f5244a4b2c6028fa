/*
 * Keeps every BoneAnimation under this object playing 'idle_01', and adds objects from goAni or
 * removes a child when TestSceneMgr asks.
 */
using UnityEngine;

using SmoothMoves;

public class TestPanelMgr : MonoBehaviour 
{
    public GameObject goAni;

    void Start()
    {
        Run();
    }

    void Update()
    {

    }

    void Run()
    {
        // Calls Play on every BoneAnimation in this object's children. It runs from Start, from
        // OnEnable and after each Add.
        BoneAnimation[] aBA = gameObject.GetComponentsInChildren<BoneAnimation>();
        foreach (BoneAnimation ba in aBA)
        {
            if (ba != null)
                ba.Play("idle_01");
        }
    }

   void OnEnable()
    {
        Run();
    }

    void OnDisable()
    {

    }
    public void Add(Vector3 newLocalPosition)
    {
        if (goAni != null)
        {
            Util.AddPrefabsObject(goAni, goAni.transform.parent, newLocalPosition, Vector3.one);
            Run();
        }
    }
    public void Remove()
    {
        // Child 0 is kept. The second child is unparented before Destroy because Destroy takes
        // effect later in the frame, so childCount drops right away.
        if (gameObject.transform.childCount >= 2)
        {
            GameObject go = gameObject.transform.GetChild(1).gameObject;
            go.transform.parent = null;
            Destroy(go);
        }
    }
}
