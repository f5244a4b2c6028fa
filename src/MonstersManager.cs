/*
 * Spawns monsters by cloning three inactive templates created at Start. The template is chosen by
 * how far the party has travelled. Each clone is parented to an end floor tile so it scrolls with
 * that tile.
 */
using UnityEngine;

public class MonstersManager : MonoBehaviour 
{
    GameObject MonsterType0GO;
    GameObject MonsterType1GO;
    GameObject MonsterType2GO;



    void Start () 
	{
		MonsterType0GO = Util.AddPrefabsObject(Define.TempMonster0, gameObject.transform);
		MonsterType1GO = Util.AddPrefabsObject(Define.TempMonster1, gameObject.transform);
		MonsterType2GO = Util.AddPrefabsObject(Define.TempMonster2, gameObject.transform);
		
		MonsterType0GO.SetActive(false);
		MonsterType1GO.SetActive(false);
		MonsterType2GO.SetActive(false);
	}
	
	void Update () 
	{
	
	}

	
	
	public void GenerateMonster(Transform trans, float movedDistance, int dir, int appearFrequency)
	{
        GameObject monster = null;

        // Only exact multiples of appearFrequency spawn; with steps of 12 and frequency 840, that
        // is every 70th step. Totals under 800, including all negative ones, spawn nothing.
        if (movedDistance % appearFrequency != 0) return;
        if (movedDistance < 800)
            return;



        // Tiers: totals from 840 to 7999 use the first template, up to 79999 the second, and
        // beyond that the third. For example, 8400 picks the second.
        if (movedDistance < 8000)
        {
            monster = (GameObject)Instantiate(MonsterType0GO);
        }
        else if (movedDistance < 80000)
        {
            monster = (GameObject)Instantiate(MonsterType1GO);
        }
        else
        {
            monster = (GameObject)Instantiate(MonsterType2GO);
        }
            

        monster.transform.parent = trans;
        // dir is ±1, so a monster spawned while moving right (dir -1) is mirrored.
        monster.transform.localScale = new Vector3(Define.UnitScale * dir, Define.UnitScale, 1);

        monster.transform.localPosition = new Vector3(0, 0, 0);


        monster.GetComponent<BoxCollider>().size = new Vector3(monster.GetComponent<BoxCollider>().size.x, monster.GetComponent<BoxCollider>().size.y, monster.GetComponent<BoxCollider>().size.z+1f);
        
		// Gives the clone a Rigidbody for collision events, with gravity off so it stays in place
		// on its tile.
		monster.AddComponent("Rigidbody");
        monster.GetComponent<Rigidbody>().useGravity = false;
        
		monster.AddComponent("Monster");

        SmoothMoves.BoneAnimation monsterAni = monster.GetComponent<SmoothMoves.BoneAnimation>();
        monsterAni.mAnimation["hit_01"].wrapMode = WrapMode.Once;


        monster.SetActive(true);

	}

}
