using System.Collections.Generic;

public delegate void Callback();

/// <summary>
/// Named events (see GameEvents): Broadcast calls every listener added under that name.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Callback> _eventTable = new Dictionary<string, Callback>();

	public static void AddListener(string eventType, Callback handler)
	{
		Callback listeners;
		_eventTable.TryGetValue(eventType, out listeners);
		_eventTable[eventType] = listeners + handler;
	}

	/// <summary>
	/// An event nobody listens to is not an error.
	/// </summary>
	public static void Broadcast(string eventType)
	{
		Callback listeners;
		if (_eventTable.TryGetValue(eventType, out listeners))
			listeners();
	}

	public static void Cleanup()
	{
		_eventTable.Clear();
	}
}
