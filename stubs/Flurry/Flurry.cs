// Stand-in for the Flurry analytics plugin: each event is printed instead of sent.
using UnityEngine;

public static class Flurry
{
	public static void LogEvent(string eventName, bool isTimed) { Host.Print("flurry: " + eventName); }
}
