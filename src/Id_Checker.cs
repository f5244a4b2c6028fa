/*
 * Empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class Id_Checker : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
