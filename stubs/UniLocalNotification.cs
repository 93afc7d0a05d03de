// Stand-in for the UniLocalNotification plug-in (local notifications on the phone): prints each call and
// keeps the pending reminders in Registered.
using System.Collections.Generic;

public static class UniLocalNotification
{
	public static readonly List<(int delay, string message, string title)> Registered = new List<(int, string, string)>();

	public static void Initialize() => System.Console.WriteLine("[notification] initialize");

	public static void Register(int delay, string message, string title)
	{
		System.Console.WriteLine($"[notification] register in {delay} s: {title}: {message}");
		Registered.Add((delay, message, title));
	}

	public static void CancelAll()
	{
		System.Console.WriteLine("[notification] cancel all");
		Registered.Clear();
	}
}
