// Stand-in for the analytics plug-in (Flurry): prints what would be logged.
using System;
using System.Collections.Generic;
using System.Linq;

public static class FlurryAndroid
{
	public static void onStartSession(string apiKey) { Console.WriteLine("[analytics] session started"); }

	public static void onEndSession() { Console.WriteLine("[analytics] session ended"); }

	/// <summary>
	/// This stub only prints and ignores isTimed, whereas Flurry would start timing the event.
	/// </summary>
	public static void logEvent(string eventName, bool isTimed) { Console.WriteLine("[analytics] " + eventName); }

	public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		Console.WriteLine("[analytics] " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
	}
}
