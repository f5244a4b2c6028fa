// Stand-in of the ELAN plug-in's ELANNotification: a local notification to schedule; send() hands a copy to ELANManager, which keeps it (nothing is shown).
using System;
using UnityEngine;

public class ELANNotification : MonoBehaviour {
	public int ID;
	public string title = string.Empty;
	public string message = string.Empty;
	public bool useSound;
	public bool useVibration;
	public int delay;
	public EnumTimeType delayTypeTime = EnumTimeType.TimeType_Sec;
	public int repetition;
	public EnumTimeType repetitionTypeTime = EnumTimeType.TimeType_Sec;

	// The notification fires at this date instead of after its delay.
	public void setFireDate(DateTime date) {
	}

	public void send() {
		ELANManager.Schedule(this);
	}
}
