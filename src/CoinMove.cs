using UnityEngine;

public class CoinMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Empty placeholder; calling it does nothing.
    /// </summary>
    public void Animation() { }
}
