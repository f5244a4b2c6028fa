using UnityEngine;


public class ScenarioSceneMgr : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

		// @ 테이블 로딩
		P3TableMgr.Instance.InitTablesFromBundle(null, null);
	}
	
	void Update () {
		
	}

}
