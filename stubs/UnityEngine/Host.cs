// Stand-in for the Unity engine's host side, not a Unity API: the frame loop, level loading, taps,
// the screen's pixels, and the log of every effect a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Level name to the builder that creates its scene, for Application.LoadLevel.</summary>
		public static readonly Dictionary<string, Action> Levels = new Dictionary<string, Action>();
		public static readonly List<string> Log = new List<string>();
		/// <summary>The screen that Texture2D.ReadPixels copies, bottom row first; null is blank.</summary>
		public static Color[] ScreenPixels;
		public static bool HasQuit;

		internal static readonly List<Transform> Roots = new List<Transform>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> Coroutines = new List<(MonoBehaviour, IEnumerator)>();
		internal static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		internal static readonly List<Object> Doomed = new List<Object>();
		internal static string PendingLevel;
		internal static bool Loading;

		public static void Print(string line)
		{
			Log.Add(line);
			Console.WriteLine(line);
		}

		internal static IEnumerable<GameObject> All() { return Roots.ToList().SelectMany(t => t.gameObject.Tree()); }

		/// <summary>Sends OnClick to the n-th active object of that name, as NGUI does on a tap.</summary>
		public static void Tap(string name, int n = 0)
		{
			GameObject target = All().Where(g => g.activeInHierarchy && g.name == name).ElementAtOrDefault(n);
			if (target)
				target.SendMessage("OnClick");
			else
				Print("nothing to tap: " + name + " " + n);
		}

		/// <summary>Runs a frame with these keys pressed, then more frames until the running coroutines end.</summary>
		public static void Frame(params KeyCode[] keys)
		{
			do {
				Keys.UnionWith(keys);
				keys = new KeyCode[0];
				foreach (MonoBehaviour b in Live().Where(b => !b.started)) {
					b.started = true;
					b.Call("Start");
				}
				foreach (MonoBehaviour b in Live())
					b.Call("Update");
				foreach (var c in Coroutines.ToList())
					if (!c.owner || !c.owner.gameObject.activeInHierarchy || !c.routine.MoveNext())
						Coroutines.Remove(c);
				foreach (MonoBehaviour b in Live())
					b.Call("OnGUI");
				Keys.Clear();
				if (PendingLevel != null)
					Load();
				foreach (Object o in Doomed.ToList()) {
					Doomed.Remove(o);
					Object.DestroyNow(o);
				}
			} while (Coroutines.Count > 0 && !HasQuit);
		}

		private static IEnumerable<MonoBehaviour> Live() { return Behaviours.ToList().Where(b => b && b.gameObject.activeInHierarchy); }

		/// <summary>Destroys every root object not kept by DontDestroyOnLoad, builds the level, then wakes its scripts.</summary>
		private static void Load()
		{
			string level = PendingLevel;
			PendingLevel = null;
			foreach (Transform root in Roots.ToList())
				if (!root.gameObject.kept)
					Object.DestroyNow(root.gameObject);
			Print("level: " + level);
			Loading = true;
			Levels[level]();
			Loading = false;
			foreach (MonoBehaviour b in Behaviours.ToList())
				b.Activate();
		}

		/// <summary>Destroys every object and sets the engine back to its start, for tests.</summary>
		public static void Reset()
		{
			foreach (Transform root in Roots.ToList())
				Object.DestroyNow(root.gameObject);
			Doomed.Clear();
			Coroutines.Clear();
			Log.Clear();
			PendingLevel = null;
			HasQuit = false;
			ScreenPixels = null;
			Screen.sleepTimeout = 0;
			AudioListener.volume = 1f;
			Application.systemLanguage = Application.MachineLanguage();
			Application.internetReachability = Application.MachineReachability();
			ChartboostSDK.Chartboost.impressionVisible = false;
			UnityAndroid.Mobilecore.offerWallShown = false;
		}
	}
}
