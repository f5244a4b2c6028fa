/*
 * Reacts to a hit from a party member by playing its hit animation, tweening away, and destroying
 * itself after its set number of hits.
 */
using UnityEngine;

public class Monster : MonoBehaviour 
{
	
	int DestroyCount = Random.RandomRange(2,3);
	
	public void KnockBack()
	{
        gameObject.GetComponent<SmoothMoves.BoneAnimation>().Play("hit_01");
        gameObject.GetComponent<SmoothMoves.BoneAnimation>().PlayQueued ("idle_01");
        float AddSign = 1f;
		// Pushes the monster away from the side it faces: a positive x scale sends it toward
		// smaller x.
		if( gameObject.transform.localScale.x > 0)
		{
			AddSign = -1f;
		}
		float destX = gameObject.transform.localPosition.x + Random.Range(144f, 400f) * AddSign;
		
		iTween.MoveTo( gameObject, iTween.Hash("position", new Vector3(destX, 0, 0), "easeType", "easeOutBack", "time", 2f, "islocal", true) );
		
		DestroyCount--;
		if( DestroyCount <= 0 )
		{
			Invoke("DestroyMonster", 1.0f);
		}
	}
	
	void DestroyMonster()
	{
		DestroyObject(gameObject);
	}

	
	void Start () 
	{	
	}
	
	void Update () 
	{
	}
}
