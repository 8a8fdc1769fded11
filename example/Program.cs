// The start: does Unity's part and no more. It builds the "menu" and "game" scenes in code, as their
// scene files would, loads the menu, then reads the player's input, one command a line:
// "tap NAME [N]", "key NAME", or an empty line for one frame.
using System;
using UnityEngine;

Scenes.Register();
Application.LoadLevel("menu");
Host.Frame();
string line;
while (!Host.HasQuit && (line = Console.ReadLine()) != null) {
	Console.WriteLine("> " + line);
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length > 1 && words[0] == "tap")
		Host.Tap(words[1], words.Length > 2 ? int.Parse(words[2]) : 0);
	KeyCode key;
	Host.Frame(words.Length > 1 && words[0] == "key" && Enum.TryParse(words[1], out key) ? new[] { key } : new KeyCode[0]);
}

/// <summary>
/// The scenes' contents: named placeholder objects with the game's scripts, their fields set before
/// the engine wakes them.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.Levels["menu"] = Menu;
		Host.Levels["game"] = Game;
	}

	public static void Menu()
	{
		new GameObject("Chartboost");
		new GameObject("MoPubAndroidManager");
		AudioManager audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.MusicGame = new AudioClip { name = "music" };
		audio.SoundButton = new AudioClip { name = "click" };
		audio.SoundStars = new AudioClip { name = "stars" };
		audio.SoundScreenshot = new AudioClip { name = "shutter" };
		new GameObject("MessengerHelper").AddComponent<MessengerHelper>();

		MainMenuLogic menu = new GameObject("MainMenu").AddComponent<MainMenuLogic>();
		menu.ButtonStart = new GameObject("ButtonStart");
		menu.ButtonMoreGames = MenuButton("ButtonMoreGames", out menu.ButtonMoreGamesTitles, out menu.ButtonMoreGamesEnTitle);
		menu.ButtonFreeGames = MenuButton("ButtonFreeGames", out menu.ButtonFreeGamesTitles, out menu.ButtonFreeGamesEnTitle);
		menu.ButtonRate = MenuButton("ButtonRate", out menu.ButtonRateTitles, out menu.ButtonRateEnTitle);
	}

	/// <summary>
	/// A button whose Titles object holds a caption a language; the English one is its EnTitle.
	/// </summary>
	private static GameObject MenuButton(string name, out GameObject titles, out GameObject enTitle)
	{
		GameObject button = new GameObject(name);
		titles = Child(button, "Titles");
		enTitle = Child(titles, "Title_en");
		Child(titles, "Title_de");
		Child(titles, "Title_fr");
		return button;
	}

	public static void Game()
	{
		GameLogic game = new GameObject("GameLogic").AddComponent<GameLogic>();
		game.Panel = new GameObject("Panel").AddComponent<UIPanel>();
		game.IngameUI = new GameObject("IngameUI");
		game.EndGameUI = new GameObject("EndGameUI");
		game.ButtonDone = Sprite(game.IngameUI, "ButtonDone");
		game.ButtonSoundIsOn = Sprite(game.IngameUI, "ButtonSoundIsOn");
		game.ButtonSoundIsOff = Sprite(game.IngameUI, "ButtonSoundIsOff");
		game.ButtonBack = Sprite(game.EndGameUI, "ButtonBack");
		game.ButtonRestart = Sprite(game.EndGameUI, "ButtonRestart");
		game.ButtonShare = Sprite(game.EndGameUI, "ButtonShare");
		game.ButtonGame = Sprite(game.EndGameUI, "ButtonGame");
		game.ButtonScreenshot = Sprite(game.EndGameUI, "ButtonScreenshot");
		// A prefab is no part of the scene: kept inactive, so its clones start hidden.
		game.ItemButtonPrefab = new GameObject("ItemButton");
		game.ItemButtonPrefab.SetActive(false);

		game.ItemGroups = new[] {
			ItemGroup(game, "Hair", 10, false, "Hair_default", "Hair_1", "Hair_2"),
			ItemGroup(game, "Dress", 20, false, "Dress_01", "Dress_02", "Dress_03", "Dress_04", "Dress_05", "Dress_06",
				"Dress_07", "Dress_08", "Dress_09", "Dress_10", "Dress_11", "Dress_12"),
			ItemGroup(game, "Bag", 30, true, "Bag_1", "Bag_2", "Bag_3"),
		};
		for (int id = 0; id < game.ItemGroups.Length; id++)
			Utilities.InitializeButton(Sprite(game.IngameUI, "Tab" + id), game.gameObject, "openCategory", id.ToString());
		Utilities.InitializeButton(Sprite(game.IngameUI, "PageBack"), game.gameObject, "listItems", "false");
		Utilities.InitializeButton(Sprite(game.IngameUI, "PageNext"), game.gameObject, "listItems", "true");
	}

	/// <summary>
	/// A group's item sprites, each but the default one with an icon child.
	/// </summary>
	private static GameLogic.ItemGroup ItemGroup(GameLogic game, string name, int depth, bool userCanRemoveItems, params string[] items)
	{
		GameObject group = new GameObject(name);
		foreach (string item in items) {
			GameObject sprite = Sprite(group, item);
			if (!item.Contains("default"))
				Sprite(sprite, "icon");
		}
		return new GameLogic.ItemGroup {
			Items = group,
			Depth = depth,
			CategoryButton = Sprite(game.IngameUI, name + "Button"),
			UserCanRemoveItems = userCanRemoveItems,
			ItemFX = new GameObject(name + "FX").AddComponent<ParticleSystem>(),
		};
	}

	private static GameObject Sprite(GameObject parent, string name)
	{
		GameObject sprite = Child(parent, name);
		sprite.AddComponent<UISprite>();
		return sprite;
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}
}
