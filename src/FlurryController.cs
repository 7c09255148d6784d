using UnityEngine;
using System.Collections.Generic;

public static class FlurryController
{
	/// <summary>
	/// Sets the Flurry API key and starts a session 
	/// </summary>
	public static void Init(string apiKey)
	{
#if UNITY_ANDROID && !UNITY_EDITOR
		FlurryAndroid.onStartSession(apiKey);
#endif
	}
	
	/// <summary>
	/// Reports a single event
	/// </summary>
	public static void ReportSingleEvent(string eventName)
	{
#if UNITY_ANDROID && !UNITY_EDITOR
		FlurryAndroid.logEvent(eventName, false);
#endif
	}
	
	/// <summary>
	/// Reports a pie chart event
	/// </summary>
	public static void ReportPieChartEvent(string eventName, string activityName, string itemName)
	{
#if UNITY_ANDROID && !UNITY_EDITOR
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add(activityName, itemName);
		
		FlurryAndroid.logEvent(eventName, dictionary, false);
#endif
	}
}
