/*
 * Holds a party index and a slot index on a scene object.
 */
using UnityEngine;
using SimpleJSON;
using CodeStage.AntiCheat.ObscuredTypes;

public class PartySlotInfo : MonoBehaviour
{
	public int iPartyIndex;
	public int iSlotIndex;
}
