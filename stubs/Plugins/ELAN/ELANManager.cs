// Stand-in of the ELAN plug-in's ELANManager: keeps the scheduled local notifications by ID (a new one replaces the old of the same ID) and lists them; nothing is shown.
using System;
using System.Collections.Generic;

public static class ELANManager {
	public class Scheduled {
		public int ID;
		public string title;
		public string message;
		public DateTime fireDate;
		// Seconds between repeats, or 0 when it fires once.
		public int repeatSeconds;
	}

	private static SortedDictionary<int, Scheduled> _scheduled = new SortedDictionary<int, Scheduled>();

	// The scheduled notifications, by ID.
	public static List<Scheduled> ScheduledNotifications {
		get { return new List<Scheduled>(_scheduled.Values); }
	}

	public static int ToSeconds(int amount, EnumTimeType unit) {
		return unit == EnumTimeType.TimeType_Day ? amount * 86400 : amount;
	}

	public static void Schedule(ELANNotification notification) {
		Scheduled s = new Scheduled();
		s.ID = notification.ID;
		s.title = notification.title;
		s.message = notification.message;
		s.fireDate = notification.FireDate;
		s.repeatSeconds = notification.repetition > 0 ? ToSeconds(notification.repetition, notification.repetitionTypeTime) : 0;
		_scheduled[s.ID] = s;
	}

	public static void CancelLocalNotification(int id) {
		_scheduled.Remove(id);
	}

	public static void CancelAllNotifications() {
		_scheduled.Clear();
	}
}
