/*
 * Spawns four party members from prefabs under this object, lines them up by index along x in the
 * facing direction, and keeps their idle/move animations, facing and order in sync. PartyPlayers
 * and PartyPlayersDir are shared state: slot 0 is the leader and the only member with an enabled
 * collider, and every layout uses i*UnitSpace*PartyPlayersDir for x. Start must run before the
 * public methods, which assume all slots are filled.
 */
using UnityEngine;
using SmoothMoves;

public class PlayersManager : MonoBehaviour
{
    GameObject[] PartyPlayers = new GameObject[Define.MaxPartyMember];
    /// <summary>
    /// Facing sign, starting at -1; it negates scale x to mirror the sprites and flips which side
    /// the line extends to.
    /// </summary>
    int PartyPlayersDir = -1;

    void Start()
    {
        InitPartyPlayers();
    }

    void InitPartyPlayers()
    {
		PartyPlayers[0] = Util.AddPrefabsObject(Define.TempPartyPlayer0, gameObject.transform);
		PartyPlayers[1] = Util.AddPrefabsObject(Define.TempPartyPlayer1, gameObject.transform);
		PartyPlayers[2] = Util.AddPrefabsObject(Define.TempPartyPlayer2, gameObject.transform);
		PartyPlayers[3] = Util.AddPrefabsObject(Define.TempPartyPlayer3, gameObject.transform);

        for (int i=0; i<Define.MaxPartyMember; i++)
        {
            PartyPlayers[i].transform.localScale = new Vector3(Define.UnitScale*PartyPlayersDir, Define.UnitScale, 1);
            // The z step of 0.1 per index layers the members by slot; with dir -1, slot 2 sits at
            // x = -2*UnitSpace.
            PartyPlayers[i].transform.localPosition = new Vector3(i*Define.UnitSpace*PartyPlayersDir, Define.UnitY, i*0.1f);
            PartyPlayers[i].AddComponent("Player");
            PartyPlayers[i].AddComponent("Rigidbody");
            PartyPlayers[i].GetComponent<Rigidbody>().useGravity = false;
            // Deepens each box collider by one unit in z; all are then disabled so that only the
            // leader's collider stays active.
            PartyPlayers[i].GetComponent<BoxCollider>().size = new Vector3(PartyPlayers[i].GetComponent<BoxCollider>().size.x, PartyPlayers[i].GetComponent<BoxCollider>().size.y, PartyPlayers[i].GetComponent<BoxCollider>().size.z +1) ;
            PartyPlayers[i].GetComponent<BoxCollider>().enabled = false;
        }

        setLeaderCollider();
        // A zero delay runs InitPartyPlayersAni after this Start call returns rather than inside
        // it.
        Invoke("InitPartyPlayersAni", 0);
    }

    private void setLeaderCollider()
    {
        PartyPlayers[0].GetComponent<BoxCollider>().enabled = true;
    }

    void InitPartyPlayersAni()
    {
        for (int i=0; i<Define.MaxPartyMember; i++)
        {
            PartyPlayers[i].GetComponent<BoneAnimation>().Play("battle_idle_01");
        }
    }

    void UpdatePartyPlayersDir(int dir)
    {
        // Skips relayout when the facing is unchanged, so repeated PlayMoveAni calls do not
        // restart the tweens.
        if (dir != PartyPlayersDir)
        {
            PartyPlayersDir = dir;
            for (int i=0; i<Define.MaxPartyMember; i++)
            {
                PartyPlayers[i].transform.localScale = new Vector3(Define.UnitScale*PartyPlayersDir, Define.UnitScale, 1);
                // Tween time is i+1 seconds, so the leader arrives in 1s and slot 3 in 4s, making
                // followers trail.
                iTween.MoveTo(PartyPlayers[i], iTween.Hash("position", new Vector3(i*Define.UnitSpace*PartyPlayersDir, Define.UnitY, i*0.1f), "time", (i+1f), "islocal", true));
            }
        }
    }

    public void PlayMoveAni(int dir)
    {
        for (int i = 0; i<Define.MaxPartyMember; i++)
        {
            // Checking IsPlaying avoids restarting the clip from its first frame on every call.
            if (PartyPlayers[i].GetComponent<BoneAnimation>().IsPlaying("move_01") == false)
                PartyPlayers[i].GetComponent<BoneAnimation>().Play("move_01");
        }
        UpdatePartyPlayersDir(dir);
    }

    public void PlayIdleAni()
    {
        for (int i=0; i<Define.MaxPartyMember; i++)
        {
            if (PartyPlayers[i].GetComponent<BoneAnimation>().IsPlaying("battle_idle_01") == false)
                PartyPlayers[i].GetComponent<BoneAnimation>().Play("battle_idle_01");
        }
    }

    /// <summary>
    /// index 0 leaves the order unchanged; the old leader's collider is disabled after a swap.
    /// </summary>
    public void SwapPlayer(int index)
    {
        GameObject thExchangeGameObject = PartyPlayers[0];
        // Swapping slot 0 with slot 2 turns [A,B,C,D] into [C,B,A,D]; A then moves back to slot
        // 2's position.
        PartyPlayers[0] = PartyPlayers[index];
        PartyPlayers[index] = thExchangeGameObject;

        for (int i=0; i<Define.MaxPartyMember; i++)
        {
            iTween.MoveTo(PartyPlayers[i], iTween.Hash("position", new Vector3(i*Define.UnitSpace*PartyPlayersDir, Define.UnitY, i*0.1f), "time", 0.5f, "islocal", true));
        }

        PartyPlayers[index].GetComponent<BoxCollider>().enabled = false;
        setLeaderCollider();
    }

    void Update()
    {
        float thX, thY, thZ;
		// Moves x by MovingCameraDistance/16 each frame on the side it already sits; if the step
		// would cross zero, the Max/Min clamp stops it at 0, and x exactly 0 is left alone.
		if (gameObject.transform.localPosition.x > 0) 
        {
			thX = Mathf.Max(gameObject.transform.localPosition.x+Define.MovingCameraDistance/16, 0);
			thY = gameObject.transform.localPosition.y;
			thZ = gameObject.transform.localPosition.z;
			gameObject.transform.localPosition = new Vector3(thX, thY, thZ);
		} 
        else if (gameObject.transform.localPosition.x < 0) 
        {
			thX = Mathf.Min(gameObject.transform.localPosition.x-Define.MovingCameraDistance/16, 0);
			thY = gameObject.transform.localPosition.y;
			thZ = gameObject.transform.localPosition.z;
			gameObject.transform.localPosition = new Vector3(thX, thY, thZ);
		}
	}
}
