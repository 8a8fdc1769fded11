using System.IO;
using System.Linq;
using ChartboostSDK;
using StbImageSharp;
using UnityEngine;
using Xunit;

public class GameTests : EngineTest
{
	private static string Shown(GameLogic game, int category)
	{
		// An empty string means that no item of the category is showing; joining with commas makes
		// a second visible item appear in the assertion.
		return string.Join(",", game.Categories[category].Items.Where(item => item.IsActive).Select(item => item.ItemName));
	}

	private static int ShownIcons(GameLogic game)
	{
		return game.Categories.SelectMany(category => category.IconButtons).Count(button => button.activeSelf);
	}

	[Fact]
	public void SceneOpensWithACategoryAGroupIconsAndDefaultItems()
	{
		// Wraps the registered builder so the prefab sits away from the origin before the scene's
		// scripts wake, so the last assertion cannot pass just because every position is zero.
		Host.Levels["game"] = () => {
			Scenes.Game();
			Script<GameLogic>("GameLogic").ItemButtonPrefab.transform.position = new Vector3(100, 50, 0);
		};
		GameLogic game = Game();

		// 2, 12 and 3 icons: every item but the default one gets an icon, so Hair's three items
		// give two.
		Assert.Equal(new[] { 2, 12, 3 }, game.Categories.Select(category => category.IconButtons.Count()));
		Assert.Equal(new[] { "Hair_default", "", "" }, Enumerable.Range(0, 3).Select(category => Shown(game, category)));
		// Opening the scene logs no particles or tween lines.
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("particles") || line.StartsWith("tween"));
		Assert.True(game.IngameUI.activeSelf);
		Assert.False(game.EndGameUI.activeSelf);
		Assert.Equal(0, ShownIcons(game));
		// Each icon sits on its button.
		Assert.All(game.Categories.SelectMany(category => category.Items).Where(item => item.IconButton != null),
			item => Assert.Equal(item.IconButton.transform.position, item.IconSprite.transform.position));
	}

	[Fact]
	public void CategoryButtonShowsTheNextItemWrapsOrEmptiesARemovableCategory()
	{
		GameLogic game = Game();

		// Items are numbered by name, so Hair_default comes last.
		Assert.Equal(new[] { "Hair_1", "Hair_2", "Hair_default", "Hair_1" }, Enumerable.Range(0, 4).Select(i => { Tap("HairButton"); return Shown(game, 0); }));
		// Hair_1 shows twice in the four taps, and a tween line is logged both times.
		Assert.Equal(2, Host.Log.Count(line => line == "tween: Hair_1"));
		// Bag can be emptied, so after Bag_3 comes an empty category before it wraps to Bag_1;
		// Hair, which cannot be emptied, wraps straight to Hair_1.
		Assert.Equal(new[] { "Bag_1", "Bag_2", "Bag_3", "", "Bag_1" }, Enumerable.Range(0, 5).Select(i => { Tap("BagButton"); return Shown(game, 2); }));
	}

	[Fact]
	public void IconButtonShowsItsItemAloneWithPopParticlesAndStars()
	{
		GameLogic game = Game();
		Tap("Tab1");
		// A dress is shown first, so the next tap has to replace it; Shown then proves that only
		// Dress_05 is left.
		Tap("ItemButton(Clone)", 2);

		// The fifth active clone is Dress_05, because icons follow item order and the first page
		// holds the first nine.
		Assert.Equal(new[] { Click, "sound: stars, volume 1", "particles: DressFX", "tween: Dress_05" }, Lines(() => Tap("ItemButton(Clone)", 4)).Take(4));
		Assert.Equal("Dress_05", Shown(game, 1));
		Transform dress = GameObject.Find("Dress_05").transform;
		// By the end of the tap's frame the tween has moved the scale past 1.
		Assert.True(dress.localScale.x > 1f);
		Host.Frame();
		Host.Frame();
		Host.Frame();
		// Three more frames of 1/30 s each bring the scale back to exactly 1.
		Assert.Equal(1f, dress.localScale.x);
	}

	[Fact]
	public void PagesShowNineIconsAtATimeAndWrapBothWays()
	{
		GameLogic game = Game();
		Tap("Tab1");
		// Twelve dress icons at nine a page: the first page has 9 and the second the other 3.
		Assert.Equal(9, ShownIcons(game));
		Tap("PageNext");
		Assert.Equal(game.Categories[1].IconButtons.Skip(9), game.Categories[1].IconButtons.Where(button => button.activeSelf));
		Tap("PageNext");
		// Next from the last page wraps to the first.
		Assert.Equal(game.Categories[1].IconButtons.Take(9), game.Categories[1].IconButtons.Where(button => button.activeSelf));
		Tap("PageBack");
		// Back from the first page wraps to the last, with its 3 icons.
		Assert.Equal(3, ShownIcons(game));

		game.closeCategory("1");
		Assert.Equal(0, ShownIcons(game));
		// Category ids wrap: below the first is the last, past the last is the first.
		game.openCategory("-1");
		Assert.Equal(game.Categories[2].IconButtons, game.Categories[2].IconButtons.Where(button => button.activeSelf));
		// Id 3 is past the last id, 2, so it wraps to 0, the hair category with its 2 icons.
		game.openCategory("3");
		Assert.Equal(2, ShownIcons(game));
		game.closeAllCategories();
		Assert.Equal(0, ShownIcons(game));
	}

	[Fact]
	public void SoundButtonsMuteAndUnmuteAndSwap()
	{
		GameLogic game = Game();

		Assert.Contains("flurry: Sound is turned off", Lines(() => Tap("ButtonSoundIsOn")));
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(game.ButtonSoundIsOff.activeSelf && !game.ButtonSoundIsOn.activeSelf);
		Assert.Contains("flurry: Sound is turned on", Lines(() => Tap("ButtonSoundIsOff")));
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(game.ButtonSoundIsOn.activeSelf && !game.ButtonSoundIsOff.activeSelf);
	}

	[Fact]
	public void DoneClosesIconsForTheEndScreenAndBackReturns()
	{
		GameLogic game = Game();
		Tap("Tab1");

		Assert.Equal("upsight: interstitial_in_game", Lines(() => Tap("ButtonDone")).Last());
		Assert.Equal(0, ShownIcons(game));
		Assert.True(game.EndGameUI.activeSelf && !game.IngameUI.activeSelf);
		Tap("ButtonBack");
		Assert.True(game.IngameUI.activeSelf && !game.EndGameUI.activeSelf);
	}

	[Fact]
	public void RestartReturnsToTheMenu()
	{
		Game();
		Tap("ButtonDone");

		Assert.Equal(new[] { Click, "flurry: Restart button pressed", "upsight: interstitial_on_restart", "level: menu" }, Lines(() => Tap("ButtonRestart")));
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void ScreenshotWritesAJpegOfTheScreenAndShowsTheEndScreenAgain()
	{
		GameLogic game = Game();
		Tap("ButtonDone");
		// Files already in the folder are set aside, so only the new screenshot is picked up.
		string[] before = Directory.GetFiles(GameConfig.ScreenshotFolder);

		var lines = Lines(() => Tap("ButtonScreenshot"));
		string file = Directory.GetFiles(GameConfig.ScreenshotFolder).Except(before).Single();
		ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file));
		File.Delete(file);

		// Only the size is checked: ScreenPixels is null here, so the picture is blank.
		Assert.Equal(new[] { Screen.width, Screen.height }, new[] { image.Width, image.Height });
		Assert.Equal(new[] { Click, "sound: shutter, volume 1", "flurry: Screenshot button pressed",
			"alert: Screenshot saved: Your picture is in " + GameConfig.ANDROID_IMAGES_DIR + " [OK]", "upsight: interstitial_in_game" }, lines.Take(5));
		Assert.True(game.EndGameUI.activeSelf);
	}

	[Fact]
	public void ShareMailsTheStoreLinkWithTheJpegAttached()
	{
		Game();
		Tap("ButtonDone");

		string mail = Lines(() => Tap("ButtonShare")).Single(line => line.StartsWith("email"));
		// Adding 10 skips the ten characters of "(attached ", and the closing bracket is trimmed,
		// which leaves the path.
		string file = mail.Substring(mail.IndexOf("(attached ") + 10).TrimEnd(')');
		Assert.True(File.Exists(file));
		File.Delete(file);
		Assert.Contains("<a href='" + GameConfig.GOOGLE_PLAY_URL + "'>", mail);
	}

	[Fact]
	public void MoreGamesOnTheEndScreenNeedsTheNetwork()
	{
		Game();
		Tap("ButtonDone");

		Online(false);
		Assert.Equal(NoConnection, Lines(() => Tap("ButtonGame")).Last());
		Online(true);
		Assert.Equal("open url: " + GameConfig.GOOGLE_PLAY_COMPANY_URL, Lines(() => Tap("ButtonGame")).Last());
	}

	[Fact]
	public void BackKeyLeavesAdsOnScreenFirstThenShowsMoreGamesAndLoadsTheMenu_PageUpShowsMoreGames()
	{
		Game();

		Chartboost.impressionVisible = true;
		// While a Chartboost impression is showing, Escape logs nothing at all.
		Assert.Empty(Lines(() => Host.Frame(KeyCode.Escape)));
		Chartboost.impressionVisible = false;
		AdPluginsManager.Instance.ShowFreeGames();
		// While the offer wall is open, Escape only closes it.
		Assert.Equal(new[] { "mobileCore: offer wall closed" }, Lines(() => Host.Frame(KeyCode.Escape)));
		Assert.Equal(new[] { "open url: " + GameConfig.GOOGLE_PLAY_COMPANY_URL }, Lines(() => Host.Frame(KeyCode.PageUp)));
		// With no ad on screen, Escape opens more games, logs the event, and loads the menu at the
		// end of the frame.
		Assert.Equal(new[] { "open url: " + GameConfig.GOOGLE_PLAY_COMPANY_URL, "flurry: Back key pressed", "level: menu" }, Lines(() => Host.Frame(KeyCode.Escape)));
	}

	[Fact]
	public void CategoryIdOfAnItemIsItsGroupsIndexOrZero()
	{
		GameLogic game = Game();

		Assert.Equal(2, game.getCategoryIdByItem("Bag_2"));
		// An unknown item falls back to category 0.
		Assert.Equal(0, game.getCategoryIdByItem("no such item"));
	}
}
