/*
 * Dialog outcomes 0 to 4, the same numbers AndroidDialogResult uses.
 */
using UnityEngine;


//--------------------------------------
// IOS Dialog Enum
//-------------------------------------- 

public enum IOSDialogResult {
	YES = 0,
	NO = 1,
	RATED = 2,
	REMIND = 3,
	DECLINED = 4
}
