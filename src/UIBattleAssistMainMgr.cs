/*
 * Holds no fields, and its Start and Update callbacks do nothing.
 */
using UnityEngine;

public class UIBattleAssistMainMgr : MonoBehaviour
{
	#region DECLARE_VARIABLE
	

	#endregion
	
	
	#region DECLARE_METHOD
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
	#endregion
}
