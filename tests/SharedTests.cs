/*
 * Checks shared helpers: the messenger's listener calls, the audio manager staying one instance
 * across scene loads, and JPEG output decoded with StbImageSharp for size, orientation, colour and
 * quality.
 */
using System.Linq;
using System.Threading;
using StbImageSharp;
using UnityEngine;
using Xunit;

public class SharedTests : EngineTest
{
	[Fact]
	public void MessengerCallsEveryListenerUntilTheHelperIsDisabled()
	{
		int first = 0, second = 0;
		// A broadcast with no listeners must not throw.
		Messenger.Broadcast("nobody listens");
		Messenger.AddListener("event", () => first++);
		Messenger.AddListener("event", () => second++);
		Messenger.Broadcast("event");
		Assert.Equal(new[] { 1, 1 }, new[] { first, second });

		// Adding a disabled MessengerHelper is expected to stop later broadcasts from reaching
		// listeners.
		new GameObject("helper").AddComponent<MessengerHelper>().gameObject.SetActive(false);
		Messenger.Broadcast("event");
		Assert.Equal(new[] { 1, 1 }, new[] { first, second });
	}

	[Fact]
	public void AudioManagerKeepsOneInstanceAcrossScenes()
	{
		Load("menu");
		AudioManager audio = AudioManager.GetInstance();
		// Menu, game, then restart cross scene loads; one music start and one click per tap show
		// no second manager plays sounds.
		Tap("ButtonStart");
		Tap("ButtonDone");
		Tap("ButtonRestart");
		Host.Frame();

		Assert.Same(audio, AudioManager.GetInstance());
		Assert.Equal(1, Host.Log.Count(line => line.StartsWith("sound: music")));
		Assert.Equal(1, Lines(() => Tap("ButtonRate")).Count(line => line == Click));
	}

	[Fact]
	public void JpegHasTheTexturesColoursTheRightWayUpAndShrinksWithQuality()
	{
		// The screen's rows start at the bottom: six blue rows under six red ones.
		Host.ScreenPixels = new Color[Screen.width * Screen.height];
		// Only the 20 by 12 corner the texture reads is filled.
		for (int y = 0; y < 12; y++)
			for (int x = 0; x < 20; x++)
				Host.ScreenPixels[y * Screen.width + x] = y < 6 ? new Color(0, 0, 1) : new Color(1, 0, 0);
		Texture2D texture = new Texture2D(20, 12, TextureFormat.RGB24, false);
		texture.ReadPixels(new Rect(0, 0, 20, 12), 0, 0);

		byte[] good = Encode(texture, 85), poor = Encode(texture, 10);
		ImageResult image = ImageResult.FromMemory(good, ColorComponents.RedGreenBlue);

		Assert.Equal(new[] { 20, 12 }, new[] { image.Width, image.Height });
		// A JPEG's first pixel is top-left, so red first and blue last show the rows were turned
		// the right way up.
		Assert.Equal(new byte[] { 254, 0, 0 }, image.Data.Take(3).Select(Round));
		Assert.Equal(new byte[] { 0, 0, 254 }, image.Data.Skip(image.Data.Length - 3).Select(Round));
		Assert.True(poor.Length < good.Length);
	}

	private static byte Round(byte value)
	{
		// Snaps near-full values to 254 and near-zero to 0, keeping others so a real mismatch
		// still fails: 251 becomes 254, 3 becomes 0.
		return value > 200 ? (byte)254 : value < 50 ? (byte)0 : value;
	}

	private static byte[] Encode(Texture2D texture, float quality)
	{
		JPGEncoder encoder = new JPGEncoder(texture, quality);
		// Polls every millisecond; GetBytes is read only once isDone is true.
		while (!encoder.isDone)
			Thread.Sleep(1);
		return encoder.GetBytes();
	}
}
