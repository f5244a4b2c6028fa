/*
 * Store and picker enums; ISN_Bool numbers Yes as 0 and No as 1.
 */
using UnityEngine;


public enum ISN_Bool {
	Yes,
	No
}

public enum ISN_ImageSource {
	Library	 = 0,
	Album	 = 1,
	Camera	 = 2	
}



public enum ISN_InAppType {
	Consumable = 0, 
	NonConsumable = 1
}
