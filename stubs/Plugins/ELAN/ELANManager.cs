// Stand-in of the ELAN plug-in's ELANManager: keeps the scheduled local notifications by ID (a new one replaces the old of the same ID); nothing is shown.
using System;
using System.Collections.Generic;

public static class ELANManager {
	public class Scheduled {
		public int ID;
		public string title;
		public string message;
	}

	private static SortedDictionary<int, Scheduled> _scheduled = new SortedDictionary<int, Scheduled>();

	public static void Schedule(ELANNotification notification) {
		Scheduled s = new Scheduled();
		s.ID = notification.ID;
		s.title = notification.title;
		s.message = notification.message;
		_scheduled[s.ID] = s;
	}

	public static void CancelLocalNotification(int id) {
		_scheduled.Remove(id);
	}

	public static void CancelAllNotifications() {
		_scheduled.Clear();
	}
}
