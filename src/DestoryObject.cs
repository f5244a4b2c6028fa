using UnityEngine;
//this script is used for destory object with time
public class DestoryObject : MonoBehaviour {

	/// <summary>
	/// Seconds left; the object is destroyed once this reaches zero.
	/// </summary>
	public float timer;
	// Update is called once per frame
	void Update () {
		timer -= Time.deltaTime;
		if(timer<=0)
		{
			Destroy(this.gameObject);
		}
	}
}
