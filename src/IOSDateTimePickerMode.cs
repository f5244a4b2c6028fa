/*
 * Picker modes numbered 1 to 4, from time only to countdown timer.
 */
using UnityEngine;


public enum IOSDateTimePickerMode {
	Time = 1,
	Date = 2,
	DateAndTime	 = 3,
	CountdownTimer = 4
}
