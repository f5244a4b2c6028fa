/*
 * Scrolls this object endlessly along local x: iTween moves it linearly to xMove, and on
 * completion MoveFinished jumps it to the mirrored x and starts the same move again.
 */
using UnityEngine;

public class MountainScrollTexture : MonoBehaviour {

	public float	xMove = -360;
	public int		speed = 100;
	void Start () 
	{
		MountainMove();
	}
	
	private void MountainMove()
	{
		iTween.MoveTo(this.gameObject, iTween.Hash("x", xMove, "y", transform.localPosition.y, "z", transform.localPosition.z, "speed", speed   , "easeType", "linear", "islocal", true, "oncomplete", "MoveFinished", "oncompletetarget", this.gameObject));
	}
	
	private void MoveFinished()
	{
		this.gameObject.SetActive(false);
		// Mathf.Abs mirrors the end point, e.g. xMove -360 restarts the move from x 360.
		this.gameObject.transform.localPosition = new Vector3(Mathf.Abs(xMove), transform.localPosition.y, transform.localPosition.z);
		this.gameObject.SetActive(true);
		iTween.MoveTo(this.gameObject, iTween.Hash("x", xMove, "y", transform.localPosition.y, "z", transform.localPosition.z, "speed", speed   , "easeType", "linear", "islocal", true, "oncomplete", "MoveFinished", "oncompletetarget", this.gameObject));
	}
}
