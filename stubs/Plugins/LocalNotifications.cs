// Stand-in for the device's local notifications. Here the scheduled notifications are kept in a
// list (message, due time, mode) and each schedule or cancel is printed; nothing is shown.
using System;
using System.Collections.Generic;

public static class LocalNotifications
{
	public class Scheduled
	{
		public string Message;
		public DateTime Due;
		public NotificationExecuteMode Mode;
	}

	public static List<Scheduled> Pending = new List<Scheduled>();

	public static void Schedule(string message, TimeSpan delay, NotificationExecuteMode mode)
	{
		Scheduled note = new Scheduled();
		note.Message = message;
		note.Due = DateTime.Now + delay;
		note.Mode = mode;
		Pending.Add(note);
		Console.WriteLine("[native] notification in " + delay + " (" + mode + "): " + message);
	}

	public static void CancelAll()
	{
		Pending.Clear();
		Console.WriteLine("[native] notifications cancelled");
	}
}
