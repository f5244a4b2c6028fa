using UnityEngine;

public class launch : MonoBehaviour {
	// Use this for initialization
    void Start(){
    // Install tracking starts once, when this component's Start runs at launch.
    Partytrack.start(1, "sample");
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
