/*
 * Holds static tuning values and prefab resource paths that the floor, monster, party and input
 * code read, plus the touch direction enum.
 */
using UnityEngine;

public static class Define
{
    // -------- GameConfig ---------
    public static float 	ScreenWidth = 1280.0f;
	public static int   	MaxPartyMember = 4;
	public static string 	TempPartyPlayer0 = "Player/W_Paladin";
	public static string 	TempPartyPlayer1 = "Player/W_Ari";
	public static string 	TempPartyPlayer2 = "Player/W_Xiamen";
	public static string 	TempPartyPlayer3 = "Player/W_Hunter";
	/// <summary>
	/// Face icon indexes for the initial party buttons, read by slot position, so it needs at least
	/// MaxPartyMember entries.
	/// </summary>
	public static int[]	 	TempPartyPlayerFaceIndex = new int[] { 27, 24, 34, 50 };
	public static string 	TempMonster0 = "Monster/Monster001";
	public static string 	TempMonster1 = "Monster/Monster002";
	public static string 	TempMonster2 = "Monster/Monster003";
	public static int   	FloorBlockCount = 4;
	public static float		FloorBlockWidth = 512.0f;
	public static float 	UnitY = -200.0f;
	public static float 	UnitScale  = 0.8f;
	/// <summary>
	/// Horizontal gap between units: 0.8 × 140 = 112.
	/// </summary>
	public static float 	UnitSpace = UnitScale * 140.0f;
	public static float 	MovingCameraDistance = -72.0f;
	public static string 	TempFloor = "Test/Floor01";
	
    public enum TouchState
    {
        /// <summary>
        /// Right and left carry -1 and +1, which callers cast to int and use as a facing sign or
        /// scale multiplier.
        /// </summary>
        TouchRight = -1,
        TouchNone = 0,
        TouchLeft = 1
    }
}
