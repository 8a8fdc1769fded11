// Stand-in for the Unity engine (UnityEngine.dll): values, input, application, screen, audio,
// textures and the GUI box, each effect printed as one line through Host.Print. Not Unity's code.
using System;
using System.Globalization;
using System.Net.NetworkInformation;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public enum KeyCode { Escape, PageUp, Menu }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.Keys.Contains(key); }
	}

	public enum SystemLanguage { English, German, Italian, Japanese, Spanish, French, Russian, Chinese, Thai, Korean, Indonesian, Arabic, Hebrew, Unknown }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		/// <summary>From the machine's language setting (LANG); the host or a test may set it.</summary>
		public static SystemLanguage systemLanguage = MachineLanguage();
		/// <summary>From whether the machine has a network interface up; the host or a test may set it.</summary>
		public static NetworkReachability internetReachability = MachineReachability();

		internal static SystemLanguage MachineLanguage()
		{
			try {
				string code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
				return Enum.Parse<SystemLanguage>(new CultureInfo(code).EnglishName);
			}
			catch (Exception) {
				return SystemLanguage.Unknown;
			}
		}

		internal static NetworkReachability MachineReachability()
		{
			return NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.PendingLevel = name; }

		public static void OpenURL(string url) { Host.Print("open url: " + url); }

		public static void Quit()
		{
			Host.HasQuit = true;
			Host.Print("quit");
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed, settable fields here, unlike Unity, where the sizes are read-only and come from
		/// the device.
		/// </summary>
		public static int width = 480, height = 800;
		public static int sleepTimeout;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame has the same 1/30 s step here, unlike Unity, which measures deltaTime each
		/// frame.
		/// </summary>
		public static readonly float deltaTime = 1f / 30f;
	}

	public class WaitForEndOfFrame
	{
	}

	public static class Debug
	{
		public static void LogException(Exception exception) { Host.Print("exception: " + exception.Message); }
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin
	{
		public readonly GUIStyle box = new GUIStyle();
	}

	public static class GUI
	{
		public static readonly GUISkin skin = new GUISkin();

		public static void Box(Rect position, string text) { Host.Print("box: " + text.TrimEnd().Replace("\n", " | ")); }
	}

	public class AudioClip : Object
	{
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource : Component
	{
		public bool loop;
		public AudioClip clip;

		public void Play() { Host.Print("sound: " + clip.name + (loop ? " (loop)" : "") + ", volume " + AudioListener.volume); }

		public void PlayOneShot(AudioClip clip) { Host.Print("sound: " + clip.name + ", volume " + AudioListener.volume); }
	}

	public class ParticleSystem : Component
	{
		public void Play() { Host.Print("particles: " + name); }

		/// <summary>
		/// An empty body here, unlike Unity, where Stop ends the emission.
		/// </summary>
		public void Stop() { }
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object
	{
		public readonly int width, height;
		private readonly Color[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		/// <summary>Copies that part of the screen, bottom row first, to (destX, destY).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			if (Host.ScreenPixels == null)
				return;
			for (int y = 0; y < source.height; y++)
				for (int x = 0; x < source.width; x++)
					pixels[(destY + y) * width + destX + x] = Host.ScreenPixels[((int)source.y + y) * Screen.width + (int)source.x + x];
		}

		/// <summary>
		/// Does nothing here, unlike Unity, which uploads the pixels to the graphics card.
		/// </summary>
		public void Apply() { }

		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
	}
}
