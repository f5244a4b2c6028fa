/*
 * On contact with an object whose name contains Monster, knocks both back. The monster uses its
 * own KnockBack, and this object's parent is moved by a tween.
 */
using UnityEngine;

public class Player : MonoBehaviour 
{
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}

	void KnockBack()
	{
        GameObject thisPlayer = gameObject.transform.parent.gameObject;
        
		// Half of MovingCameraDistance, so 36 units toward smaller x. Stopping earlier tweens
		// first keeps them from fighting this one.
		float destX = thisPlayer.transform.localPosition.x + Define.MovingCameraDistance /2 ;
		
		iTween.Stop( thisPlayer);
		iTween.MoveTo(thisPlayer, iTween.Hash("x", destX, "easeType", "easeOutBack", "time", 1f, "islocal", true));
	}
	
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains("Monster"))
        {
            Debug.Log(collision.gameObject, gameObject);

            collision.gameObject.GetComponent<Monster>().KnockBack();
            KnockBack();
        }
    }
	

    void OnCollisionStay(Collision collision)
    {
    }
    void OnCollisionExit(Collision collision)
    {
    }
}
