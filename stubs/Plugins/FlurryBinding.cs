// Stand-in for the Flurry native plug-in, the analytics service: nothing is sent; each session
// and event, with its parameters, goes to the player's log.
using System.Collections.Generic;
using UnityEngine;

public static class FlurryBinding
{
	public static void startSession(string apiKey) { Debug.Log("Flurry: session started"); }
	public static void logEvent(string eventName, bool isTimed) { Debug.Log("Flurry: " + eventName); }
	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters, bool isTimed)
	{
		var pairs = new List<string>();
		foreach (var pair in parameters) pairs.Add(pair.Key + "=" + pair.Value);
		Debug.Log("Flurry: " + eventName + " (" + string.Join(", ", pairs) + ")");
	}
}
