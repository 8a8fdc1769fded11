using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on a fresh engine, with the start's scenes, and plays them as the start does.
/// </summary>
public abstract class EngineTest
{
	protected const string Click = "sound: click, volume 1";
	protected const string NoConnection = "alert: No connection: Please connect to the internet and try again. [OK]";

	protected EngineTest()
	{
		Host.Reset();
		Scenes.Register();
	}

	/// <summary>Loads the level, then runs the frame in which its scripts start.</summary>
	protected static void Load(string level)
	{
		Application.LoadLevel(level);
		Host.Frame();
		Host.Frame();
	}

	protected static void Tap(string name, int n = 0)
	{
		Host.Tap(name, n);
		Host.Frame();
	}

	/// <summary>The lines that the action logs.</summary>
	protected static List<string> Lines(Action action)
	{
		int from = Host.Log.Count;
		action();
		return Host.Log.Skip(from).ToList();
	}

	protected static T Script<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>The dressing scene, reached from the menu's Start button.</summary>
	protected static GameLogic Game()
	{
		Load("menu");
		Tap("ButtonStart");
		return Script<GameLogic>("GameLogic");
	}

	protected static void Online(bool online)
	{
		Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
	}
}
